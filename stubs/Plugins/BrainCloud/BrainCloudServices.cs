// Stand-in for the brainCloud 2.x SDK services (authentication, identity, player state, statistics, entities, global properties, S3 files, products, server time): each asks the in-memory BrainCloudBackend.
using System;
using System.Collections.Generic;
using LitJson;
using Profile = BrainCloud.BrainCloudBackend.Profile;
using Response = BrainCloud.BrainCloudClient.Response;

namespace BrainCloud
{
	public class BrainCloudAuthentication
	{
		readonly BrainCloudClient client;

		public string ProfileId { get; internal set; }
		public string AnonymousId { get; internal set; }

		public BrainCloudAuthentication(BrainCloudClient client)
		{
			this.client = client;
			ProfileId = "";
			AnonymousId = "";
		}

		public void Initialize(string profileId, string anonymousId)
		{
			ProfileId = profileId ?? "";
			AnonymousId = anonymousId ?? "";
		}

		public string GenerateAnonymousId()
		{
			return Guid.NewGuid().ToString();
		}

		public void ClearSavedProfileID()
		{
			ProfileId = "";
		}

		public void AuthenticateAnonymous(bool forceCreate, SuccessCallback success, FailureCallback failure, object cbObject = null)
		{
			string anonymousId = AnonymousId;
			client.Send(false, delegate(Profile none)
			{
				Profile p = BrainCloudBackend.FindByAnonymousId(anonymousId);
				bool newUser = false;
				if (p == null)
				{
					if (!forceCreate || string.IsNullOrEmpty(anonymousId))
						return Response.Error(StatusCodes.ACCEPTED, ReasonCodes.MISSING_IDENTITY_ERROR, "Missing identity");
					p = BrainCloudBackend.NewProfile();
					p.AnonymousIds.Add(anonymousId);
					newUser = true;
				}
				return Login(p, newUser);
			}, success, failure, cbObject);
		}

		public void AuthenticateEmailPassword(string email, string password, bool forceCreate, SuccessCallback success, FailureCallback failure, object cbObject = null)
		{
			client.Send(false, delegate(Profile none)
			{
				Profile p = BrainCloudBackend.FindByEmail(email);
				bool newUser = false;
				if (p == null)
				{
					if (!forceCreate)
						return Response.Error(StatusCodes.ACCEPTED, ReasonCodes.MISSING_IDENTITY_ERROR, "Missing identity");
					p = BrainCloudBackend.NewProfile();
					p.Email = email;
					p.Password = password;
					newUser = true;
				}
				else if (p.Password != password)
				{
					return Response.Error(StatusCodes.FORBIDDEN, ReasonCodes.TOKEN_DOES_NOT_MATCH_USER, "Token does not match user");
				}
				return Login(p, newUser);
			}, success, failure, cbObject);
		}

		/// <summary>Sends the reset mail (recorded in BrainCloudBackend.PasswordResetEmails); needs no session.</summary>
		public void ResetEmailPassword(string email, SuccessCallback success, FailureCallback failure, object cbObject = null)
		{
			client.Send(false, delegate(Profile none)
			{
				if (BrainCloudBackend.FindByEmail(email) == null)
					return Response.Error(StatusCodes.BAD_REQUEST, ReasonCodes.MISSING_IDENTITY_ERROR, "No user with this e-mail");
				BrainCloudBackend.PasswordResetEmails.Add(email);
				return Response.Ok(BrainCloudBackend.NewObject());
			}, success, failure, cbObject);
		}

		Response Login(Profile p, bool newUser)
		{
			client.StartSession(BrainCloudBackend.OpenSession(p));
			ProfileId = p.ProfileId;
			return Response.Ok(PlayerData(p, newUser));
		}

		internal static JsonData PlayerData(Profile p, bool newUser)
		{
			JsonData data = BrainCloudBackend.NewObject();
			data["profileId"] = p.ProfileId;
			data["newUser"] = newUser ? "true" : "false";
			data["playerName"] = "";
			data["emailAddress"] = p.Email;
			data["server_time"] = BrainCloudBackend.NowMillis();
			return data;
		}
	}

