/*
 * Holds the string IDs of Play Games leaderboards and achievements under readable names. There are
 * 60 leaderboards and 27 achievements. The leaderboards cover five worlds (desert, scifi,
 * tropical, explosion_world and candyland), and each world has races 1 to 10 plus an endless time
 * board and an endless score board. A double underscore separates the world from the board in each
 * name. Declarations follow no order, so look entries up by name, not by position.
 */
using GooglePlayGames;

/// <summary>
/// The class is static, so it cannot be instantiated. Each member is a const, which the compiler
/// copies into every caller, so a changed ID takes effect only in code rebuilt against the new
/// value.
/// </summary>
public static class GPGSIds
{
    /// <summary>
    /// Desert entries are scattered: races 1 to 10 and the endless score board appear further down,
    /// not next to this endless time board.
    /// </summary>
    public const string leaderboard_desert__endless_time = "YOUR_LEADERBOARD_DESERT__ENDLESS_TIME_ID";
    /// <summary>
    /// Scifi race 3 comes first; races 1, 2 and 4 to 9 sit together further down, with race 10
    /// later still.
    /// </summary>
    public const string leaderboard_scifi__race_3 = "YOUR_LEADERBOARD_SCIFI__RACE_3_ID";
    /// <summary>
    /// Achievement and leaderboard constants are interleaved; only the name prefix marks which kind
    /// each one is.
    /// </summary>
    public const string achievement_slick_shooter = "YOUR_ACHIEVEMENT_SLICK_SHOOTER_ID";
    public const string achievement_wheeler_dealer = "YOUR_ACHIEVEMENT_WHEELER_DEALER_ID";
    public const string achievement_nice_ride = "YOUR_ACHIEVEMENT_NICE_RIDE_ID";
    public const string achievement_road_wrath = "YOUR_ACHIEVEMENT_ROAD_WRATH_ID";
    public const string achievement_science_fact = "YOUR_ACHIEVEMENT_SCIENCE_FACT_ID";
    /// <summary>
    /// Tropical races 1 to 6 run together here; races 7 to 10 and both endless boards are declared
    /// later.
    /// </summary>
    public const string leaderboard_tropical__race_1 = "YOUR_LEADERBOARD_TROPICAL__RACE_1_ID";
    public const string leaderboard_tropical__race_2 = "YOUR_LEADERBOARD_TROPICAL__RACE_2_ID";
    public const string leaderboard_tropical__race_3 = "YOUR_LEADERBOARD_TROPICAL__RACE_3_ID";
    public const string leaderboard_tropical__race_4 = "YOUR_LEADERBOARD_TROPICAL__RACE_4_ID";
    public const string leaderboard_tropical__race_5 = "YOUR_LEADERBOARD_TROPICAL__RACE_5_ID";
    public const string leaderboard_tropical__race_6 = "YOUR_LEADERBOARD_TROPICAL__RACE_6_ID";
    /// <summary>
    /// Desert race 10 appears before race 1; the other desert race numbers are spread through the
    /// rest of the list.
    /// </summary>
    public const string leaderboard_desert__race_10 = "YOUR_LEADERBOARD_DESERT__RACE_10_ID";
    public const string leaderboard_tropical__race_8 = "YOUR_LEADERBOARD_TROPICAL__RACE_8_ID";
    public const string leaderboard_tropical__race_9 = "YOUR_LEADERBOARD_TROPICAL__RACE_9_ID";
    public const string leaderboard_desert__race_1 = "YOUR_LEADERBOARD_DESERT__RACE_1_ID";
    public const string achievement_the_drifter = "YOUR_ACHIEVEMENT_THE_DRIFTER_ID";
    public const string achievement_endless_fun = "YOUR_ACHIEVEMENT_ENDLESS_FUN_ID";
    public const string leaderboard_desert__race_4 = "YOUR_LEADERBOARD_DESERT__RACE_4_ID";
    public const string leaderboard_desert__race_5 = "YOUR_LEADERBOARD_DESERT__RACE_5_ID";
    public const string leaderboard_desert__race_7 = "YOUR_LEADERBOARD_DESERT__RACE_7_ID";
    public const string leaderboard_desert__race_8 = "YOUR_LEADERBOARD_DESERT__RACE_8_ID";
    public const string leaderboard_desert__race_9 = "YOUR_LEADERBOARD_DESERT__RACE_9_ID";
    public const string achievement_mad_maxd = "YOUR_ACHIEVEMENT_MAD_MAXD_ID";
    /// <summary>
    /// Explosion world races 4 and 5 lead, race 10 follows, then races 1 to 3, then races 6 to 9.
    /// </summary>
    public const string leaderboard_explosion_world__race_4 = "YOUR_LEADERBOARD_EXPLOSION_WORLD__RACE_4_ID";
    public const string leaderboard_explosion_world__race_5 = "YOUR_LEADERBOARD_EXPLOSION_WORLD__RACE_5_ID";
    public const string leaderboard_tropical__race_10 = "YOUR_LEADERBOARD_TROPICAL__RACE_10_ID";
    public const string achievement_you_got_boost_power = "YOUR_ACHIEVEMENT_YOU_GOT_BOOST_POWER_ID";
    public const string achievement_pacifist = "YOUR_ACHIEVEMENT_PACIFIST_ID";
    /// <summary>
    /// Candyland's first entry is race 10; its other races and both endless boards come later.
    /// </summary>
    public const string leaderboard_candyland__race_10 = "YOUR_LEADERBOARD_CANDYLAND__RACE_10_ID";
    public const string achievement_minimum_maximiser = "YOUR_ACHIEVEMENT_MINIMUM_MAXIMISER_ID";
    /// <summary>
    /// This is separate from achievement_road_rage near the end of the list; each constant carries
    /// its own ID.
    /// </summary>
    public const string achievement_road_rage_ii = "YOUR_ACHIEVEMENT_ROAD_RAGE_II_ID";
    public const string achievement_crosseyed = "YOUR_ACHIEVEMENT_CROSSEYED_ID";
    public const string leaderboard_explosion_world__race_10 = "YOUR_LEADERBOARD_EXPLOSION_WORLD__RACE_10_ID";
    public const string achievement_i_love_gold = "YOUR_ACHIEVEMENT_I_LOVE_GOLD_ID";
    public const string achievement_warmonger = "YOUR_ACHIEVEMENT_WARMONGER_ID";
    public const string achievement_explosive = "YOUR_ACHIEVEMENT_EXPLOSIVE_ID";
    public const string achievement_speed_demon = "YOUR_ACHIEVEMENT_SPEED_DEMON_ID";
    /// <summary>
    /// Each world has both an endless_time and an endless_score board, so passing one where the
    /// other is meant targets a different leaderboard.
    /// </summary>
    public const string leaderboard_desert__endless_score = "YOUR_LEADERBOARD_DESERT__ENDLESS_SCORE_ID";
    public const string leaderboard_tropical__race_7 = "YOUR_LEADERBOARD_TROPICAL__RACE_7_ID";
    public const string leaderboard_scifi__endless_time = "YOUR_LEADERBOARD_SCIFI__ENDLESS_TIME_ID";
    public const string leaderboard_explosion_world__endless_score = "YOUR_LEADERBOARD_EXPLOSION_WORLD__ENDLESS_SCORE_ID";
    public const string leaderboard_tropical__endless_score = "YOUR_LEADERBOARD_TROPICAL__ENDLESS_SCORE_ID";
    public const string leaderboard_explosion_world__race_1 = "YOUR_LEADERBOARD_EXPLOSION_WORLD__RACE_1_ID";
    public const string leaderboard_explosion_world__race_2 = "YOUR_LEADERBOARD_EXPLOSION_WORLD__RACE_2_ID";
    public const string leaderboard_explosion_world__race_3 = "YOUR_LEADERBOARD_EXPLOSION_WORLD__RACE_3_ID";
    public const string leaderboard_tropical__endless_time = "YOUR_LEADERBOARD_TROPICAL__ENDLESS_TIME_ID";
    public const string leaderboard_candyland__endless_time = "YOUR_LEADERBOARD_CANDYLAND__ENDLESS_TIME_ID";
    public const string leaderboard_explosion_world__race_6 = "YOUR_LEADERBOARD_EXPLOSION_WORLD__RACE_6_ID";
    public const string leaderboard_explosion_world__race_7 = "YOUR_LEADERBOARD_EXPLOSION_WORLD__RACE_7_ID";
    public const string leaderboard_explosion_world__race_8 = "YOUR_LEADERBOARD_EXPLOSION_WORLD__RACE_8_ID";
    public const string leaderboard_explosion_world__race_9 = "YOUR_LEADERBOARD_EXPLOSION_WORLD__RACE_9_ID";
    public const string achievement_master_racer = "YOUR_ACHIEVEMENT_MASTER_RACER_ID";
    public const string leaderboard_desert__race_2 = "YOUR_LEADERBOARD_DESERT__RACE_2_ID";
    public const string leaderboard_scifi__race_1 = "YOUR_LEADERBOARD_SCIFI__RACE_1_ID";
    public const string leaderboard_scifi__race_2 = "YOUR_LEADERBOARD_SCIFI__RACE_2_ID";
    public const string leaderboard_candyland__race_3 = "YOUR_LEADERBOARD_CANDYLAND__RACE_3_ID";
    public const string leaderboard_scifi__race_4 = "YOUR_LEADERBOARD_SCIFI__RACE_4_ID";
    public const string leaderboard_scifi__race_5 = "YOUR_LEADERBOARD_SCIFI__RACE_5_ID";
    public const string leaderboard_scifi__race_6 = "YOUR_LEADERBOARD_SCIFI__RACE_6_ID";
    public const string leaderboard_scifi__race_7 = "YOUR_LEADERBOARD_SCIFI__RACE_7_ID";
    public const string leaderboard_scifi__race_8 = "YOUR_LEADERBOARD_SCIFI__RACE_8_ID";
    public const string leaderboard_scifi__race_9 = "YOUR_LEADERBOARD_SCIFI__RACE_9_ID";
    public const string leaderboard_desert__race_3 = "YOUR_LEADERBOARD_DESERT__RACE_3_ID";
    public const string leaderboard_candyland__race_1 = "YOUR_LEADERBOARD_CANDYLAND__RACE_1_ID";
    public const string leaderboard_candyland__race_2 = "YOUR_LEADERBOARD_CANDYLAND__RACE_2_ID";
    public const string leaderboard_desert__race_6 = "YOUR_LEADERBOARD_DESERT__RACE_6_ID";
    public const string leaderboard_candyland__race_4 = "YOUR_LEADERBOARD_CANDYLAND__RACE_4_ID";
    public const string leaderboard_candyland__race_5 = "YOUR_LEADERBOARD_CANDYLAND__RACE_5_ID";
    public const string leaderboard_candyland__race_6 = "YOUR_LEADERBOARD_CANDYLAND__RACE_6_ID";
    public const string leaderboard_candyland__race_7 = "YOUR_LEADERBOARD_CANDYLAND__RACE_7_ID";
    public const string leaderboard_candyland__race_8 = "YOUR_LEADERBOARD_CANDYLAND__RACE_8_ID";
    public const string leaderboard_candyland__race_9 = "YOUR_LEADERBOARD_CANDYLAND__RACE_9_ID";
    /// <summary>
    /// This is distinct from achievement_the_drifter above; the two names look alike but hold
    /// separate IDs.
    /// </summary>
    public const string achievement_we_could_be_drifted = "YOUR_ACHIEVEMENT_WE_COULD_BE_DRIFTED_ID";
    public const string leaderboard_scifi__race_10 = "YOUR_LEADERBOARD_SCIFI__RACE_10_ID";
    public const string achievement_completionist = "YOUR_ACHIEVEMENT_COMPLETIONIST_ID";
    public const string achievement_the_obliterator = "YOUR_ACHIEVEMENT_THE_OBLITERATOR_ID";
    /// <summary>
    /// This is the scifi endless score board; its endless time board is declared earlier, next to
    /// the tropical and explosion world endless boards.
    /// </summary>
    public const string leaderboard_scifi__endless_score = "YOUR_LEADERBOARD_SCIFI__ENDLESS_SCORE_ID";
    public const string achievement_blind_as_a_bat = "YOUR_ACHIEVEMENT_BLIND_AS_A_BAT_ID";
    public const string achievement_chocoholic = "YOUR_ACHIEVEMENT_CHOCOHOLIC_ID";
    public const string achievement_maximum_carer = "YOUR_ACHIEVEMENT_MAXIMUM_CARER_ID";
    public const string achievement_beach_babe = "YOUR_ACHIEVEMENT_BEACH_BABE_ID";
    /// <summary>
    /// This is not achievement_road_rage_ii, which is declared earlier with its own ID.
    /// </summary>
    public const string achievement_road_rage = "YOUR_ACHIEVEMENT_ROAD_RAGE_ID";
    public const string achievement_tutorial_master = "YOUR_ACHIEVEMENT_TUTORIAL_MASTER_ID";
    public const string leaderboard_candyland__endless_score = "YOUR_LEADERBOARD_CANDYLAND__ENDLESS_SCORE_ID";
    /// <summary>
    /// This completes the explosion world set; with it, every world has races 1 to 10 and both
    /// endless boards.
    /// </summary>
    public const string leaderboard_explosion_world__endless_time = "YOUR_LEADERBOARD_EXPLOSION_WORLD__ENDLESS_TIME_ID";
}
