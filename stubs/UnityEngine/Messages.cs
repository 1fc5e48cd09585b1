// Finds and calls script methods by name, public or private, as Unity does for its messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	static class Messages
	{
		static readonly Dictionary<string, MethodInfo> cache = new Dictionary<string, MethodInfo>();
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		internal static MethodInfo Find(Type type, string name, bool withArgument)
		{
			string key = type.FullName + ":" + name + ":" + withArgument;
			if (cache.TryGetValue(key, out MethodInfo found))
				return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(Flags | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition)
						continue;
					int count = m.GetParameters().Length;
					if (count == 1 && withArgument)
					{
						found = m;
						break;
					}
					if (count == 0 && found == null)
						found = m;
					if (count == 1 && found == null)
						found = m;
				}
			}
			cache[key] = found;
			return found;
		}

		internal static object Call(Component target, string name, object value)
		{
			MethodInfo m = Find(target.GetType(), name, value != null);
			return m == null ? null : Run(target, m, value);
		}

		static object Run(Component target, MethodInfo m, object value)
		{
			ParameterInfo[] ps = m.GetParameters();
			try
			{
				object[] args = ps.Length == 0 ? null : new object[] { Convert(value, ps[0].ParameterType) };
				return m.Invoke(target, args);
			}
			catch (Exception e) when (!(e is TargetInvocationException))
			{
				Debug.LogError("Can't call " + m.Name + " with " + value + ": " + e.Message);
				return null;
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
				return null;
			}
		}

		internal static object Convert(object value, Type type)
		{
			if (value == null)
				return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (type.IsInstanceOfType(value))
				return value;
			if (value is string s)
			{
				if (type.IsEnum)
					return Enum.Parse(type, s);
				if (type == typeof(Vector2) || type == typeof(Vector3))
				{
					float[] v = Array.ConvertAll(s.Split(','), x => float.Parse(x, System.Globalization.CultureInfo.InvariantCulture));
					return type == typeof(Vector2) ? (object)new Vector2(v[0], v[1]) : new Vector3(v[0], v[1], v.Length > 2 ? v[2] : 0f);
				}
				return System.Convert.ChangeType(s, type, System.Globalization.CultureInfo.InvariantCulture);
			}
			return System.Convert.ChangeType(value, type);
		}

		/// <summary>Calls the method if the component has it; true if it did.</summary>
		internal static bool Invoke(Component target, string name, object value)
		{
			if (target == null || target.destroyed || target is Transform)
				return false;
			MethodInfo m = Find(target.GetType(), name, value != null);
			if (m == null)
				return false;
			object result = Run(target, m, value);
			if (result is IEnumerator routine && target is MonoBehaviour mb && name != "Start")
				Engine.StartCoroutine(mb, routine, name);
			return true;
		}

		internal static bool Send(GameObject go, string name, object value)
		{
			bool any = false;
			foreach (Component c in go.components.ToArray())
				any |= Invoke(c, name, value);
			return any;
		}

		internal static void Report(Exception e)
		{
			Host.exceptions.Add(e);
			Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}
	}
}
