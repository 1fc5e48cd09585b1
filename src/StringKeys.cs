/// <summary>
/// Holds compile-time string constants grouped by use: language names, gameplay and results texts,
/// tutorial prompts, account and multiplayer messages, region names, daily reward texts and in-app
/// product titles. Being const, each value is copied into the calling code when it compiles, so
/// changing a value means rebuilding everything that uses it.
/// </summary>
public class StringKeys
{
    /// <summary>
    /// These four values match the names of Unity's SystemLanguage members, the same form that
    /// Application.systemLanguage.ToString() produces.
    /// </summary>
    public const string ENGLISH = "English";
    public const string FRENCH = "French";
    public const string GERMAN = "German";
    public const string SPANISH = "Spanish";
    /// <summary>
    /// This group is made of short lowercase phrases. String comparison in C# is exact and
    /// case-sensitive, so code that matches against these values breaks if the case or spacing
    /// changes.
    /// </summary>
    public const string GAME_OVER = "game over";
    public const string POINTS = "points";
    public const string NEW_RECORD = "new record";
    public const string YOUR_SCORE = "your score";
    public const string BEST = "best";
    public const string SHARE = "share";
    public const string GO = "go";
    public const string TIME_CHALLENGE_ABORT = "time challenge abort";
    public const string WITH_YOUR_FRIENDS = "with your friends";
    /// <summary>
    /// The Twitter and Facebook constants come in title and description pairs.
    /// </summary>
    public const string TWITTER_TITLE = "twitter title";
    public const string TWITTER_DESCRIPTION = "twitter description";

    public const string FACEBOOK_TITLE = "facebook title";
    public const string FACEBOOK_DESCRIPTION = "facebook description";

    /// <summary>
    /// Like the rest of this block, these are plain phrases and not addresses or formatted
    /// messages.
    /// </summary>
    public const string PROMO_SCREEN_LINK = "promo screen link";
    public const string CONGRATULATIONS = "congratulations";
    public const string AUTHORIZATION_FAILED = "authorization failed";
    public const string POST_NOT_SEND = "post not send";


    /// <summary>
    /// Purchase results, prompts and setting labels sit side by side here. Values such as "no",
    /// "yes", "ok", "in" and "buy" are single words, so any lookup that uses them shares that short
    /// text with every other caller.
    /// </summary>
    public const string PURCHASE_SUCCESS = "purchase success";
    public const string NO_INTERNET_ACCESS = "no internet access";
    public const string NO_MONEY_WAS_TAKEN_FROM_YOUR_ACCOUNT = "no money was taken from your account";
    public const string FACEBOOK_SCORE = "facebook score";
    public const string SOMETHING_WENT_WRONG = "something went wrong";
    public const string TIME_CHALLENGE_DESCRIPTION = "time challenge description";
    public const string START_TIME_CHALLENGE = "start time challenge";
    public const string TO_CHANGE_QUALITY = "to change quality";
    public const string NO = "no";
    public const string YES = "yes";
    public const string OK = "ok";
    public const string NEW_LEVEL_UNLOCKED = "new level unlocked";
    public const string NEW_CAT_UNLOCKED = "new cat unlocked";
    public const string NEW_STUFF_UNLOCKED = "new stuff unlocked";
    public const string FAILED_TO_PURCHASE = "failed to purchase";
    public const string COMPLETE_PREVIOUS_TIME_CHALLENGE = "complete previous time challenge";
    public const string WOULD_YOU_LIKE_TO_GO_THERE = "would you like to go there";
    public const string QUALITY = "quality";
    public const string SOUND = "sound";
    public const string MUSIC = "music";
    public const string GAMEPLAY_RECORDING = "gameplay recording";
    public const string FACE_RECORDING = "face recording";
    public const string LOW = "low";
    public const string MEDIUM = "medium";
    public const string HIGH = "high";
    public const string BUY = "buy";
    public const string IN = "in";
    public const string BUY_FULL = "buy full";
    public const string MORE_GAMES = "more games";
    public const string SIGN_IN = "sign in";
    public const string LOGGED = "logged";


