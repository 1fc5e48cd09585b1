/*
 * Copies backend-tuned settings from stored preference keys into the game's static configuration
 * holders, its level list and its character list. Every read goes through one of
 * PrefsKeysBackend's typed getters, passing a string key and the target's current value, and the
 * result is written straight back to that target, so each setting is overwritten in place. Keys
 * combine a section prefix such as "ads_", "rater_" or "multiplayer_" with a setting name; levels
 * and characters instead use a prefix built from the level's type, number and part, or from the
 * character's number. The methods keep no state of their own and only change the holders they
 * write to, so callers decide when each section is refreshed and in what order.
 */
using System;

using UnityEngine;

using AssemblyCSharp;
/// <summary>
/// Every member is static, and none uses instance data or Unity callbacks, so callers invoke the
/// methods on the class itself rather than through an object in a scene.
/// </summary>
public class BraincloudPrefsManager : MonoBehaviour {

	/// <summary>
	/// Each key is "global_" followed by the ConfigData field name, for example
	/// "global_USE_CLOUD_LOGIN". Floats use getBackendKeyFloat and flags use getBackendKeyBool,
	/// matching the field types.
	/// </summary>
	public static void readGlobalSettingsFromPrefs() {
		// The field's current value goes in as the second argument, so the value compiled into
		// ConfigData is the default the lookup is given for this key.
		ConfigData.GEM_PROBABILITY_MULTIPLIER=PrefsKeysBackend.getBackendKeyFloat("global_GEM_PROBABILITY_MULTIPLIER",ConfigData.GEM_PROBABILITY_MULTIPLIER);
		ConfigData.GOLD_PROBABILITY_MULTIPLIER=PrefsKeysBackend.getBackendKeyFloat("global_GOLD_PROBABILITY_MULTIPLIER",ConfigData.GOLD_PROBABILITY_MULTIPLIER);

		ConfigData.MULTIPLAYER_ENABLED=PrefsKeysBackend.getBackendKeyBool("global_MULTIPLAYER_ENABLED",ConfigData.MULTIPLAYER_ENABLED);


		ConfigData.USE_CLOUD_LOGIN=PrefsKeysBackend.getBackendKeyBool("global_USE_CLOUD_LOGIN",ConfigData.USE_CLOUD_LOGIN);


		ConfigData.GLOBAL_POINTS_MULTIPLIER=PrefsKeysBackend.getBackendKeyFloat("global_GLOBAL_POINTS_MULTIPLIER",ConfigData.GLOBAL_POINTS_MULTIPLIER);
		
		ConfigData.LOCAL_NOTIFICATION_ENABLED=PrefsKeysBackend.getBackendKeyBool("global_LOCAL_NOTIFICATION_ENABLED",ConfigData.LOCAL_NOTIFICATION_ENABLED);


		ConfigData.SKIP_CUSTOMIZATION_FIRST_LAUNCH=PrefsKeysBackend.getBackendKeyBool("global_SKIP_CUSTOMIZATION_FIRST_LAUNCH",ConfigData.SKIP_CUSTOMIZATION_FIRST_LAUNCH);


	}


	/// <summary>
	/// Reads six ad thresholds for each platform: first, next and normal, once for interstitials
	/// and once for videos. Both the iOS and the Android sets are read whichever platform is
	/// running, each under its own "ads_" key.
	/// </summary>
	public static void readAdSettingsFromPrefs() {
		AdSettings.threshold_start_first_inter_IOS=PrefsKeysBackend.getBackendKeyFloat("ads_threshold_start_first_inter_IOS",AdSettings.threshold_start_first_inter_IOS);

		AdSettings.threshold_start_next_inter_IOS=PrefsKeysBackend.getBackendKeyFloat("ads_threshold_start_next_inter_IOS",AdSettings.threshold_start_next_inter_IOS);

		AdSettings.threshold_normal_inter_IOS=PrefsKeysBackend.getBackendKeyFloat("ads_threshold_normal_inter_IOS",AdSettings.threshold_normal_inter_IOS);

		AdSettings.threshold_start_first_video_IOS=PrefsKeysBackend.getBackendKeyFloat("ads_threshold_start_first_video_IOS",AdSettings.threshold_start_first_video_IOS);

		AdSettings.threshold_start_next_video_IOS=PrefsKeysBackend.getBackendKeyFloat("ads_threshold_start_next_video_IOS",AdSettings.threshold_start_next_video_IOS);

		AdSettings.threshold_normal_video_IOS=PrefsKeysBackend.getBackendKeyFloat("ads_threshold_normal_video_IOS",AdSettings.threshold_normal_video_IOS);


		AdSettings.threshold_start_first_inter_android=PrefsKeysBackend.getBackendKeyFloat("ads_threshold_start_first_inter_android",AdSettings.threshold_start_first_inter_android);

		AdSettings.threshold_start_next_inter_android=PrefsKeysBackend.getBackendKeyFloat("ads_threshold_start_next_inter_android",AdSettings.threshold_start_next_inter_android);

		AdSettings.threshold_normal_inter_android=PrefsKeysBackend.getBackendKeyFloat("ads_threshold_normal_inter_android",AdSettings.threshold_normal_inter_android);

		AdSettings.threshold_start_first_video_android=PrefsKeysBackend.getBackendKeyFloat("ads_threshold_start_first_video_android",AdSettings.threshold_start_first_video_android);

		AdSettings.threshold_start_next_video_android=PrefsKeysBackend.getBackendKeyFloat("ads_threshold_start_next_video_android",AdSettings.threshold_start_next_video_android);

		AdSettings.threshold_normal_video_android=PrefsKeysBackend.getBackendKeyFloat("ads_threshold_normal_video_android",AdSettings.threshold_normal_video_android);

		// This is the only flag in the ads section and is read with the bool getter.
		AdSettings.hard_admob_ads=PrefsKeysBackend.getBackendKeyBool("ads_hard_admob_ads",AdSettings.hard_admob_ads);

		// min_level_count is read with the int getter, while the thresholds and min_gameplay_time
		// are read as floats.
		AdSettings.min_level_count=PrefsKeysBackend.getBackendKeyInt("ads_min_level_count",AdSettings.min_level_count);


		AdSettings.min_gameplay_time=PrefsKeysBackend.getBackendKeyFloat("ads_min_gameplay_time",AdSettings.min_gameplay_time);



	}



