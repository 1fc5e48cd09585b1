/*
 * Puts the game back into a logged-out state and restarts the boot flow. Start destroys most scene
 * objects, wipes PlayerPrefs while carrying a few values across the wipe, and clears the stored
 * backend identity. It then restores normal time and schedules loadNextScene. That method reports
 * the logout and loads the pre-splash scene.
 */
using System.Collections.Generic;
using UnityEngine;


public class LogoutHandler : MonoBehaviour
{
    
    #region UNITY_METHODS

    void Start()
    {
        MonoBehaviour[] monoBehaviours = GameObject.FindObjectsOfType<MonoBehaviour>();
        for(int i=0;i<monoBehaviours.Length;i++){
            // An object survives if it is this handler's own object, or if it carries any one of
            // the listed components. GetComponent searches the whole object, so every script on
            // one object gets the same answer, and an object with several scripts may be passed to
            // Destroy more than once. A kept component on a child still goes if its parent is
            // destroyed, because Destroy takes children with it.
            if(!monoBehaviours[i].gameObject.Equals(this.gameObject)
                && monoBehaviours[i].GetComponent<BrainCloudWrapper>() == null
                && monoBehaviours[i].GetComponent<IOSNotificationController>() == null
                && monoBehaviours[i].GetComponent<GoogleAnalytics>() == null
                && monoBehaviours[i].GetComponent<UIPanel>() == null
                && monoBehaviours[i].GetComponent<UILabel>() == null
                && monoBehaviours[i].GetComponent<UIRoot>() == null
                && monoBehaviours[i].GetComponent<UICamera>() == null
                && monoBehaviours[i].GetComponent<AndroidInAppPurchaseManager>() == null
                && monoBehaviours[i].GetComponent<AchievementsController>() == null
                && monoBehaviours[i].GetComponent<GCState>() == null
                && monoBehaviours[i].GetComponent<BundleDownloader>() == null
                && monoBehaviours[i].GetComponent<PhotonHandler>() == null
                && monoBehaviours[i].GetComponent<GooglePlayConnection>() == null
                && monoBehaviours[i].GetComponent<GooglePlayManager>() == null
                && monoBehaviours[i].GetComponent<GoogleCloudMessageService>() == null
                && monoBehaviours[i].GetComponent<PushNotificationsController>() == null
                && monoBehaviours[i].GetComponent<GPGameServices>() == null
                && monoBehaviours[i].GetComponent<Everyplay>() == null
                && monoBehaviours[i].GetComponent<EveryplayController>() == null
                ){
                    Destroy(monoBehaviours[i].gameObject);
            }
        }

        bool _usedLogin = PrefsKeysCloudFlags.getUsedLogin();
        // The active tests are copied into a separate list so that the set reapplied after
        // DeleteAll does not depend on ABTestSettings.activeTests in the meantime.
        List<ABTest> _activeTests = new List<ABTest>();

        for(int i=0;i<ABTestSettings.activeTests.Count;i++){
            _activeTests.Add(ABTestSettings.activeTests[i]);
        }

        // These caches must be filled before DeleteAll and written back after it. Moving either
        // call to the other side of the wipe would lose the offer and bonus state.
        FirstInappOfferConfig.cacheFirstInappOfferPrefs();
        PrefsKeysDailyBonus.cachePrefs();

        PlayerPrefs.DeleteAll();

        if(_activeTests.Count > 0){
            ABTestSettings.applyMultipleABTests(_activeTests);
        }

        PrefsKeysCloudFlags.setUsedLogin(_usedLogin);

        // The saved profile, authentication type, anonymous id and profile id are cleared after
        // the wipe, so no old identity remains stored.
        BrainCloudWrapper.GetBC().AuthenticationService.ClearSavedProfileID();
        BrainCloudWrapper.GetInstance().ResetStoredAuthenticationType();
        BrainCloudWrapper.GetInstance().ResetStoredAnonymousId();
        BrainCloudWrapper.GetInstance().ResetStoredProfileId();

        FirstInappOfferConfig.saveFirstInappPrefsFromCache();
        PrefsKeysDailyBonus.savePrefsFromCache();
        // Restores full speed in case logout happened while time was slowed, for example at
        // TimeController's 0.1 scale.
        Time.timeScale = 1f;

        // Invoke counts scaled time, so the two-second delay relies on the time scale of 1 set
        // just above.
        Invoke("loadNextScene",2f);
    }

    #endregion

    private void loadNextScene(){

        BrainCloudAnalytics.reportLogoutSuccess();


        Application.LoadLevel(SceneManager.preSplashScreen);


    }

}