    /// <summary>
    /// These level goals and the puppy prompts below are lowercase phrases. The value of
    /// BRING_SOME_FOOD_FOR_THE_PUPPY runs longer than its name.
    /// </summary>
    public const string TRY_TO_DESTROY_TV = "try to destroy tv";
    public const string GET_POINTS_BY_DESTROYING_STUFF = "get points by destroying stuff";
    public const string I_AM_HUNGRY_BRING_ME_SOME_FOOD = "i am hungry bring me some food";


    public const string CATCH_THE_PUPPY = "catch the puppy";
    public const string BRING_SOME_FOOD_FOR_THE_PUPPY = "bring some food for the puppy he is hungry";
    public const string PUPPY_LIKES_MEAT_BRING_HIM_SOME_SAUSAGE_OR_STEAK = "puppy likes meat bring him some sausage or steak";

    /// <summary>
    /// Each tutorial key names one control or mechanic: joystick, jump, scratch, boost,
    /// interaction, time challenge and combo.
    /// </summary>
    public const string TUTORIAL_JOYSTICK = "tutorial joystick";
    public const string TUTORIAL_JUMP_BUTTON = "tutorial jump button";
    public const string TUTORIAL_SCRATCH_BUTTON = "tutorial scratch button";
    public const string TUTORIAL_BOOST_BUTTON = "tutorial boost button";
    public const string TUTORIAL_INTERACTION = "tutorial interaction";
    public const string TUTORIAL_TIME_CHALLENGE = "tutorial time challenge";
    public const string TUTORIAL_COMBO = "tutorial combo";

    /// <summary>
    /// Unlike the lowercase group above, these three tutorial values are full sentences with
    /// capitals.
    /// </summary>
    public const string TUTORIAL_GET_POINTS = "Get points by destroying items";
    public const string TUTORIAL_DESTROY_GROUP = "Destroy group of objects to perform combo";
    public const string TUTORIAL_BREAK_VASES = "Break these vases";

    //account
    public const string ACCOUNT_ENTER_EMAIL = "Enter e-mail address";
    /// <summary>
    /// The account values mix lowercase phrases with capitalised sentences that end in punctuation,
    /// so the exact text must be kept wherever it is compared.
    /// </summary>
    public const string ACCOUNT_ENTER_PASSWORD = "Enter password";
    public const string ACCOUNT_CONFIORM_PASSWORD = "Confirm password";
    public const string ACCOUNT_VALIDATION_EMAIL_INCORRECT = "email address is incorrect";
    public const string ACCOUNT_VALIDATION_EMAIL_NOT_REGISTERED = "given email address has not been registered";
    /// <summary>
    /// The text states a six-character minimum, but the constant itself enforces nothing.
    /// </summary>
    public const string ACCOUNT_VALIDATION_PASSWORD_TOO_SHORT = "password should be at least 6 characters long";
    public const string ACCOUNT_VALIDATION_PASSWORD_NOT_MATCH = "passwords do not match";
    public const string ACCOUNT_VALIDATION_PASSWORD_INCORRECT = "password incorrect";
    public const string ACCOUNT_VALIDATION_ACCOUNT_EXISTS = "This email address is already taken!";
    public const string ACCOUNT_VALIDATION_USER_DOESNT_EXIST = "account does not exist";
    public const string ACCOUNT_VALIDATION_CHECK_EMAIL_PASSWORD = "Check your email for new password";
    public const string ACCOUNT_REGISTRATION_SUCCESS = "account has been created";
    /// <summary>
    /// This phrase ends with "as", so a name has to follow it wherever it is shown.
    /// </summary>
    public const string ACCOUNT_SIGN_IN_SUCCESS = "successfully logged in as";
    public const string ACCOUNT_SESSION_EXPIRED = "Session expired. Restart the app and try again later.";
    public const string ACCOUNT_SESSION_NOT_FOUND = "Connection errror. Restart the app and try again later.";
    public const string ACCOUNT_CONNECTION_ERROR = "Network error. Check your internet connection and try again later.";
    /// <summary>
    /// This value is identical to ACCOUNT_CONNECTION_ERROR, so the two constants compare equal and
    /// cannot be told apart by their text.
    /// </summary>
    public const string ACCOUNT_CONNECTION_ERROR_CERTAIN = "Network error. Check your internet connection and try again later.";
    public const string ACCOUNT_LOGGED_OUT_BY_OTHER_LOGIN = "Yo're logged in on another device. Plaese logout.";
    public const string ACCOUNT_UNIVERSAL_ERROR = "Something went wrong. Please try again later";