	/// <summary>
	/// Each analytics toggle is a bool read under a key with the "ANALYTICS_" prefix. The reads are
	/// independent, so their order does not matter.
	/// </summary>
	public static void readAnalyticsSettingsFromPrefs() {
	AnalyticsSettings.REPORTING_ENABLED=PrefsKeysBackend.getBackendKeyBool("ANALYTICS_REPORTING_ENABLED",AnalyticsSettings.REPORTING_ENABLED);
		AnalyticsSettings.REPORT_BRAINCLOUD=PrefsKeysBackend.getBackendKeyBool("ANALYTICS_REPORT_BRAINCLOUD",AnalyticsSettings.REPORT_BRAINCLOUD);
		AnalyticsSettings.REPORT_STARS=PrefsKeysBackend.getBackendKeyBool("ANALYTICS_REPORT_STARS",AnalyticsSettings.REPORT_STARS);
		AnalyticsSettings.REPORT_SCENES=PrefsKeysBackend.getBackendKeyBool("ANALYTICS_REPORT_SCENES",AnalyticsSettings.REPORT_SCENES);
		AnalyticsSettings.REPORT_SOCIAL=PrefsKeysBackend.getBackendKeyBool("ANALYTICS_REPORT_SOCIAL",AnalyticsSettings.REPORT_SOCIAL);
		AnalyticsSettings.REPORT_GAMEFLOW=PrefsKeysBackend.getBackendKeyBool("ANALYTICS_REPORT_GAMEFLOW",AnalyticsSettings.REPORT_GAMEFLOW);
		AnalyticsSettings.REPORT_BUNDLE=PrefsKeysBackend.getBackendKeyBool("ANALYTICS_REPORT_BUNDLE",AnalyticsSettings.REPORT_BUNDLE);
		AnalyticsSettings.REPORT_SCORE=PrefsKeysBackend.getBackendKeyBool("ANALYTICS_REPORT_SCORE",AnalyticsSettings.REPORT_SCORE);
		AnalyticsSettings.REPORT_INAPPS=PrefsKeysBackend.getBackendKeyBool("ANALYTICS_REPORT_INAPPS",AnalyticsSettings.REPORT_INAPPS);
		AnalyticsSettings.REPORT_BUY=PrefsKeysBackend.getBackendKeyBool("ANALYTICS_REPORT_BUY",AnalyticsSettings.REPORT_BUY);
		AnalyticsSettings.REPORT_INTERACTIONS=PrefsKeysBackend.getBackendKeyBool("ANALYTICS_REPORT_INTERACTIONS",AnalyticsSettings.REPORT_INTERACTIONS);
		AnalyticsSettings.REPORT_ADS=PrefsKeysBackend.getBackendKeyBool("ANALYTICS_REPORT_ADS",AnalyticsSettings.REPORT_ADS);
		AnalyticsSettings.REPORT_TIME_MILESTONE=PrefsKeysBackend.getBackendKeyBool("ANALYTICS_REPORT_TIME_MILESTONE",AnalyticsSettings.REPORT_TIME_MILESTONE);
		AnalyticsSettings.REPORT_RATER=PrefsKeysBackend.getBackendKeyBool("ANALYTICS_REPORT_RATER",AnalyticsSettings.REPORT_RATER);
		AnalyticsSettings.REPORT_PHOTON=PrefsKeysBackend.getBackendKeyBool("ANALYTICS_REPORT_PHOTON",AnalyticsSettings.REPORT_PHOTON);
		AnalyticsSettings.REPORT_MULTIPLAYER=PrefsKeysBackend.getBackendKeyBool("ANALYTICS_REPORT_MULTIPLAYER",AnalyticsSettings.REPORT_MULTIPLAYER);
		AnalyticsSettings.REPORT_VERIFIED_INAPPS=PrefsKeysBackend.getBackendKeyBool("ANALYTICS_REPORT_VERIFIED_INAPPS",AnalyticsSettings.REPORT_VERIFIED_INAPPS);
		AnalyticsSettings.REPORT_MULTIPLAYER_REGIONS=PrefsKeysBackend.getBackendKeyBool("ANALYTICS_REPORT_MULTIPLAYER_REGIONS",AnalyticsSettings.REPORT_MULTIPLAYER_REGIONS);
		AnalyticsSettings.REPORT_MULTIPLAYER_DETAILS=PrefsKeysBackend.getBackendKeyBool("ANALYTICS_REPORT_MULTIPLAYER_DETAILS",AnalyticsSettings.REPORT_MULTIPLAYER_DETAILS);
		AnalyticsSettings.REPORT_MULTIPLAYER_LEVELS=PrefsKeysBackend.getBackendKeyBool("ANALYTICS_REPORT_MULTIPLAYER_LEVELS",AnalyticsSettings.REPORT_MULTIPLAYER_LEVELS);
		AnalyticsSettings.REPORT_MULTIPLAYER_ERRORS=PrefsKeysBackend.getBackendKeyBool("ANALYTICS_REPORT_MULTIPLAYER_ERROS",AnalyticsSettings.REPORT_MULTIPLAYER_ERRORS);
		AnalyticsSettings.REPORT_BRAINCLOUD_NEXT_ATTEMPTS=PrefsKeysBackend.getBackendKeyBool("ANALYTICS_REPORT_BRAINCLOUD_NEXT_ATTEMPTS",AnalyticsSettings.REPORT_BRAINCLOUD_NEXT_ATTEMPTS);
		AnalyticsSettings.REPORT_BRAINCLOUD_ERRORS=PrefsKeysBackend.getBackendKeyBool("ANALYTICS_REPORT_BRAINCLOUD_ERRORS",AnalyticsSettings.REPORT_BRAINCLOUD_ERRORS);
		AnalyticsSettings.REPORT_UPGRADE_AND_NIGHTMODE=PrefsKeysBackend.getBackendKeyBool("ANALYTICS_REPORT_UPGRADE_AND_NIGHTMODE",AnalyticsSettings.REPORT_UPGRADE_AND_NIGHTMODE);
		AnalyticsSettings.REPORT_FIRST_OFFER=PrefsKeysBackend.getBackendKeyBool("ANALYTICS_REPORT_FIRST_OFFER",AnalyticsSettings.REPORT_FIRST_OFFER);
		AnalyticsSettings.REPORT_ACHIEVEMENTS=PrefsKeysBackend.getBackendKeyBool("ANALYTICS_REPORT_ACHIEVEMENTS",AnalyticsSettings.REPORT_ACHIEVEMENTS);
		AnalyticsSettings.REPORT_RESOURCES_PARTIAL=PrefsKeysBackend.getBackendKeyBool("ANALYTICS_REPORT_RESOURCES_PARTIAL",AnalyticsSettings.REPORT_RESOURCES_PARTIAL);
		AnalyticsSettings.REPORT_RESOURCES_GAMEPLAY=PrefsKeysBackend.getBackendKeyBool("ANALYTICS_REPORT_RESOURCES_GAMEPLAY",AnalyticsSettings.REPORT_RESOURCES_GAMEPLAY);


	}