	public class BrainCloudIdentity
	{
		readonly BrainCloudClient client;

		public BrainCloudIdentity(BrainCloudClient client)
		{
			this.client = client;
		}

		/// <summary>Gives the signed-in profile an e-mail identity.</summary>
		public void AttachEmailIdentity(string email, string password, SuccessCallback success, FailureCallback failure, object cbObject = null)
		{
			client.Send(true, delegate(Profile p)
			{
				if (p.Email != null)
					return Response.Error(StatusCodes.FORBIDDEN, ReasonCodes.DUPLICATE_IDENTITY_TYPE, "Profile already has an e-mail identity");
				if (BrainCloudBackend.FindByEmail(email) != null)
					return Response.Error(StatusCodes.FORBIDDEN, ReasonCodes.MERGE_PROFILES, "E-mail identity belongs to another profile");
				p.Email = email;
				p.Password = password;
				return Response.Ok(BrainCloudBackend.NewObject());
			}, success, failure, cbObject);
		}

		/// <summary>
		/// Merges the signed-in profile into the one that owns the e-mail identity: the owner's data is
		/// kept, it takes over the anonymous identity (so this install's anonymous id signs in to it from now on), and
		/// the session goes on as the owner.
		/// </summary>
		public void MergeEmailIdentity(string email, string password, SuccessCallback success, FailureCallback failure, object cbObject = null)
		{
			client.Send(true, delegate(Profile p)
			{
				Profile owner = BrainCloudBackend.FindByEmail(email);
				if (owner == null)
					return Response.Error(StatusCodes.ACCEPTED, ReasonCodes.MISSING_IDENTITY_ERROR, "Missing identity");
				if (owner.Password != password)
					return Response.Error(StatusCodes.FORBIDDEN, ReasonCodes.TOKEN_DOES_NOT_MATCH_USER, "Token does not match user");
				if (owner != p)
				{
					owner.AnonymousIds.AddRange(p.AnonymousIds);
					BrainCloudBackend.RemoveProfile(p);
					client.StartSession(BrainCloudBackend.OpenSession(owner));
					client.AuthenticationService.ProfileId = owner.ProfileId;
				}
				return Response.Ok(BrainCloudAuthentication.PlayerData(owner, false));
			}, success, failure, cbObject);
		}
	}

	public class BrainCloudPlayerState
	{
		readonly BrainCloudClient client;

		public BrainCloudPlayerState(BrainCloudClient client)
		{
			this.client = client;
		}

		public void GetAttributes(SuccessCallback success, FailureCallback failure, object cbObject = null)
		{
			client.Send(true, delegate(Profile p)
			{
				return Response.Ok(Attributes(p));
			}, success, failure, cbObject);
		}

		/// <summary>Sets the attributes of the JSON object given; wipeExisting first removes all others.</summary>
		public void UpdateAttributes(string jsonAttributes, bool wipeExisting, SuccessCallback success, FailureCallback failure, object cbObject = null)
		{
			JsonData given = JsonMapper.ToObject(jsonAttributes);
			client.Send(true, delegate(Profile p)
			{
				if (wipeExisting)
					p.Attributes = BrainCloudBackend.NewObject();
				foreach (string key in given.Keys)
					p.Attributes[key] = given[key];
				return Response.Ok(Attributes(p));
			}, success, failure, cbObject);
		}

		/// <summary>Ends the session.</summary>
		public void Logout(SuccessCallback success, FailureCallback failure, object cbObject = null)
		{
			client.Send(true, delegate(Profile p)
			{
				BrainCloudBackend.CloseSession(client.SessionId);
				client.EndSession();
				return Response.Ok(null);
			}, success, failure, cbObject);
		}

		static JsonData Attributes(Profile p)
		{
			JsonData data = BrainCloudBackend.NewObject();
			data["attributes"] = BrainCloudBackend.Copy(p.Attributes);
			return data;
		}
	}

