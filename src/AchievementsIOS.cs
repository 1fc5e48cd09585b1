/*
 * Holds the string identifiers of the game's achievements as public static fields, grouped by
 * theme: one-off actions, star results, outfit sets, tiered totals, night mode and multiplayer
 * results. Because the fields are mutable static strings rather than const, any code can reassign
 * them at runtime. For the same reason they are not compile-time constants, so they cannot appear
 * in switch case labels or attribute arguments.
 */
using UnityEngine;

public class AchievementsIOS {
	public static string ID_PLAY_THE_GAME = "dog_play_the_game";
	public static string ID_EAT_THE_MEAL = "dog_eat_the_meal";
	public static string ID_RIDE_THE_VACUUM_CLEANER = "dog_ride_vacuum_cleaner";
	public static string ID_OPEN_THE_FRIDGE = "dog_open_the_fridge";
	public static string ID_START_THE_LAWNMOWER = "dog_start_the_lawmower";
	public static string ID_DESTROY_THE_WATER_TOWER = "dog_destroy_water_tower";
	public static string ID_STOP_THE_GIG = "dog_stop_the_gig";
	public static string ID_PYROMANIAC = "dog_pyromaniac";
	public static string ID_SHEPHERDS_DOG = "dog_shepherds_dog";
	/// <summary>
	/// The two star IDs are separate achievements with separate strings, so each one has to be
	/// reported under its own identifier.
	/// </summary>
	public static string ID_ONE_STAR_ANY_LEVEL = "dog_1_star_any_level";
	public static string ID_ONE_STAR_EACH_LEVEL = "dog_1_star_each_level";
	public static string ID_SWAG = "dog_swag";
	public static string ID_PUNK = "dog_punk";
	public static string ID_PIRATE = "dog_pirate";
	/// <summary>
	/// Each tiered series shares one stem and differs only in its numeric suffix. Play time has
	/// four tiers and the other series have three. This class holds only the strings and none of
	/// the thresholds behind the tiers.
	/// </summary>
	public static string ID_TOTAL_POINTS_1 = "dog_total_points_1";
	public static string ID_TOTAL_POINTS_2 = "dog_total_points_2";
	public static string ID_TOTAL_POINTS_3 = "dog_total_points_3";
	public static string ID_3_STARS_1 = "dog_3_stars_1";
	public static string ID_3_STARS_2 = "dog_3_stars_2";
	public static string ID_3_STARS_3 = "dog_3_stars_3";
	public static string ID_PLAY_TIME_1 = "dog_play_time_1";
	public static string ID_PLAY_TIME_2 = "dog_play_time_2";
	public static string ID_PLAY_TIME_3 = "dog_play_time_3";
	public static string ID_PLAY_TIME_4 = "dog_play_time_4";
	public static string ID_GOLD_1 = "dog_collect_gold_1";
	public static string ID_GOLD_2 = "dog_collect_gold_2";
	public static string ID_GOLD_3 = "dog_collect_gold_3";
	public static string ID_DOGS_OWNED_1 = "dog_own_dogs_1";
	public static string ID_DOGS_OWNED_2 = "dog_own_dogs_2";
	public static string ID_DOGS_OWNED_3 = "dog_own_dogs_3";
	/// <summary>
	/// These cover night mode: playing it, and a one-star result that the name ties to the shop
	/// level at night.
	/// </summary>
	public static string ID_PLAY_NIGHT_MODE = "dog_play_night_mode";
	public static string ID_ONE_STAR_SHOP_NIGHT = "dog_one_star_shop_night";
	/// <summary>
	/// The multiplayer IDs cover a general round win, round wins per character, two streak tiers,
	/// three tiers each for games played and games won, and a win on every map.
	/// </summary>
	public static string ID_WIN_MULTIPLAYER_ROUND = "dog_win_multiplayer_round";
	public static string ID_WIN_MULTIPLAYER_ROUND_COLLIE = "dog_win_multiplayer_round_collie";
	public static string ID_WIN_MULTIPLAYER_ROUND_BULLDOG = "dog_win_multiplayer_round_bulldog";
	public static string ID_WIN_MULTIPLAYER_ROUND_WOLF = "dog_win_multiplayer_round_wolf";
	public static string ID_MULTIPLAYER_WINS_ROW_1 = "dog_multiplayer_wins_in_a_row_1";
	public static string ID_MULTIPLAYER_WINS_ROW_2 = "dog_multiplayer_wins_in_a_row_2";
	public static string ID_MULTIPLAYER_GAMES_PLAYED_1 = "dog_play_multiplayer_games_1";
	public static string ID_MULTIPLAYER_GAMES_PLAYED_2 = "dog_play_multiplayer_games_2";
	public static string ID_MULTIPLAYER_GAMES_PLAYED_3 = "dog_play_multiplayer_games_3";
	public static string ID_MULTIPLAYER_WINS_1 = "dog_win_multiplayer_games_1";
	public static string ID_MULTIPLAYER_WINS_2 = "dog_win_multiplayer_games_2";
	public static string ID_MULTIPLAYER_WINS_3 = "dog_win_multiplayer_games_3";
	public static string ID_MULTIPLAYER_WIN_EACH_MAP = "dog_multiplayer_win_each_map";
}