	/// <summary>
	/// Level-load, round and win counts, the ask limit and the star requirement are ints;
	/// recordRequired and showRaterInMenu are bools. First-time and next-time thresholds are stored
	/// under separate keys and read separately.
	/// </summary>
	public static void readRaterSettingsFromPrefs() {
		RaterController.requiredLevelLoadsFirstTime=PrefsKeysBackend.getBackendKeyInt("rater_requiredLevelLoadsFirstTime",RaterController.requiredLevelLoadsFirstTime);
		RaterController.requiredLevelLoadsNextTime=PrefsKeysBackend.getBackendKeyInt("rater_requiredLevelLoadsNextTime",RaterController.requiredLevelLoadsNextTime);
		RaterController.maxAskCount=PrefsKeysBackend.getBackendKeyInt("rater_maxAskCount",RaterController.maxAskCount);
		RaterController.recordRequired=PrefsKeysBackend.getBackendKeyBool("rater_recordRequired",RaterController.recordRequired);
		RaterController.starsRequired=PrefsKeysBackend.getBackendKeyInt("rater_starsRequired",RaterController.starsRequired);
		RaterController.showRaterInMenu=PrefsKeysBackend.getBackendKeyBool("rater_showRaterInMenu",RaterController.showRaterInMenu);
		RaterController.requiredMultiRoundsFirstTime=PrefsKeysBackend.getBackendKeyInt("rater_requiredMultiRoundsFirstTime",RaterController.requiredMultiRoundsFirstTime);
		RaterController.requiredMultiWinsFirstTime=PrefsKeysBackend.getBackendKeyInt("rater_requiredMultiWinsFirstTime",RaterController.requiredMultiWinsFirstTime);
		RaterController.requiredMultiRoundsNextTime=PrefsKeysBackend.getBackendKeyInt("rater_requiredMultiRoundsNextTime",RaterController.requiredMultiRoundsNextTime);
		RaterController.requiredMultiWinsNextTime=PrefsKeysBackend.getBackendKeyInt("rater_requiredMultiWinsNextTime",RaterController.requiredMultiWinsNextTime);
	}



