// The engine stand-in's core: the live objects, Awake/OnEnable/Start/Update/LateUpdate/FixedUpdate/OnDestroy on a
// frame loop with its own clock, Invoke, coroutines, deferred Destroy and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	static class Engine
	{
		internal class Invocation
		{
			public string method;
			public float at;
			public float repeat;
		}

		static readonly List<GameObject> live = new List<GameObject>();
		static readonly List<Component> pendingWake = new List<Component>();
		static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
		internal static bool holdAwake;
		internal static bool makingPrefab;
		internal static string pendingScene;
		internal static bool pendingAdditive;
		internal static AsyncOperation pendingOperation;

		internal static GameObject[] Live() { return live.ToArray(); }

		internal static void Register(GameObject go) { live.Add(go); }

		internal static void MakePrefab(GameObject go)
		{
			go.isPrefab = true;
			live.Remove(go);
			pendingWake.RemoveAll(c => c.owner == go);
			foreach (Transform child in go.transform.children)
				MakePrefab(child.gameObject);
		}

		internal static void ComponentAdded(Component c)
		{
			if (holdAwake || !c.owner.activeInHierarchy)
				pendingWake.Add(c);
			else
				Wake(c);
		}

		static void Wake(Component c)
		{
			if (c.awoken || c.destroyed)
				return;
			c.awoken = true;
			Messages.Invoke(c, "Awake", null);
			if (c is Behaviour b && b.enabledFlag && !c.destroyed && c.owner.activeInHierarchy)
				Messages.Invoke(c, "OnEnable", null);
		}

		internal static void WakePending()
		{
			foreach (Component c in pendingWake.ToArray())
			{
				if (c.destroyed || c.owner.activeInHierarchy)
					pendingWake.Remove(c);
				if (!c.destroyed && c.owner.activeInHierarchy)
					Wake(c);
			}
		}

		internal static void ActivationChanged(GameObject go, bool nowActive)
		{
			foreach (Component c in go.GetComponentsInChildren(typeof(Component), true))
			{
				if (c.owner.activeInHierarchy != nowActive || c.destroyed)
					continue;
				if (nowActive)
				{
					if (!c.awoken)
					{
						if (!holdAwake)
						{
							pendingWake.Remove(c);
							Wake(c);
						}
					}
					else if (c is Behaviour b && b.enabledFlag)
						Messages.Invoke(c, "OnEnable", null);
				}
				else if (c.awoken)
				{
					if (c is Behaviour b && b.enabledFlag)
						Messages.Invoke(c, "OnDisable", null);
					if (c is MonoBehaviour mb)
						mb.StopAllCoroutines();
				}
			}
		}

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed)
				return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform.children.ToArray())
					DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray())
					DestroyComponent(c);
				go.destroyed = true;
				if (go.transform.parent != null)
					go.transform.parent.children.Remove(go.transform);
				live.Remove(go);
			}
			else if (obj is Component c)
			{
				if (c is Transform)
					DestroyNow(c.owner);
				else
				{
					DestroyComponent(c);
					c.owner.components.Remove(c);
				}
			}
			else
				obj.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c.destroyed)
				return;
			if (c.awoken && c.owner.activeInHierarchy && c is Behaviour b && b.enabledFlag)
				Messages.Invoke(c, "OnDisable", null);
			if (c.awoken)
				Messages.Invoke(c, "OnDestroy", null);
			if (c is MonoBehaviour mb)
			{
				mb.StopAllCoroutines();
				mb.invocations.Clear();
			}
			c.destroyed = true;
			pendingWake.Remove(c);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour host, IEnumerator routine, string methodName)
		{
			Coroutine c = new Coroutine { host = host, methodName = methodName };
			c.stack.Push(routine);
			host.coroutines.Add(c);
			Advance(c);
			return c;
		}

		static readonly object NextFrame = new object();
		static readonly object EndOfFrame = new object();

		static void Advance(Coroutine c)
		{
			c.waitingOn = null;
			c.resumeAt = 0;
			while (!c.done)
			{
				IEnumerator top = c.stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					Messages.Report(e);
					c.done = true;
					break;
				}
				if (!moved)
				{
					c.stack.Pop();
					if (c.stack.Count == 0)
						c.done = true;
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator nested)
				{
					c.stack.Push(nested);
					continue;
				}
				if (current is WaitForSeconds wait)
				{
					c.resumeAt = Time.time + wait.seconds;
					c.waitingOn = wait;
				}
				else if (current is WaitForEndOfFrame)
					c.waitingOn = EndOfFrame;
				else if (current is Coroutine || current is AsyncOperation || current is WWW)
					c.waitingOn = current;
				else
					c.waitingOn = NextFrame;
				c.lastFrame = Time.frameCount;
				return;
			}
			c.host.coroutines.Remove(c);
		}

		static bool Ready(Coroutine c, bool endOfFrame)
		{
			object w = c.waitingOn;
			if (w == EndOfFrame)
				return endOfFrame;
			if (endOfFrame)
				return false;
			if (w == NextFrame)
				return c.lastFrame < Time.frameCount;
			if (w is WaitForSeconds)
				return Time.time >= c.resumeAt;
			if (w is Coroutine other)
				return other.done;
			if (w is AsyncOperation op)
				return op.isDone;
			if (w is WWW www)
				return www.isDone;
			return true;
		}

		static void StepCoroutines(bool endOfFrame)
		{
			foreach (GameObject go in Live())
			{
				foreach (Component comp in go.components.ToArray())
				{
					MonoBehaviour mb = comp as MonoBehaviour;
					if (mb == null || mb.coroutines.Count == 0)
						continue;
					foreach (Coroutine c in mb.coroutines.ToArray())
					{
						if (c.done)
							mb.coroutines.Remove(c);
						else if (!mb.destroyed && go.activeInHierarchy && Ready(c, endOfFrame))
							Advance(c);
					}
				}
			}
		}

		static List<Behaviour> Running()
		{
			List<Behaviour> list = new List<Behaviour>();
			foreach (GameObject go in Live())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is Behaviour b && b.Running && b.awoken)
							list.Add(b);
			return list;
		}

		static void StartPending()
		{
			foreach (Behaviour b in Running())
			{
				if (b.started || !b.Running)
					continue;
				b.started = true;
				object result = Messages.Call(b, "Start", null);
				if (result is IEnumerator routine && b is MonoBehaviour mb)
					StartCoroutine(mb, routine, "Start");
			}
		}

		static void Broadcast(string message)
		{
			foreach (Behaviour b in Running())
				if (b.started && b.Running)
					Messages.Invoke(b, message, null);
		}

		static void RunInvocations()
		{
			foreach (GameObject go in Live())
			{
				if (!go.activeInHierarchy)
					continue;
				foreach (Component comp in go.components.ToArray())
				{
					MonoBehaviour mb = comp as MonoBehaviour;
					if (mb == null || mb.invocations.Count == 0)
						continue;
					foreach (Invocation i in mb.invocations.ToArray())
					{
						if (i.at > Time.time || mb.destroyed || !mb.invocations.Contains(i))
							continue;
						if (i.repeat > 0)
							i.at += i.repeat;
						else
							mb.invocations.Remove(i);
						Messages.Invoke(mb, i.method, null);
					}
				}
			}
		}

		internal static void Frame(float dt)
		{
			Time.Advance(dt);
			StartPending();
			// FixedUpdate goes out exactly once per frame here, on the same variable time step as
			// Update. Unity runs it on its own fixed timestep instead, so it can be called zero,
			// one or several times in a rendered frame.
			Broadcast("FixedUpdate");
			Broadcast("Update");
			RunInvocations();
			StepCoroutines(false);
			Broadcast("LateUpdate");
			// OnGUI is called once per frame in this stub. Unity calls it once for each GUI event,
			// such as layout and repaint, so it usually runs more than once a frame.
			Broadcast("OnGUI");
			StepCoroutines(true);
			EndFrame();
		}

		static void EndFrame()
		{
			DestroyDue();
			if (pendingScene != null)
			{
				string scene = pendingScene;
				bool additive = pendingAdditive;
				AsyncOperation op = pendingOperation;
				pendingScene = null;
				pendingOperation = null;
				LoadScene(scene, additive);
				if (op != null)
				{
					op.progress = 1f;
					op.isDone = true;
				}
			}
		}

		static void DestroyDue()
		{
			foreach (KeyValuePair<Object, float> pair in pendingDestroy.ToArray())
			{
				if (pair.Value > Time.time)
					continue;
				pendingDestroy.Remove(pair);
				if (!Object.IsNull(pair.Key))
					DestroyNow(pair.Key);
			}
		}

		internal static void LoadScene(string scene, bool additive)
		{
			if (!additive)
				foreach (GameObject go in Live())
					if (go.transform.parent == null && !go.keptOnLoad && !go.destroyed)
						DestroyNow(go);
			int index = Host.SceneIndex(scene);
			Application.loadedLevelName = scene;
			Time.LevelLoaded();
			Debug.Log("Loaded scene " + scene);
			holdAwake = true;
			try
			{
				Action builder = Host.SceneBuilder(scene);
				if (builder != null)
					builder();
				else
					Debug.Log("No builder for scene " + scene + ": an empty scene");
			}
			catch (Exception e)
			{
				Messages.Report(e);
			}
			holdAwake = false;
			WakePending();
			foreach (Behaviour b in Running())
				if (b is MonoBehaviour)
					Messages.Invoke(b, "OnLevelWasLoaded", index);
			// The loading frame ends here: what the new scene's Awakes destroyed goes before any Start.
			DestroyDue();
		}

		internal static void Clear()
		{
			foreach (GameObject go in Live())
			{
				go.destroyed = true;
				foreach (Component c in go.components)
					c.destroyed = true;
			}
			live.Clear();
			pendingWake.Clear();
			pendingDestroy.Clear();
			pendingScene = null;
			pendingOperation = null;
			holdAwake = false;
			makingPrefab = false;
		}
	}
}
