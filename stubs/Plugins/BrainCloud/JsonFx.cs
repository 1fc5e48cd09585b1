// Stand-in for the JsonFx reader and writer that the brainCloud SDK carries: hands on to LitJson.
using System.Collections.Generic;
using LitJson;

namespace BrainCloud.JsonFx.Json
{
	public class JsonReader
	{
		/// <summary>Objects become Dictionary&lt;string, object&gt;, arrays object[], as JsonFx gives them.</summary>
		public static object Deserialize(string value)
		{
			return Convert(JsonMapper.ToObject(value));
		}

		public static T Deserialize<T>(string value)
		{
			return JsonMapper.ToObject<T>(value);
		}

		static object Convert(JsonData d)
		{
			if (d == null)
				return null;
			if (d.IsObject)
			{
				Dictionary<string, object> dict = new Dictionary<string, object>();
				foreach (string key in d.Keys)
					dict[key] = Convert(d[key]);
				return dict;
			}
			if (d.IsArray)
			{
				object[] array = new object[d.Count];
				for (int i = 0; i < d.Count; i++)
					array[i] = Convert(d[i]);
				return array;
			}
			if (d.IsString) return (string)d;
			if (d.IsBoolean) return (bool)d;
			if (d.IsInt) return (int)d;
			if (d.IsLong) return (long)d;
			return (double)d;
		}
	}

	public class JsonWriter
	{
		public static string Serialize(object value)
		{
			return JsonMapper.ToJson(value);
		}
	}
}