	/// <summary>
	/// Writes into three holders: MultiplayerConfigData, MultiplayerGameRewards and
	/// MatchmakingConfigData. Keys use the "multiplayer_" prefix plus the field name with a
	/// lower-case first letter, so SendRate comes from "multiplayer_sendRate". A key must match the
	/// stored spelling exactly.
	/// </summary>
	public static void readMultiplayerSettingsFromPrefs () {

		MultiplayerConfigData.SendRate=PrefsKeysBackend.getBackendKeyInt("multiplayer_sendRate",MultiplayerConfigData.SendRate);
		// The update-forcing versions are read as a single string and stored unparsed.
		MultiplayerConfigData.versionsForceingUpdate=PrefsKeysBackend.getBackendKeyString("multiplayer_versionsForceingUpdate",MultiplayerConfigData.versionsForceingUpdate);
		MultiplayerConfigData.autokickForPing=PrefsKeysBackend.getBackendKeyBool("multiplayer_autokickForPing",MultiplayerConfigData.autokickForPing);
		MultiplayerConfigData.MinPingToKick=PrefsKeysBackend.getBackendKeyInt("multiplayer_minPingToKick",MultiplayerConfigData.MinPingToKick);
		MultiplayerConfigData.MinPingAvgFactor=PrefsKeysBackend.getBackendKeyFloat("multiplayer_minPingAvgFactor",MultiplayerConfigData.MinPingAvgFactor);
		MultiplayerConfigData.MinTimeToKick=PrefsKeysBackend.getBackendKeyFloat("multiplayer_minTimeToKick",MultiplayerConfigData.MinTimeToKick);



		//Rewards
		MultiplayerGameRewards.goldPerPlayer=PrefsKeysBackend.getBackendKeyInt("multiplayer_goldPerPlayer",MultiplayerGameRewards.goldPerPlayer);
		// goldPerGem and gemsProbability are floats, while goldPerPlayer and minPlayersForGems are
		// ints, so each key must be stored with the type its getter expects.
		MultiplayerGameRewards.goldPerGem=PrefsKeysBackend.getBackendKeyFloat("multiplayer_goldPerGem",MultiplayerGameRewards.goldPerGem);
		MultiplayerGameRewards.gemsProbability=PrefsKeysBackend.getBackendKeyFloat("multiplayer_gemsProbability",MultiplayerGameRewards.gemsProbability);
		MultiplayerGameRewards.minPlayersForGems=PrefsKeysBackend.getBackendKeyInt("multiplayer_minPlayersForGems",MultiplayerGameRewards.minPlayersForGems);


		//Matchmaking
		MatchmakingConfigData.tier1enabled = PrefsKeysBackend.getBackendKeyBool("multiplayer_tier1enabled",MatchmakingConfigData.tier1enabled);
		MatchmakingConfigData.tier3enabled = PrefsKeysBackend.getBackendKeyBool("multiplayer_tier3enabled",MatchmakingConfigData.tier3enabled);
		// Tier 1 has two bands, A and B, each capped by an int count of games won and a float
		// character power. Tier 3 has only a float minimum character power.
		MatchmakingConfigData.maxGamesWonTier1A = PrefsKeysBackend.getBackendKeyInt("multiplayer_maxGamesWonTier1A",MatchmakingConfigData.maxGamesWonTier1A);
		MatchmakingConfigData.maxCharacterPowerTier1A = PrefsKeysBackend.getBackendKeyFloat("multiplayer_maxCharacterPowerTier1A",MatchmakingConfigData.maxCharacterPowerTier1A);
		
		MatchmakingConfigData.maxGamesWonTier1B = PrefsKeysBackend.getBackendKeyInt("multiplayer_maxGamesWonTier1B",MatchmakingConfigData.maxGamesWonTier1B);
		MatchmakingConfigData.maxCharacterPowerTier1B= PrefsKeysBackend.getBackendKeyFloat("multiplayer_maxCharacterPowerTier1B",MatchmakingConfigData.maxCharacterPowerTier1B);

		
		MatchmakingConfigData.minCharacterPowerTier3 = PrefsKeysBackend.getBackendKeyFloat("multiplayer_minCharacterPowerTier3",MatchmakingConfigData.minCharacterPowerTier3);


		MultiplayerConfigData.privateGamesEnabled=PrefsKeysBackend.getBackendKeyBool("multiplayer_privateGamesEnabled",MultiplayerConfigData.privateGamesEnabled);

		MultiplayerConfigData.freePlayEnabled=PrefsKeysBackend.getBackendKeyBool("multiplayer_freePlayEnabled",MultiplayerConfigData.freePlayEnabled);

		MultiplayerConfigData.customGamesEnabled=PrefsKeysBackend.getBackendKeyBool("multiplayer_customGamesEnabled",MultiplayerConfigData.customGamesEnabled);



		MultiplayerConfigData.modifyRegions=PrefsKeysBackend.getBackendKeyBool("multiplayer_modifyRegions",MultiplayerConfigData.modifyRegions);
		// The region list is read as one string, with GetAvailableRegions() as its default, and
		// passed to SetAvailableRegions. The setter is called even when the value comes back
		// unchanged.
		NetworkRegionManager.SetAvailableRegions(PrefsKeysBackend.getBackendKeyString("multiplayer_regionFlag",NetworkRegionManager.GetAvailableRegions()));
		
		// This is the global flag. The per-region values of the same setting are read separately
		// by readRegionSettings.
		MultiplayerConfigData.CanConnectToLockedLevels=PrefsKeysBackend.getBackendKeyBool("multiplayer_canConnectToLockedLevels",MultiplayerConfigData.CanConnectToLockedLevels);
		

		// RoundTime and idleTimeToKick are floats, read in the same way as the other
		// MultiplayerConfigData values.
		MultiplayerConfigData.RoundTime=PrefsKeysBackend.getBackendKeyFloat("multiplayer_roundTime",MultiplayerConfigData.RoundTime);

		//Multiplayer idlekick
		MultiplayerConfigData.idleTimeToKick = PrefsKeysBackend.getBackendKeyFloat("multiplayer_idleTimeToKick",MultiplayerConfigData.idleTimeToKick);
	}

