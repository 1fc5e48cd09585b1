// Stand-in for the brainCloud 2.x client SDK's BrainCloudClient, callbacks and status/reason codes: requests go to the in-memory BrainCloudBackend, answers come synchronously.
using System;
using LitJson;

namespace BrainCloud
{
	public delegate void SuccessCallback(string jsonResponse, object cbObject);
	public delegate void FailureCallback(int status, int reasonCode, string jsonError, object cbObject);

	public static class StatusCodes
	{
		public const int OK = 200;
		public const int ACCEPTED = 202;
		public const int BAD_REQUEST = 400;
		public const int FORBIDDEN = 403;
		public const int CLIENT_NETWORK_ERROR = 900;
	}

	public static class ReasonCodes
	{
		public const int MISSING_IDENTITY_ERROR = 40206;
		public const int DUPLICATE_IDENTITY_TYPE = 40211;
		public const int MERGE_PROFILES = 40212;
		public const int PLAYER_SESSION_EXPIRED = 40303;
		public const int NO_SESSION = 40304;
		public const int TOKEN_DOES_NOT_MATCH_USER = 40307;
		public const int UPDATE_FAILED = 40332;
		public const int CLIENT_NETWORK_ERROR_TIMEOUT = 90001;
	}

	public static class AuthenticationType
	{
		public const string Anonymous = "Anonymous";
		public const string Email = "Email";
	}

	public class BrainCloudClient
	{
		static BrainCloudClient instance;

		public static BrainCloudClient Get()
		{
			if (instance == null)
				instance = new BrainCloudClient();
			return instance;
		}

		string sessionId;

		public string AppId { get; private set; }

		public BrainCloudAuthentication AuthenticationService { get; private set; }
		public BrainCloudIdentity IdentityService { get; private set; }
		public BrainCloudPlayerState PlayerStateService { get; private set; }
		public BrainCloudGlobalApp GlobalAppService { get; private set; }
		public BrainCloudS3Handling S3HandlingService { get; private set; }
		public BrainCloudProduct ProductService { get; private set; }
		public BrainCloudTime TimeService { get; private set; }

		public BrainCloudClient()
		{
			AppId = "";
			AuthenticationService = new BrainCloudAuthentication(this);
			IdentityService = new BrainCloudIdentity(this);
			PlayerStateService = new BrainCloudPlayerState(this);
			GlobalAppService = new BrainCloudGlobalApp(this);
			S3HandlingService = new BrainCloudS3Handling(this);
			ProductService = new BrainCloudProduct(this);
			TimeService = new BrainCloudTime(this);
		}

		/// <summary>
		/// Only the app id is kept here. The server URL, secret key and app version are ignored,
		/// whereas the brainCloud client uses them to reach the server and sign each request.
		/// </summary>
		public void Initialize(string serverURL, string secretKey, string appId, string appVersion)
		{
			AppId = appId ?? "";
		}

		/// <summary>True from a successful authentication until logout (a local flag, as the SDK keeps it).</summary>
		public bool Authenticated
		{
			get { return sessionId != null; }
		}

		public bool IsAuthenticated()
		{
			return Authenticated;
		}

		public BrainCloudProduct GetProductService()
		{
			return ProductService;
		}

		internal string SessionId
		{
			get { return sessionId; }
		}

		internal void StartSession(string id)
		{
			sessionId = id;
		}

		internal void EndSession()
		{
			sessionId = null;
		}

		/// <summary>
		/// Runs one request: a network failure when the backend is unreachable, nothing when it doesn't
		/// answer, else the handler, which gets the session's profile (null without session) and answers
		/// with data or an error.
		/// </summary>
		internal void Send(bool needsSession, Func<BrainCloudBackend.Profile, Response> handler, SuccessCallback success, FailureCallback failure, object cbObject)
		{
			// In this stub the success or failure callback runs before Send returns. The
			// brainCloud client instead queues each request and delivers its answer on a later
			// RunCallbacks.
			if (!BrainCloudBackend.Answers)
				return;
			Response r;
			if (!BrainCloudBackend.Reachable)
			{
				r = Response.Error(StatusCodes.CLIENT_NETWORK_ERROR, ReasonCodes.CLIENT_NETWORK_ERROR_TIMEOUT, "Network error");
			}
			else
			{
				BrainCloudBackend.Profile profile = BrainCloudBackend.SessionProfile(sessionId);
				if (needsSession && profile == null)
				{
					if (BrainCloudBackend.SessionExpired(sessionId))
						r = Response.Error(StatusCodes.FORBIDDEN, ReasonCodes.PLAYER_SESSION_EXPIRED, "Player session expired");
					else
						r = Response.Error(StatusCodes.FORBIDDEN, ReasonCodes.NO_SESSION, "No session");
				}
				else
				{
					r = handler(profile);
				}
			}

			if (r.Status == StatusCodes.OK)
			{
				JsonData body = BrainCloudBackend.NewObject();
				body["status"] = StatusCodes.OK;
				body["data"] = r.Data;
				if (success != null)
					success(body.ToJson(), cbObject);
			}
			else
			{
				JsonData body = BrainCloudBackend.NewObject();
				body["status"] = r.Status;
				body["reason_code"] = r.ReasonCode;
				body["status_message"] = r.Message;
				if (failure != null)
					failure(r.Status, r.ReasonCode, body.ToJson(), cbObject);
			}
		}

		internal class Response
		{
			public int Status;
			public int ReasonCode;
			public string Message;
			public JsonData Data;

			public static Response Ok(JsonData data)
			{
				return new Response { Status = StatusCodes.OK, Data = data };
			}

			public static Response Error(int status, int reasonCode, string message)
			{
				return new Response { Status = status, ReasonCode = reasonCode, Message = message };
			}
		}
	}
}