	public class BrainCloudPlayerStatistics
	{
		readonly BrainCloudClient client;

		public BrainCloudPlayerStatistics(BrainCloudClient client)
		{
			this.client = client;
		}

		public void ReadAllPlayerStats(SuccessCallback success, FailureCallback failure, object cbObject = null)
		{
			client.Send(true, delegate(Profile p)
			{
				return Response.Ok(Statistics(p));
			}, success, failure, cbObject);
		}

		/// <summary>Adds each number of the JSON object given to the statistic of that name (new ones start at 0).</summary>
		public void IncrementPlayerStats(string jsonData, SuccessCallback success, FailureCallback failure, object cbObject = null)
		{
			JsonData given = JsonMapper.ToObject(jsonData);
			client.Send(true, delegate(Profile p)
			{
				foreach (string key in given.Keys)
				{
					JsonData old = p.Statistics.ContainsKey(key) ? p.Statistics[key] : new JsonData(0L);
					JsonData add = given[key];
					if (IsWhole(old) && IsWhole(add))
						p.Statistics[key] = ToLong(old) + ToLong(add);
					else
						p.Statistics[key] = ToDouble(old) + ToDouble(add);
				}
				return Response.Ok(Statistics(p));
			}, success, failure, cbObject);
		}

		static bool IsWhole(JsonData d)
		{
			long l;
			return d.IsInt || d.IsLong || (d.IsString && long.TryParse((string)d, out l));
		}

		static long ToLong(JsonData d)
		{
			if (d.IsInt)
				return (int)d;
			if (d.IsLong)
				return (long)d;
			return long.Parse((string)d);
		}

		static double ToDouble(JsonData d)
		{
			if (d.IsDouble)
				return (double)d;
			if (d.IsString)
				return double.Parse((string)d, System.Globalization.CultureInfo.InvariantCulture);
			return ToLong(d);
		}

		static JsonData Statistics(Profile p)
		{
			JsonData data = BrainCloudBackend.NewObject();
			data["statistics"] = BrainCloudBackend.Copy(p.Statistics);
			return data;
		}
	}

	public class BrainCloudEntity
	{
		readonly BrainCloudClient client;

		public BrainCloudEntity(BrainCloudClient client)
		{
			this.client = client;
		}

		public void GetEntitiesByType(string entityType, SuccessCallback success, FailureCallback failure, object cbObject = null)
		{
			client.Send(true, delegate(Profile p)
			{
				JsonData list = BrainCloudBackend.NewArray();
				foreach (JsonData e in p.Entities)
				{
					if ((string)e["entityType"] == entityType)
						list.Add(BrainCloudBackend.Copy(e));
				}
				JsonData data = BrainCloudBackend.NewObject();
				data["entities"] = list;
				return Response.Ok(data);
			}, success, failure, cbObject);
		}

		public void CreateEntity(string entityType, string jsonEntityData, string jsonEntityAcl, SuccessCallback success, FailureCallback failure, object cbObject = null)
		{
			JsonData given = JsonMapper.ToObject(jsonEntityData);
			JsonData acl = string.IsNullOrEmpty(jsonEntityAcl) ? null : JsonMapper.ToObject(jsonEntityAcl);
			client.Send(true, delegate(Profile p)
			{
				long now = BrainCloudBackend.NowMillis();
				JsonData e = BrainCloudBackend.NewObject();
				e["entityId"] = Guid.NewGuid().ToString();
				e["entityType"] = entityType;
				e["version"] = 1;
				e["data"] = given;
				e["acl"] = acl ?? DefaultAcl();
				e["createdAt"] = now;
				e["updatedAt"] = now;
				p.Entities.Add(e);
				return Response.Ok(BrainCloudBackend.Copy(e));
			}, success, failure, cbObject);
		}

