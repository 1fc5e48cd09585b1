// Stand-in for the brainCloud server: an in-memory backend (profiles, sessions, properties, files, entities, attributes, statistics) that the host sets up.
using System;
using System.Collections.Generic;
using LitJson;

namespace BrainCloud
{
	/// <summary>
	/// The server side of the stand-in. The host (tests, example) sets what the server holds; the SDK
	/// classes ask it and answer through their callbacks.
	/// </summary>
	public static class BrainCloudBackend
	{
		/// <summary>False makes every request fail as a client network error (status 900, reason 90001).</summary>
		public static bool Reachable = true;

		/// <summary>False: requests are lost on the way and no answer ever comes back, as from a server that hangs.</summary>
		public static bool Answers = true;

		/// <summary>ConfirmGooglePlayPurchase refuses every purchase unless this is set by a test's own call.</summary>
		public static bool ConfirmGooglePlayPurchases = false;

		/// <summary>E-mail addresses that a password reset mail was sent to.</summary>
		public static readonly List<string> PasswordResetEmails = new List<string>();

		/// <summary>Product ids of the Google Play purchases that were sent for confirmation.</summary>
		public static readonly List<string> PurchaseConfirmRequests = new List<string>();

		internal class Profile
		{
			public string ProfileId;
			public readonly List<string> AnonymousIds = new List<string>();
			public string Email;
			public string Password;
			public JsonData Attributes = NewObject();
			public JsonData Statistics = NewObject();
			public List<JsonData> Entities = new List<JsonData>();
		}

		internal static readonly List<Profile> Profiles = new List<Profile>();
		static readonly Dictionary<string, Profile> sessions = new Dictionary<string, Profile>();
		static readonly List<string> expiredSessions = new List<string>();
		static readonly Dictionary<string, string> globalProperties = new Dictionary<string, string>();
		static readonly List<JsonData> files = new List<JsonData>();

		#region host side

		/// <summary>Sets a global property as the app's portal would; ReadProperties returns it.</summary>
		public static void SetGlobalProperty(string name, string value)
		{
			globalProperties[name] = value;
		}

		/// <summary>Adds a file to the S3 file list that GetFileList returns.</summary>
		public static void AddFile(string fileName, string absoluteUrl, string category = "", long fileSize = 0, string md5Hash = "")
		{
			JsonData f = NewObject();
			f["gameId"] = BrainCloudClient.Get().AppId;
			f["fileId"] = Guid.NewGuid().ToString();
			f["shortName"] = fileName;
			f["fileName"] = fileName;
			f["type"] = "UPLOADED";
			f["subType"] = "";
			f["category"] = category;
			f["fileSize"] = fileSize;
			f["dateUploaded"] = NowMillis();
			f["relativeUrl"] = "/" + fileName;
			f["absoluteUrl"] = absoluteUrl;
			f["md5Hash"] = md5Hash;
			files.Add(f);
		}

		/// <summary>Adds a user with an e-mail identity, as if registered earlier.</summary>
		public static string AddEmailUser(string email, string password)
		{
			Profile p = NewProfile();
			p.Email = email;
			p.Password = password;
			return p.ProfileId;
		}

		/// <summary>Empties the server and drops the client's session.</summary>
		public static void Reset()
		{
			Reachable = true;
			Answers = true;
			ConfirmGooglePlayPurchases = false;
			PasswordResetEmails.Clear();
			PurchaseConfirmRequests.Clear();
			Profiles.Clear();
			sessions.Clear();
			expiredSessions.Clear();
			globalProperties.Clear();
			files.Clear();
			BrainCloudClient.Get().EndSession();
		}

		#endregion

		#region server side

		internal static Profile FindByAnonymousId(string anonymousId)
		{
			return Profiles.Find(p => !string.IsNullOrEmpty(anonymousId) && p.AnonymousIds.Contains(anonymousId));
		}

		internal static Profile FindByEmail(string email)
		{
			return Profiles.Find(p => p.Email != null && string.Equals(p.Email, email, StringComparison.OrdinalIgnoreCase));
		}

		internal static Profile NewProfile()
		{
			Profile p = new Profile();
			p.ProfileId = Guid.NewGuid().ToString();
			Profiles.Add(p);
			return p;
		}

		internal static void RemoveProfile(Profile p)
		{
			Profiles.Remove(p);
		}

		internal static string OpenSession(Profile p)
		{
			string id = Guid.NewGuid().ToString("N");
			sessions[id] = p;
			return id;
		}

		internal static void CloseSession(string sessionId)
		{
			sessions.Remove(sessionId);
		}

		internal static Profile SessionProfile(string sessionId)
		{
			Profile p;
			return sessionId != null && sessions.TryGetValue(sessionId, out p) ? p : null;
		}

		internal static bool SessionExpired(string sessionId)
		{
			return sessionId != null && expiredSessions.Contains(sessionId);
		}

		internal static JsonData ReadProperties()
		{
			JsonData data = NewObject();
			foreach (KeyValuePair<string, string> kv in globalProperties)
			{
				JsonData prop = NewObject();
				prop["name"] = kv.Key;
				prop["description"] = "";
				prop["value"] = kv.Value;
				data[kv.Key] = prop;
			}
			return data;
		}

		internal static JsonData FileList(string category)
		{
			JsonData list = NewArray();
			foreach (JsonData f in files)
			{
				if (string.IsNullOrEmpty(category) || (string)f["category"] == category)
					list.Add(Copy(f));
			}
			return list;
		}

		#endregion

		#region json helpers

		internal static JsonData NewObject()
		{
			JsonData d = new JsonData();
			d.SetJsonType(JsonType.Object);
			return d;
		}

		internal static JsonData NewArray()
		{
			JsonData d = new JsonData();
			d.SetJsonType(JsonType.Array);
			return d;
		}

		internal static JsonData Copy(JsonData d)
		{
			return d == null ? null : JsonMapper.ToObject(d.ToJson());
		}

		internal static long NowMillis()
		{
			return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
		}

		#endregion
	}
}