    //multiplayer
    public const string MULTIPLAYER_GAME_MODE = "game mode";
    /// <summary>
    /// The game mode and type labels, and the public, private, time challenge, freerun, multiplayer
    /// and singleplayer options, are lowercase single words or short phrases.
    /// </summary>
    public const string MULTIPLAYER_GAME_TYPE = "game type";
    public const string MULTIPLAYER_GAME_PUBLIC = "public";
    public const string MULTIPLAYER_GAME_PRIVATE = "private";
    public const string MULTIPLAYER_TIMECHALLENGE = "time challenge";
    public const string MULTIPLAYER_FREERUN = "freerun";
    public const string MULTIPLAYER_MODE_MULTIPLAYER = "multiplayer";
    public const string MULTIPLAYER_MODE_SINGLEPLAYER = "singleplayer";

    /// <summary>
    /// Room and connection errors are full sentences, except NETWORK_ERROR and PING_ERROR, which
    /// are lowercase phrases.
    /// </summary>
    public const string ROOM_FULL_ERROR = "Room is full";
    public const string ROOM_NOT_EXIST_ERROR = "Room does not exist";
    public const string CREATE_ROOM_ERROR = "Room with this name already exists";
    public const string NETWORK_ERROR = "disconnected from server";
    public const string PING_ERROR = "ping kick";
    public const string IDLE_ERROR = "You have been kicked out of the game for being inactive for too long.";

    public const string INVALID_ROOM_NAME = "enter a valid room name";

    public const string INVALID_NICKNAME = "Please, enter a valid nickname";

    public const string MULTIPLAYER_CONNECTED = "Connected";
    /// <summary>
    /// "to" is a lone word, and the connect and disconnect texts are single capitalised words.
    /// </summary>
    public const string MULTIPLYAER_TO = "to";
    public const string MULTIPLYAER_DISCONNECTED = "Disconnected";
    public const string MULTIPLYAER_RECONNECT_AFTER_PAUSE = "would you like to join the previous game?";

    public const string MULTIPLAYER_TYPE_HERE = "You can type here";


    //regions
    public const string EUROPE = "Europe";
    /// <summary>
    /// Region names are written in their plain English form with capitals.
    /// </summary>
    public const string UNITED_STATES = "United States";
    public const string ASIA = "Asia";
    public const string JAPAN = "Japan";
    public const string AUSTRALIA = "Australia";

    public const string TIME_LEFT = "time left";
    public const string STARTING_UP = "starting up";

    public const string INITIALIZING = "initializing";
    public const string CONNECTING = "connecting";

    /// <summary>
    /// These are the daily reward labels, from the single word "day" to the full reminder sentence.
    /// </summary>
    public const string DAILY_REWARD_DAY = "day";
    public const string DAILY_REWARD_COLLECT = "collect";
    public const string DAILY_REWARD_COME_BACK_TOMMOROW = "come back tommorow for another reward";
    public const string DAILY_REWARD_DAILY_REWARD = "daily reward";

    /// <summary>
    /// In-app product titles are capitalised display names, one for each pack.
    /// </summary>
    public const string INAPP_TITLE_STARTER_PACK = "Starter pack";
    public const string INAPP_TITLE_SMALL_BOX_OF_GEMS = "Small box of gems";
    public const string INAPP_TITLE_BOWL_OF_GOLD = "Bowl of gold";
    public const string INAPP_TITLE_BOWL_OF_GEMS = "Bowl of gems";
    public const string INAPP_TITLE_BOX_OF_GEMS = "Box of gems";
    public const string INAPP_TITLE_BILL_DOGS = "Bill Doggs";
    public const string INAPP_TITLE_DOG_OF_WALL_STREET = "Dog of wall street";

}