	/// <summary>
	/// Reads per-region overrides. Each key is the matching global key plus "_" plus the region, so
	/// region "eu" gives "multiplayer_tier1enabled_eu". The default comes from the per-region
	/// getter, and the result is passed to the per-region setter for that same region.
	/// </summary>
	public static void readRegionSettings(string region) {
		MultiplayerConfigData.SetCanConnectToLockedLevels(region,PrefsKeysBackend.getBackendKeyBool("multiplayer_canConnectToLockedLevels_"+region,MultiplayerConfigData.GetCanConnectToLockedLevels(region)));

		MatchmakingConfigData.SetTier1Enabled(region,PrefsKeysBackend.getBackendKeyBool("multiplayer_tier1enabled_"+region,MatchmakingConfigData.GetTier1Enabled(region)));

		MatchmakingConfigData.SetTier3Enabled(region,PrefsKeysBackend.getBackendKeyBool("multiplayer_tier3enabled_"+region,MatchmakingConfigData.GetTier3Enabled(region)));

	}


	/// <summary>
	/// The key prefix is built from the passed level. The writes, however, go to the entry that
	/// Levels.Instance.getLevelIndex finds in the shared level list.
	/// </summary>
	public static void readLevelDataFromPrefs (LevelParams level) {
		string prefix=getPrefsPrefixForLevel(level);
		int index=Levels.Instance.getLevelIndex(level);
		// A negative index means the level was not found, so the method returns before any key is
		// read and every level entry stays as it was.
		if (index<0 || index>Levels.Instance.levels.Count)
			return;
		
		// Each value is read and written through Levels.Instance.levels[index] rather than the
		// level argument. For a level whose type prints as "T", with number 3 and part 2, this key
		// is "T_3_2_pointMultiplier".
		Levels.Instance.levels[index].pointMultiplier=PrefsKeysBackend.getBackendKeyFloat(prefix+"pointMultiplier",Levels.Instance.levels[index].pointMultiplier);


		Levels.Instance.levels[index].pointsForOneGold=PrefsKeysBackend.getBackendKeyInt(prefix+"pointsForOneGold",Levels.Instance.levels[index].pointsForOneGold);



		// There are three star tiers for gems here, and below for points, each under its own key
		// and each read as an int.
		Levels.Instance.levels[index].gemsOneStar=PrefsKeysBackend.getBackendKeyInt(prefix+"gemsOneStar",Levels.Instance.levels[index].gemsOneStar);

		
		Levels.Instance.levels[index].gemsTwoStar=PrefsKeysBackend.getBackendKeyInt(prefix+"gemsTwoStar",Levels.Instance.levels[index].gemsTwoStar);

		
		Levels.Instance.levels[index].gemsThreeStar=PrefsKeysBackend.getBackendKeyInt(prefix+"gemsThreeStar",Levels.Instance.levels[index].gemsThreeStar);



		Levels.Instance.levels[index].pointsOneStar=PrefsKeysBackend.getBackendKeyInt(prefix+"pointsOneStar",Levels.Instance.levels[index].pointsOneStar);

		
		Levels.Instance.levels[index].pointsTwoStar=PrefsKeysBackend.getBackendKeyInt(prefix+"pointsTwoStar",Levels.Instance.levels[index].pointsTwoStar);

		
		Levels.Instance.levels[index].pointsThreeStar=PrefsKeysBackend.getBackendKeyInt(prefix+"pointsThreeStar",Levels.Instance.levels[index].pointsThreeStar);


		Levels.Instance.levels[index].gold=PrefsKeysBackend.getBackendKeyInt(prefix+"gold",Levels.Instance.levels[index].gold);

		
		Levels.Instance.levels[index].gems=PrefsKeysBackend.getBackendKeyInt(prefix+"gems",Levels.Instance.levels[index].gems);


		// displayName is read as a string, so the stored text replaces the name in the level list
		// as is.
		Levels.Instance.levels[index].displayName=PrefsKeysBackend.getBackendKeyString(prefix+"displayName",Levels.Instance.levels[index].displayName);


		
		// The nested multiplayerParams values use the same level prefix with no sub-prefix, for
		// example "T_3_2_availableInMultiplayer".
		Levels.Instance.levels[index].multiplayerParams.availableInMultiplayer=PrefsKeysBackend.getBackendKeyBool(prefix+"availableInMultiplayer",Levels.Instance.levels[index].multiplayerParams.availableInMultiplayer);


		// randomRoomProbability is read as a float, while the point and room-size values below are
		// ints.
		Levels.Instance.levels[index].multiplayerParams.randomRoomProbability=PrefsKeysBackend.getBackendKeyFloat(prefix+"randomRoomProbability",Levels.Instance.levels[index].multiplayerParams.randomRoomProbability);



		Levels.Instance.levels[index].multiplayerParams.pointRewardForHit=PrefsKeysBackend.getBackendKeyInt(prefix+"pointRewardForHit",Levels.Instance.levels[index].multiplayerParams.pointRewardForHit);

		
		Levels.Instance.levels[index].multiplayerParams.pointsRequiredToGetReward=PrefsKeysBackend.getBackendKeyInt(prefix+"pointsRequiredToGetReward",Levels.Instance.levels[index].multiplayerParams.pointsRequiredToGetReward);


		// The default is read from the maxRoomSize member, and the result is written through
		// MaxRoomSize. The key is "maxRoomSize" with a lower-case m.
		Levels.Instance.levels[index].multiplayerParams.MaxRoomSize=PrefsKeysBackend.getBackendKeyInt(prefix+"maxRoomSize",Levels.Instance.levels[index].multiplayerParams.maxRoomSize);



	}

