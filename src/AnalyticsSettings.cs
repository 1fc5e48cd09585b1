using UnityEngine;

public class AnalyticsSettings : MonoBehaviour {	
 



/************For YOU***************On or Off?******/

public static bool REPORTING_ENABLED  = true;  //GLOBAL OFF SWITCH FOR ALL REPORTS. Off=No Reporting

/// <summary>
/// Each REPORT_ field turns one report category on or off; they are static, so a change applies to
/// every reporter at once.
/// </summary>
public static bool REPORT_BRAINCLOUD = true; 	//only brain Cloud endpoints

public static bool REPORT_STARS = true; 		//changes in stars


public static bool REPORT_SCENES = true; 		//changes for scene/level = important for levels

public static bool REPORT_SOCIAL = true;		//social network reports

public static bool REPORT_GAMEFLOW = true;		// game flow reports

public static bool REPORT_BUNDLE = true; 		//reports when native bundle detected

public static bool REPORT_INAPPS = true;    	//reports related to inapp

public static bool REPORT_BUY = true; 			//reports related to buing from store

public static bool REPORT_ADS = true; 			//Impressions from other ads impressions

public static bool REPORT_TIME_MILESTONE = true; //Analytics for time milestones

public static bool REPORT_RATER = true;

/// <summary>
/// Score, interactions and achievements have no initializer, so they start false and are off unless
/// set at runtime.
/// </summary>
public static bool REPORT_SCORE;

public static bool REPORT_INTERACTIONS;

public static bool REPORT_ACHIEVEMENTS;


//Multiplayer

public static bool REPORT_PHOTON = true; 		//Reports related to photon connections

public static bool REPORT_MULTIPLAYER = true; 	//Reports related to multiplayer usage

/// <summary>
/// Covers in-app purchases that were verified, reported under inapp_google_verified.
/// </summary>
public static bool REPORT_VERIFIED_INAPPS = true; 	//inapp purchases verified with inapp_google_verified



//Failure / success rate

public static bool REPORT_MULTIPLAYER_DETAILS = true; 	//multiplayer details

public static bool REPORT_MULTIPLAYER_ERRORS = true; 	//multiplayer connection_errors

public static bool REPORT_MULTIPLAYER_LEVELS = true; 	//multiplayer level_played_

public static bool REPORT_MULTIPLAYER_REGIONS = true; //multiplayer regions



//ADDED Extra

public static bool REPORT_BRAINCLOUD_NEXT_ATTEMPTS = true; 		//attempts in case BrainCloud has connectivity issues. 

public static bool REPORT_BRAINCLOUD_ERRORS = true; 				//errors related to brain cloud. 



//Nightmode and upgrade 

public static bool REPORT_UPGRADE_AND_NIGHTMODE = true; 				//When using upgrades and nightmode



//FirstOffer

public static bool REPORT_FIRST_OFFER = true; 				//Reporting for First offer!



//Resources

public static bool REPORT_RESOURCES_PARTIAL = true; 				//Reporting for resources gained / spend



//Gameplay

public static bool REPORT_RESOURCES_GAMEPLAY = true; 				//Resources gained or spend in gameplay


/************For YOU***************On or Off?******/
}