		/// <summary>Replaces the entity's data; the version is counted up (the callers pass -1, no version check).</summary>
		public void UpdateEntity(string entityId, string entityType, string jsonEntityData, string jsonEntityAcl, int version, SuccessCallback success, FailureCallback failure, object cbObject = null)
		{
			JsonData given = JsonMapper.ToObject(jsonEntityData);
			JsonData acl = string.IsNullOrEmpty(jsonEntityAcl) ? null : JsonMapper.ToObject(jsonEntityAcl);
			client.Send(true, delegate(Profile p)
			{
				JsonData e = p.Entities.Find(x => (string)x["entityId"] == entityId);
				if (e == null)
					return Response.Error(StatusCodes.BAD_REQUEST, ReasonCodes.UPDATE_FAILED, "No entity " + entityId);
				e["entityType"] = entityType;
				e["data"] = given;
				if (acl != null)
					e["acl"] = acl;
				e["version"] = (int)e["version"] + 1;
				e["updatedAt"] = BrainCloudBackend.NowMillis();
				return Response.Ok(BrainCloudBackend.Copy(e));
			}, success, failure, cbObject);
		}

		static JsonData DefaultAcl()
		{
			JsonData acl = BrainCloudBackend.NewObject();
			acl["other"] = 0;
			return acl;
		}
	}

	public class BrainCloudGlobalApp
	{
		readonly BrainCloudClient client;

		public BrainCloudGlobalApp(BrainCloudClient client)
		{
			this.client = client;
		}

		/// <summary>Answers data {name: {"name", "description", "value"}} for every property the host set.</summary>
		public void ReadProperties(SuccessCallback success, FailureCallback failure, object cbObject = null)
		{
			client.Send(true, delegate(Profile p)
			{
				return Response.Ok(BrainCloudBackend.ReadProperties());
			}, success, failure, cbObject);
		}
	}

	public class BrainCloudS3Handling
	{
		readonly BrainCloudClient client;

		public BrainCloudS3Handling(BrainCloudClient client)
		{
			this.client = client;
		}

		/// <summary>Answers data {"fileDetails": [...]} with the host's files of that category (null: all).</summary>
		public void GetFileList(string category, SuccessCallback success, FailureCallback failure, object cbObject = null)
		{
			client.Send(true, delegate(Profile p)
			{
				JsonData data = BrainCloudBackend.NewObject();
				data["fileDetails"] = BrainCloudBackend.FileList(category);
				return Response.Ok(data);
			}, success, failure, cbObject);
		}
	}

	public class BrainCloudTime
	{
		readonly BrainCloudClient client;

		public BrainCloudTime(BrainCloudClient client)
		{
			this.client = client;
		}

		/// <summary>Answers data {"server_time": Unix milliseconds of the server's clock}.</summary>
		public void ReadServerTime(SuccessCallback success, FailureCallback failure, object cbObject = null)
		{
			client.Send(true, delegate(Profile p)
			{
				JsonData data = BrainCloudBackend.NewObject();
				data["server_time"] = BrainCloudBackend.NowMillis();
				return Response.Ok(data);
			}, success, failure, cbObject);
		}
	}

	public class BrainCloudProduct
	{
		readonly BrainCloudClient client;

		public BrainCloudProduct(BrainCloudClient client)
		{
			this.client = client;
		}

		/// <summary>
		/// Answers data {"result": "OK"} only when BrainCloudBackend.ConfirmGooglePlayPurchases is set;
		/// otherwise the purchase is refused with a result other than OK.
		/// </summary>
		public void ConfirmGooglePlayPurchase(string orderId, string productId, string token, SuccessCallback success, FailureCallback failure, object cbObject = null)
		{
			// The order id and token are ignored and nothing is checked with Google Play, so the
			// result depends only on BrainCloudBackend.ConfirmGooglePlayPurchases. The brainCloud
			// server instead verifies the purchase token with Google Play.
			client.Send(true, delegate(Profile p)
			{
				BrainCloudBackend.PurchaseConfirmRequests.Add(productId);
				JsonData data = BrainCloudBackend.NewObject();
				data["result"] = BrainCloudBackend.ConfirmGooglePlayPurchases ? "OK" : "REFUSED";
				return Response.Ok(data);
			}, success, failure, cbObject);
		}
	}
}