	/// <summary>
	/// Builds the type, number and part, each followed by "_". Type "T", number 3 and part 2 give
	/// "T_3_2_". readLevelDataFromPrefs relies on this exact format, so any change here changes
	/// every level key it reads.
	/// </summary>
	public static string getPrefsPrefixForLevel(LevelParams level) {
		string prefix=level.type.ToString();
		prefix+="_";
		prefix+=level.number.ToString();
		prefix+="_";
		prefix+=level.partNumber.ToString();
		prefix+="_";
		return prefix;
		
	}

	/// <summary>
	/// index goes straight into MainCharacters.Instance.characters, so callers must pass a position
	/// that exists in that list.
	/// </summary>
	public static void readCharacterDataFromPrefs(int index) {
		CharacterData character=MainCharacters.Instance.characters[index];
		// Character keys are "character", prefsParams.number and "_", as BrainCloudStats caches
		// them, so character 2's gold key is "character2_gold".
		string prefix="character";
		prefix+=character.prefsParams.number.ToString();
		prefix+="_";
		
		// Gold, Gems and Mass are written through the capitalised members, while their defaults
		// come from the lower-case gold, gems and mass members.
		character.Gold=PrefsKeysBackend.getBackendKeyInt(prefix+"gold",character.gold);

		character.Gems=PrefsKeysBackend.getBackendKeyInt(prefix+"gems",character.gems);

		character.Mass=PrefsKeysBackend.getBackendKeyFloat(prefix+"mass",character.mass);

		// The movement stats are written to the underscore members (_RUN_SPEED and so on), with
		// defaults from the plain-named members. Their keys keep the upper-case names, for example
		// "character2_RUN_SPEED".
		character.stats._RUN_SPEED = PrefsKeysBackend.getBackendKeyFloat(prefix+"RUN_SPEED",character.stats.RUN_SPEED);
		
		character.stats._ACCELERATION = PrefsKeysBackend.getBackendKeyFloat(prefix+"ACCELERATION",character.stats.ACCELERATION);
		
		character.stats._JUMP_SPEED = PrefsKeysBackend.getBackendKeyFloat(prefix+"JUMP_SPEED",character.stats.JUMP_SPEED);
		
		character.stats._ROTATE_SPEED = PrefsKeysBackend.getBackendKeyFloat(prefix+"ROTATE_SPEED",character.stats.ROTATE_SPEED);
		
		// The attack values follow the same pattern: the capitalised members Range, Force,
		// AttackSphereRadius and PlayAttackSound are written, defaults come from the lower-case
		// members, and keys use lower-case names such as "character2_range".
		character.attackStats.Range = PrefsKeysBackend.getBackendKeyFloat(prefix+"range",character.attackStats.range);
		
		character.attackStats.Force = PrefsKeysBackend.getBackendKeyFloat(prefix+"force",character.attackStats.force);
		
		character.attackStats.AttackSphereRadius = PrefsKeysBackend.getBackendKeyFloat(prefix+"attackSphereRadius",character.attackStats.attackSphereRadius);
		
		character.attackStats.PlayAttackSound = PrefsKeysBackend.getBackendKeyBool(prefix+"playAttackSound",character.attackStats.playAttackSound);

		// Stores the edited character back in its list slot. If CharacterData is a struct, the
		// local variable is a copy, and without this line every change above would be lost.
		MainCharacters.Instance.characters[index]=character;

	}

	/// <summary>
	/// The count is taken once before the loop, and indices 0 to count-1 are refreshed in order. An
	/// empty list reads nothing.
	/// </summary>
	public static void readAllCharactersData() {
		int count=MainCharacters.Instance.characters.Count;
		for (int i=0;i<count;++i)
			readCharacterDataFromPrefs(i);
	}

