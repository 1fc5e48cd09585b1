// Stand-in for the brainCloud 2.x BrainCloudWrapper: a kept MonoBehaviour that stores the profile id, anonymous id and authentication type in PlayerPrefs and authenticates through BrainCloudClient.
using BrainCloud;
using UnityEngine;

public class BrainCloudWrapper : MonoBehaviour
{
	const string PREFS_PROFILE_ID = "brainCloud.profileId";
	const string PREFS_ANONYMOUS_ID = "brainCloud.anonymousId";
	const string PREFS_AUTHENTICATION_TYPE = "brainCloud.authenticationType";

	static BrainCloudWrapper instance;

	public static BrainCloudWrapper GetInstance()
	{
		if (instance == null)
		{
			instance = (BrainCloudWrapper)Object.FindObjectOfType(typeof(BrainCloudWrapper));
			if (instance == null)
			{
				GameObject go = new GameObject("BrainCloudWrapper");
				instance = go.AddComponent<BrainCloudWrapper>();
				DontDestroyOnLoad(go);
			}
		}
		return instance;
	}

	public static BrainCloudClient GetBC()
	{
		return BrainCloudClient.Get();
	}

	public void Initialize(string url, string secretKey, string appId, string version)
	{
		GetBC().Initialize(url, secretKey, appId, version);
	}

	/// <summary>Signs in with the stored anonymous id (a new one when none is stored), creating the profile if needed.</summary>
	public void AuthenticateAnonymous(SuccessCallback success, FailureCallback failure, object cbObject = null)
	{
		InitializeIdentity();
		GetBC().AuthenticationService.AuthenticateAnonymous(true, delegate(string json, object cb)
		{
			SaveIdentity(AuthenticationType.Anonymous);
			if (success != null)
				success(json, cb);
		}, failure, cbObject);
	}

	public void AuthenticateEmailPassword(string email, string password, bool forceCreate, SuccessCallback success, FailureCallback failure, object cbObject = null)
	{
		InitializeIdentity();
		GetBC().AuthenticationService.AuthenticateEmailPassword(email, password, forceCreate, delegate(string json, object cb)
		{
			SaveIdentity(AuthenticationType.Email);
			if (success != null)
				success(json, cb);
		}, failure, cbObject);
	}

	void InitializeIdentity()
	{
		string profileId = GetStoredProfileId();
		string anonymousId = GetStoredAnonymousId();
		if (anonymousId == "")
		{
			anonymousId = GetBC().AuthenticationService.GenerateAnonymousId();
			profileId = "";
			SetStoredAnonymousId(anonymousId);
		}
		GetBC().AuthenticationService.Initialize(profileId, anonymousId);
	}

	void SaveIdentity(string authenticationType)
	{
		SetStoredProfileId(GetBC().AuthenticationService.ProfileId);
		SetStoredAuthenticationType(authenticationType);
	}

	public string GetStoredProfileId() { return PlayerPrefs.GetString(PREFS_PROFILE_ID, ""); }
	public void SetStoredProfileId(string profileId) { PlayerPrefs.SetString(PREFS_PROFILE_ID, profileId); }
	public void ResetStoredProfileId() { PlayerPrefs.SetString(PREFS_PROFILE_ID, ""); }

	public string GetStoredAnonymousId() { return PlayerPrefs.GetString(PREFS_ANONYMOUS_ID, ""); }
	public void SetStoredAnonymousId(string anonymousId) { PlayerPrefs.SetString(PREFS_ANONYMOUS_ID, anonymousId); }
	public void ResetStoredAnonymousId() { PlayerPrefs.SetString(PREFS_ANONYMOUS_ID, ""); }

	public string GetStoredAuthenticationType() { return PlayerPrefs.GetString(PREFS_AUTHENTICATION_TYPE, ""); }
	public void SetStoredAuthenticationType(string authenticationType) { PlayerPrefs.SetString(PREFS_AUTHENTICATION_TYPE, authenticationType); }
	public void ResetStoredAuthenticationType() { PlayerPrefs.SetString(PREFS_AUTHENTICATION_TYPE, ""); }
}
