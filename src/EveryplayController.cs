/*
 * Wraps the Everyplay recording API in one persistent component that allows recording only when
 * both the stored user preference and the device-readiness event agree. It tracks recording,
 * finished and pending-action state from the SDK callbacks, and can capture thumbnails at random
 * intervals. StartState must run first: it subscribes the handlers once and sets the thumbnail
 * interval defaults. Start, stop, pause and resume calls only ask Everyplay to act, and
 * isRecording and isRecordingFinished change later, when RecordingStarted or RecordingStopped
 * fires. RecordingStopped then carries out whatever was requested meanwhile: play, restart or
 * discard. Thumbnails arrive through OnThumbnailReady into previousThumbnail and, when allowed,
 * onto the replayer's frame.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;

public class EveryplayController : MonoBehaviour
{

    private static EveryplayController instance = null;

    /// <summary>
    /// Lazily creates a GameObject that carries this component and marks it DontDestroyOnLoad, so
    /// the same controller and its subscriptions survive scene loads; listenersAdded starts false
    /// so StartState will subscribe.
    /// </summary>
    public static EveryplayController Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject everyplayContainer = new GameObject("EveryplayController");
                instance = everyplayContainer.AddComponent<EveryplayController>();
                DontDestroyOnLoad(everyplayContainer);
                instance.listenersAdded = false;
            }
            return instance;
        }
    }

    public bool listenersAdded;
    public bool recordingEnabledByDevice;
    /// <summary>
    /// Becomes true once the ready-for-recording event fires, whatever its argument; until then
    /// checkDeviceEnabled reports false.
    /// </summary>
    public bool recordingEnabledEventReceived;
    public bool recordigEnabledByUser;

    /// <summary>
    /// These three follow the SDK callbacks, not the request methods, so they lag a start or stop
    /// request until the matching event arrives.
    /// </summary>
    private bool isRecording;
    private bool isPaused;
    private bool isRecordingFinished;
    private Texture2D previousThumbnail;
    private bool isThumbnailEnabled;
    /// <summary>
    /// Set by tryToPlayLastRecording while recording, so RecordingStopped plays the clip once the
    /// stop completes.
    /// </summary>
    private bool shouldPlayAfterStop;
    private string thumbnailPath;
    /// <summary>
    /// The coroutine waits a random number of seconds between thumbnailMin and thumbnailMax between
    /// captures, and stops looping once Time.time passes maxThumbnailTime, an absolute time set on
    /// each randomized start.
    /// </summary>
    private float lastThumbnailTime = 0.0f;
    private float maxThumbnailTime = 0.0f;
    private float thumbnailMin;
    private float thumbnailMax;

    private bool isThumbnailCoroutineActive;
    /// <summary>
    /// Remembers whether the current session uses random thumbnails, so resume and restart call the
    /// matching start method.
    /// </summary>
    private bool shouldTakeThumbnais = false;

    public static bool isTestMode;


    public static bool shouldDisplayState;
    /// <summary>
    /// Pending actions for RecordingStopped: start again after the stop, or mark the stopped clip
    /// as not finished so it cannot be played.
    /// </summary>
    private bool restartRecordingAfterStop = false;
    private bool discardRecordingAfterStop = false;

    public bool thumbnailReady;

    public EveryplayReplayer replayer;

    /// <summary>
    /// When true, ThumbnailSuccess puts the new texture on the replayer frame; starting a recording
    /// clears it so the first capture is only stored, and every non-null texture sets it back to
    /// true.
    /// </summary>
    public bool showThumbnailInstantlyAfterLoad = true;
    


    /// <summary>
    /// The listenersAdded guard makes repeated calls subscribe only once, so a handler never runs
    /// twice for one event.
    /// </summary>
    public void StartState()
    {
        if (!listenersAdded)
        {
            recordingEnabledByDevice = false;
            recordigEnabledByUser = false;
            recordingEnabledEventReceived = false;

            thumbnailMin = 15;
            thumbnailMax = 60;
            maxThumbnailTime = 2 * 60.0f;


            Everyplay.ReadyForRecording += OnReadyForRecording;
            Everyplay.RecordingStarted += RecordingStarted;
            Everyplay.RecordingStopped += RecordingStopped;
            Everyplay.ThumbnailTextureReady += OnThumbnailReady;
            checkUserEnabled();
            listenersAdded = true;
        }


        // Logs state every 1.5 s after a 1 s delay; removeRecording's CancelInvoke stops this.
        if (shouldDisplayState) { InvokeRepeating("displayCurrentState", 1, 1.5f); }
    }


    /// <summary>
    /// Width is always 256 and height follows the screen's short-to-long ratio. Example: on
    /// 1920x1080 the ratio is 0.5625 and the height is 144; without NPOT support both sides are
    /// rounded up to a power of two, giving 256x256.
    /// </summary>
    void initThumbnailTexture()
    {
        // Kind of downscaling
        int width = Mathf.Clamp(256, 32, 2048);
        float screenRatio = Mathf.Min(Screen.width, Screen.height) / (float)Mathf.Max(Screen.width, Screen.height);
        int height = (int)(width * screenRatio);

        bool supportsNpot = (SystemInfo.npotSupport != NPOTSupport.None);

        int twidth = Mathf.NextPowerOfTwo(width);
        int theight = Mathf.NextPowerOfTwo(height);
        // A new texture is allocated and registered as the SDK's thumbnail target on every call,
        // so each capture goes into a fresh texture and not the one shown before.
        previousThumbnail = new Texture2D(supportsNpot ? width : twidth, supportsNpot ? height : theight, TextureFormat.RGBA32, false);
        previousThumbnail.wrapMode = TextureWrapMode.Clamp;
        Everyplay.SetThumbnailTargetTexture(previousThumbnail);
    }

    /// <summary>
    /// The Everyplay events are static, so a destroyed controller stays subscribed unless it
    /// unsubscribes here.
    /// </summary>
    void OnDestroy()
    {
        Everyplay.ReadyForRecording -= OnReadyForRecording;
        Everyplay.RecordingStarted -= RecordingStarted;
        Everyplay.RecordingStopped -= RecordingStopped;
        Everyplay.ThumbnailTextureReady -= OnThumbnailReady;
    }


    public void setReplayer(EveryplayReplayer newReplayer)
    {
        replayer = newReplayer;
    }

    /// <summary>
    /// Reads the stored preference. When replays are off it also drops the held thumbnail, so
    /// getRecordingWithThumbnail and isRecordingAndReturnThumbnail stop reporting one.
    /// </summary>
    public void checkUserEnabled()
    {

        if (PrefsKeysMain.getReplaysOn())
        {
            if (isTestMode) { UnityEngine.Debug.Log("EveryplayController.checkUserEnabled: TRUE"); }
            recordigEnabledByUser = true;
        }
        else
        {
            if (isTestMode) { UnityEngine.Debug.Log("EveryplayController.checkUserEnabled: FALSE"); }
            previousThumbnail = null;
            thumbnailReady = false;
            recordigEnabledByUser = false;
        }
    }

    /// <summary>
    /// True only when the readiness event has arrived and the SDK still reports recording support
    /// at the time of the call.
    /// </summary>
    public bool checkDeviceEnabled()
    {
        if (recordingEnabledEventReceived)
        {
            if (Everyplay.IsRecordingSupported())
            {
                if (isTestMode) { Debug.Log("checkDeviceEnabled = true"); }
                return true;
            }
            else
            {
                if (isTestMode) { Debug.Log("checkDeviceEnabled = false, event Received"); }
                return false;
            }
        }
        else
        {
            if (isTestMode) { Debug.Log("checkDeviceEnabled = false, Event not received"); }
            return false;
        }
    }

    public void setUserEnabled(bool enabled)
    {
        recordigEnabledByUser = enabled;
        if (enabled)
        {
            PrefsKeysMain.setReplaysOn(true);
        }
        else
        {
            PrefsKeysMain.setReplaysOn(false);
        }
    }

    public void OnReadyForRecording(bool enabled)
    {
        if (isTestMode) { UnityEngine.Debug.Log("--- EveryplayController.EVENT . on ready to start recording : " + enabled); }
        recordingEnabledEventReceived = true;
        if (enabled && Everyplay.IsRecordingSupported())
        {
            recordingEnabledByDevice = true;
        }
    }



    /// <summary>
    /// Re-reads the preference on every call, so a value saved by the settings screen takes effect
    /// on the next start without calling setUserEnabled.
    /// </summary>
    bool checkEnabled()
    {
        checkUserEnabled();
        if (recordigEnabledByUser && checkDeviceEnabled())
        {
            if (isTestMode) { Debug.Log("EPController.check enabled TRUE"); }
            return true;
        }
        else
        {
            if (isTestMode) { Debug.Log("EPController.check enabled FALSE"); }
            return false;
        }
    }


    /// <summary>
    /// Returns true whenever recording is allowed, also when a recording is already running, in
    /// which case nothing new is started. isRecording stays false after this call until
    /// RecordingStarted fires.
    /// </summary>
    public bool tryToStartRecording()
    {
        if (isTestMode) { Debug.Log("EveryplayController.try to start recording, event received = " + recordingEnabledEventReceived); }
        if (checkEnabled())
        {
            if (isTestMode) { Debug.Log("checkEnabled()"); }
            if (!isRecording)
            {
                shouldTakeThumbnais = false;
                Everyplay.StartRecording();
                // The previous thumbnail is cleared so a new recording never shows the last
                // session's image.
                previousThumbnail = null;
                thumbnailReady = false;
                showThumbnailInstantlyAfterLoad = false;
                if (isTestMode) { Debug.Log("try to start recording TRUE"); }
            }
            return true;
        }
        else
        {
            
            return false;
        }
    }



    public bool tryToStartRecordingWithRandomThumbnail()
    {
        // Uses the current thumbnailMin and thumbnailMax (15 and 60 after StartState) and a
        // five-minute capture window.
        return tryToStartRecordingWithRandomThumbnail(thumbnailMin, thumbnailMax, 5 * 60);
    }

    public bool tryToStartRecordingWithRandomThumbnail(float min, float max, float maxLength)
    {
        // Set before the start attempt, so it changes even when recording is not allowed. Example:
        // at Time.time 100 with maxLength 300, captures continue until time 400.
        maxThumbnailTime = Time.time + maxLength;
        thumbnailMin = min;
        thumbnailMax = max;
        if (tryToStartRecording())
        {
            isThumbnailCoroutineActive = true;
            // Started by name so that the StopCoroutine calls using the same string can stop it.
            StartCoroutine("takeThumbnailRandom");
            shouldTakeThumbnais = true;
            return true;
        }
        else
        {

            return false;
        }

    }

    /// <summary>
    /// With min 15 and max 60 each wait lasts 15 + r * 45 seconds, between 15 and 60. The time
    /// check runs before the wait, so the last capture can land after maxThumbnailTime.
    /// </summary>
    public IEnumerator takeThumbnailRandom()
    {
        while (Time.time < maxThumbnailTime)
        {
            yield return new WaitForSeconds(thumbnailMin + UnityEngine.Random.value * (thumbnailMax - thumbnailMin));
            if (isTestMode) { Debug.Log("EPController thumbnail coroutine"); }
            takeThumbnail();
            yield return null;
        }
    }



    /// <summary>
    /// Only stops the thumbnail coroutine and requests the stop; the state flags change in
    /// RecordingStopped.
    /// </summary>
    public void stopRecording()
    {
        if (isTestMode) { Debug.Log("EveryplayController.stopRecording"); }
        if (isRecording)
        {
            if (isThumbnailCoroutineActive)
            {
                StopCoroutine("takeThumbnailRandom");
            }
            isThumbnailCoroutineActive = false;
            Everyplay.StopRecording();
        }
    }

    /// <summary>
    /// While recording, the new start is deferred to RecordingStopped so it does not race the
    /// pending stop; otherwise a randomized session starts at once with the default arguments.
    /// </summary>
    public void restartRecording()
    {
        if (isTestMode) { Debug.Log("EveryplayController.restartRecording"); }
        if (isRecording)
        {
            restartRecordingAfterStop = true;
            stopRecording();
        } else {
            tryToStartRecordingWithRandomThumbnail();
        }
    }

    public void pauseRecording()
    {
        if (isTestMode) { Debug.Log("EveryplayController.pauseRecording"); }
        if (isRecording)
        {
            if (isThumbnailCoroutineActive)
            {
                StopCoroutine("takeThumbnailRandom");
            }
            isThumbnailCoroutineActive = false;
            Everyplay.PauseRecording();
        }
    }

    /// <summary>
    /// Restarts the thumbnail coroutine only for sessions that use random thumbnails; it keeps the
    /// earlier maxThumbnailTime. When nothing is recording, this starts a new session of the same
    /// kind.
    /// </summary>
    public void resumeRecording()
    {
        if (isRecording)
        {
            if (shouldTakeThumbnais && !isThumbnailCoroutineActive)
            {
                isThumbnailCoroutineActive = true;
                StartCoroutine("takeThumbnailRandom");
            }
            Everyplay.ResumeRecording();
            
        } else {
            if (shouldTakeThumbnais)
            {
                tryToStartRecordingWithRandomThumbnail();
            }
            else
            {
                tryToStartRecording();
            }
        }
        
    }


    void RecordingStarted()
    {
        if (isTestMode) { Debug.Log("EveryplayController.recordingStarted"); }
        isRecording = true;
        isPaused = false;
        isRecordingFinished = false;
        shouldPlayAfterStop = false;
    }

    /// <summary>
    /// The discard flag is used up before the branches run, and playing takes precedence over
    /// restarting. Example: removeRecording during a recording sets discard, so here
    /// isRecordingFinished becomes false and nothing plays.
    /// </summary>
    void RecordingStopped()
    {
        if (isTestMode) { Debug.Log("EveryplayController.recordingStopped"); }
        isRecording = false;
        isRecordingFinished = !discardRecordingAfterStop;
        discardRecordingAfterStop = false;
        if (shouldPlayAfterStop)
        {
            Everyplay.PlayLastRecording();
        }
        else if (restartRecordingAfterStop)
        {
            restartRecordingAfterStop = false;
            if (shouldTakeThumbnais)
            {
                tryToStartRecordingWithRandomThumbnail();
            } else {
                tryToStartRecording();
            }
        }
    }


    /// <summary>
    /// Returns true when a thumbnail was shown or requested. A stored texture goes straight to the
    /// frame. Otherwise, while recording or after a finished recording, it requests a capture with
    /// instant display turned on, so the image appears when it arrives. Test mode always returns
    /// true.
    /// </summary>
    public bool isRecordingAndReturnThumbnail() {
        if (isTestMode)
        {
            return true;
        } else {
            if (previousThumbnail != null)
            {
                replayer.frame.setFrameTexture(previousThumbnail);
                return true;
            }
            else
            {
                if (thumbnailReady && previousThumbnail != null)
                {
                    showThumbnailInstantlyAfterLoad = true;
                    ThumbnailSuccess(previousThumbnail);
                    return true;
                }
                else
                {
                    if (isRecording || isRecordingFinished)
                    {
                        showThumbnailInstantlyAfterLoad = true;
                        takeThumbnail();
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
        }
    }


    void OnThumbnailReady(Texture2D texture, bool portrait)
    {
        if (isTestMode) { Debug.Log("OnThumbnailReady"); }
        ThumbnailSuccess(texture);
        // Set after ThumbnailSuccess, so it reflects that a capture has arrived, whether or not it
        // was shown.
        thumbnailReady = true;
    }

    /// <summary>
    /// Null textures are ignored. The display flag is reset to true after each texture, so only the
    /// capture that follows a start is held back from the frame.
    /// </summary>
    void ThumbnailSuccess(Texture2D texture)
    {
        if (isTestMode) { Debug.Log("Thumbnail loading success"); }
            if (texture != null)
            {
                if (isTestMode) { Debug.Log("Thumbnail loading success TEXTURE NOT NULL"); }
                previousThumbnail = texture;
                if (showThumbnailInstantlyAfterLoad) {
                    if (replayer != null)
                    {
                        Debug.Log("replayer not null");
                        if (replayer.frame != null)
                        {
                            replayer.frame.setFrameTexture(previousThumbnail);

                        }
                        else
                        {
                            Debug.Log("frame null");
                        }
                    }
                    else
                    {
                        Debug.Log("replayer null");
                    }
                }
                showThumbnailInstantlyAfterLoad = true;
            }
    }

    void ThumbnailError(string error)
    {
        if (isTestMode)
            Debug.Log("Thumbnail loading failed: " + error);
    }

    /// <summary>
    /// A finished clip plays at once; a running one is stopped first and played from
    /// RecordingStopped; otherwise nothing happens.
    /// </summary>
    public void tryToPlayLastRecording()
    {
        if (isTestMode) { UnityEngine.Debug.Log("try to play last recording"); }
        if (isRecordingFinished)
        {
            Everyplay.PlayLastRecording();
        }
        else if (isRecording)
        {
            shouldPlayAfterStop = true;
            Everyplay.StopRecording();
        }
        else
        {
            if (isTestMode) { UnityEngine.Debug.Log("No recording to play"); }
        }
    }

    public bool getRecordingFinished()
    {
        return isRecordingFinished;
    }

    public bool getRecording()
    {
        return isRecording;
    }


    /// <summary>
    /// Needs both a stored texture and a recording that is running or finished; test mode always
    /// reports true.
    /// </summary>
    public bool getRecordingWithThumbnail()
    {
        if (isTestMode)
        {
            return true;
        } else {
            if (previousThumbnail != null)
            {
                if ((isRecording || isRecordingFinished))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
    }

    public Texture2D getThumbnail()
    {
        return previousThumbnail;
    }



    /// <summary>
    /// No capture is taken while the SDK reports a pause; otherwise a new target texture is created
    /// before each request.
    /// </summary>
    public void takeThumbnail()
    {
        if (isTestMode)
        {
            Debug.Log("EveryplayController takeThumbnail");
            Debug.Log("EveryplayController takeThumbnail is texture null" + (previousThumbnail == null));
            Debug.Log("EveryplayController takeThumbnail is thumbnail allowed" + isThumbnailEnabled);
        }
        if (!Everyplay.IsPaused())
        {
            initThumbnailTexture();
            Everyplay.TakeThumbnail();
            if (isTestMode)
            {
                Debug.Log("EveryplayController actualTakeThumbnail");
            }
        }
    }

    /// <summary>
    /// Sends the stored texture through ThumbnailSuccess again, so it is shown if instant display
    /// is on.
    /// </summary>
    public void reloadThumbnail()
    {
        if (isTestMode) {
            UnityEngine.Debug.Log("RELOAD THUMBNAIL");
        }
        if (previousThumbnail != null)
        {
            ThumbnailSuccess(previousThumbnail);
        }
        else
        {
            ThumbnailError("ERROR - CANNOT RELOAD THUMBNAIL");
        }
    }

    public void displayCurrentState()
    {
        bool up;
    }

    /// <summary>
    /// Pending play, restart and thumbnail intentions are cleared first, so the coming
    /// RecordingStopped only discards. CancelInvoke cancels every Invoke on this component, the
    /// state logging included.
    /// </summary>
    public void removeRecording()
    {
        shouldPlayAfterStop = false;
        shouldTakeThumbnais = false;
        restartRecordingAfterStop = false;
        CancelInvoke();
        if (isRecording)
        {
            discardRecordingAfterStop = true;
            stopRecording();
        }
        isRecordingFinished = false;
    }
}