	/// <summary>
	/// Everything in this section is handled by ABTestSettings.readActiveAbtestList; no keys are
	/// read here.
	/// </summary>
	public static void readABTestSettingsFromPrefs () {
		ABTestSettings.readActiveAbtestList();

	}
	/// <summary>
	/// Reads gems and gold for in-app packs 1 to 7. The keys have no section prefix and match the
	/// field names exactly, such as "InApp_3_Gold".
	/// </summary>
	public static void readInappValuesFromPrefs() {
		InAppValues.InApp_1_Gems=PrefsKeysBackend.getBackendKeyInt("InApp_1_Gems",InAppValues.InApp_1_Gems);
		InAppValues.InApp_1_Gold=PrefsKeysBackend.getBackendKeyInt("InApp_1_Gold",InAppValues.InApp_1_Gold);
		
		
		InAppValues.InApp_2_Gems=PrefsKeysBackend.getBackendKeyInt("InApp_2_Gems",InAppValues.InApp_2_Gems);
		InAppValues.InApp_2_Gold=PrefsKeysBackend.getBackendKeyInt("InApp_2_Gold",InAppValues.InApp_2_Gold);
		
		InAppValues.InApp_3_Gems=PrefsKeysBackend.getBackendKeyInt("InApp_3_Gems",InAppValues.InApp_3_Gems);
		InAppValues.InApp_3_Gold=PrefsKeysBackend.getBackendKeyInt("InApp_3_Gold",InAppValues.InApp_3_Gold);
		
		InAppValues.InApp_4_Gems=PrefsKeysBackend.getBackendKeyInt("InApp_4_Gems",InAppValues.InApp_4_Gems);
		InAppValues.InApp_4_Gold=PrefsKeysBackend.getBackendKeyInt("InApp_4_Gold",InAppValues.InApp_4_Gold);
		
		InAppValues.InApp_5_Gems=PrefsKeysBackend.getBackendKeyInt("InApp_5_Gems",InAppValues.InApp_5_Gems);
		InAppValues.InApp_5_Gold=PrefsKeysBackend.getBackendKeyInt("InApp_5_Gold",InAppValues.InApp_5_Gold);
		
		InAppValues.InApp_6_Gems=PrefsKeysBackend.getBackendKeyInt("InApp_6_Gems",InAppValues.InApp_6_Gems);
		InAppValues.InApp_6_Gold=PrefsKeysBackend.getBackendKeyInt("InApp_6_Gold",InAppValues.InApp_6_Gold);
		
		InAppValues.InApp_7_Gems=PrefsKeysBackend.getBackendKeyInt("InApp_7_Gems",InAppValues.InApp_7_Gems);
		InAppValues.InApp_7_Gold=PrefsKeysBackend.getBackendKeyInt("InApp_7_Gold",InAppValues.InApp_7_Gold);


	}

	/// <summary>
	/// Keys use the "INAPPVERIVICATION_" prefix as it stands. The timeouts and the retry limit are
	/// ints; the switches that choose how fraud, errors and timeouts are handled are bools.
	/// </summary>
	public static void readInappVerificationFromPrefs() {
		VerifiedPurchaseConfigData.IAP_VERIFICATION_ENABLED= PrefsKeysBackend.getBackendKeyBool("INAPPVERIVICATION_IAP_VERIFICATION_ENABLED",VerifiedPurchaseConfigData.IAP_VERIFICATION_ENABLED);

		VerifiedPurchaseConfigData.NO_RESPONSE_TIMEOUT= PrefsKeysBackend.getBackendKeyInt("INAPPVERIVICATION_NO_RESPONSE_TIMEOUT",VerifiedPurchaseConfigData.NO_RESPONSE_TIMEOUT);

		VerifiedPurchaseConfigData.FRAUD_ADD_RESOURCES= PrefsKeysBackend.getBackendKeyBool("INAPPVERIVICATION_FRAUD_ADD_RESOURCES",VerifiedPurchaseConfigData.FRAUD_ADD_RESOURCES);

		VerifiedPurchaseConfigData.FRAUD_MARK_AS_HACKER= PrefsKeysBackend.getBackendKeyBool("INAPPVERIVICATION_FRAUD_MARK_AS_HACKER",VerifiedPurchaseConfigData.FRAUD_MARK_AS_HACKER);

		VerifiedPurchaseConfigData.BC_ERROR_ADD_RESOURCES= PrefsKeysBackend.getBackendKeyBool("INAPPVERIVICATION_BC_ERROR_ADD_RESOURCES",VerifiedPurchaseConfigData.BC_ERROR_ADD_RESOURCES);

		VerifiedPurchaseConfigData.TREAT_ALL_UNKNOWN_ERRORS_AS_FRAUD= PrefsKeysBackend.getBackendKeyBool("INAPPVERIVICATION_TREAT_ALL_UNKNOWN_ERRORS_AS_FRAUD",VerifiedPurchaseConfigData.TREAT_ALL_UNKNOWN_ERRORS_AS_FRAUD);

		VerifiedPurchaseConfigData.TREAT_TIMEOUT_AS_FRAUD= PrefsKeysBackend.getBackendKeyBool("INAPPVERIVICATION_TREAT_TIMEOUT_AS_FRAUD",VerifiedPurchaseConfigData.TREAT_TIMEOUT_AS_FRAUD);

		VerifiedPurchaseConfigData.RETRY_AUTHENTICATE_TIMEOUT= PrefsKeysBackend.getBackendKeyInt("INAPPVERIVICATION_RETRY_AUTHENTICATE_TIMEOUT",VerifiedPurchaseConfigData.RETRY_AUTHENTICATE_TIMEOUT);

		VerifiedPurchaseConfigData.MAX_VERIFICATION_RETRY_ATTEMPTS= PrefsKeysBackend.getBackendKeyInt("INAPPVERIVICATION_MAX_VERIFICATION_RETRY_ATTEMPTS",VerifiedPurchaseConfigData.MAX_VERIFICATION_RETRY_ATTEMPTS);
	}

	/// <summary>
	/// Reads the special-offer settings into FirstInapBackendConfig and mirrors two of them into
	/// FirstInappOfferConfig. Every key starts with "FirstOffer_".
	/// </summary>
	public static void readFirstInapOfferSettingsFromPrefs () {

		FirstInapBackendConfig.showSpecialOffer = PrefsKeysBackend.getBackendKeyBool("FirstOffer_showSpecialOffer",FirstInapBackendConfig.showSpecialOffer);

		FirstInapBackendConfig.minTimePlayed = PrefsKeysBackend.getBackendKeyFloat("FirstOffer_minTimePlayed",FirstInapBackendConfig.minTimePlayed);
		
		FirstInapBackendConfig.excludedScenes = PrefsKeysBackend.getBackendKeyString("FirstOffer_excludedScenes",FirstInapBackendConfig.excludedScenes);

		// The copy has to come after the reads of minTimePlayed and excludedScenes above; moved
		// earlier, FirstInappOfferConfig would receive the values from before this refresh. Only
		// these two fields are mirrored.
		FirstInappOfferConfig.minTimePlayed = FirstInapBackendConfig.minTimePlayed;
		FirstInappOfferConfig.excludedScenes =FirstInapBackendConfig.excludedScenes;

		// Each offer value comes as a first and a next variant: texture name base, gems, gold,
		// whether to add an item, the item type and the item index. Both variants are always read.
		FirstInapBackendConfig.firstTextureNameBase=PrefsKeysBackend.getBackendKeyString("FirstOffer_firstTextureNameBase",FirstInapBackendConfig.firstTextureNameBase);

		FirstInapBackendConfig.nextTextureNameBase=PrefsKeysBackend.getBackendKeyString("FirstOffer_nextTextureNameBase",FirstInapBackendConfig.nextTextureNameBase);
		
		FirstInapBackendConfig.firstGems=PrefsKeysBackend.getBackendKeyInt("FirstOffer_firstGems",FirstInapBackendConfig.firstGems);

		FirstInapBackendConfig.nextGems=PrefsKeysBackend.getBackendKeyInt("FirstOffer_nextGems",FirstInapBackendConfig.nextGems);

		FirstInapBackendConfig.firstGold=PrefsKeysBackend.getBackendKeyInt("FirstOffer_firstGold",FirstInapBackendConfig.firstGold);

		FirstInapBackendConfig.nextGold=PrefsKeysBackend.getBackendKeyInt("FirstOffer_nextGold",FirstInapBackendConfig.nextGold);

		FirstInapBackendConfig.firstAddStuff=PrefsKeysBackend.getBackendKeyBool("FirstOffer_firstAddStuff",FirstInapBackendConfig.firstAddStuff);

		FirstInapBackendConfig.nextAddStuff=PrefsKeysBackend.getBackendKeyBool("FirstOffer_nextAddStuff",FirstInapBackendConfig.nextAddStuff);

		FirstInapBackendConfig.firstStuffType=PrefsKeysBackend.getBackendKeyString("FirstOffer_firstStuffType",FirstInapBackendConfig.firstStuffType);

		FirstInapBackendConfig.nextStuffType=PrefsKeysBackend.getBackendKeyString("FirstOffer_nextStuffType",FirstInapBackendConfig.nextStuffType);

		FirstInapBackendConfig.firstStuffIndex=PrefsKeysBackend.getBackendKeyInt("FirstOffer_firstStuffIndex",FirstInapBackendConfig.firstStuffIndex);

		FirstInapBackendConfig.nextStuffIndex=PrefsKeysBackend.getBackendKeyInt("FirstOffer_nextStuffIndex",FirstInapBackendConfig.nextStuffIndex);
	}








	/// <summary>
	/// The daily bonus keys have no section prefix and are the bare setting names, such as
	/// "GOLD_PER_DAY". The enabled switch is a bool; the three reward amounts are ints.
	/// </summary>
	public static void readDailyBonusSettingsFromPrefs () {
		DailyBonusConfig.DAILY_BONUS_ENABLED = PrefsKeysBackend.getBackendKeyBool("DAILY_BONUS_ENABLED",DailyBonusConfig.DAILY_BONUS_ENABLED);

		DailyBonusConfig.BASE_GEMS_REWARD = PrefsKeysBackend.getBackendKeyInt("BASE_GEMS_REWARD",DailyBonusConfig.BASE_GEMS_REWARD);

		DailyBonusConfig.BASE_GOLD_REWARD = PrefsKeysBackend.getBackendKeyInt("BASE_GOLD_REWARD",DailyBonusConfig.BASE_GOLD_REWARD);
		
		DailyBonusConfig.GOLD_PER_DAY =  PrefsKeysBackend.getBackendKeyInt("GOLD_PER_DAY",DailyBonusConfig.GOLD_PER_DAY);
	}

	
}
