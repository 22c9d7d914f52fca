/*
 * Holds compile-time string constants naming each achievement and the high-score leaderboard, so
 * callers refer to a field rather than repeating a literal. Because they are const, each value is
 * copied into the code that reads it when that code compiles, so a changed value takes effect only
 * once those callers are rebuilt. The class has no state and no methods, so it needs no setup and
 * any order of access works.
 */
using UnityEngine;

namespace striker
{
/// <summary>
/// Being static, the class cannot be instantiated; every member is a public const string whose
/// prefix, achievement_ or leaderboard_, tells its kind.
/// </summary>
public static class GPGSIds {
	public const string achievement_brick_wall = "YOUR_ACHIEVEMENT_ID_BRICK_WALL";
	public const string achievement_cant_touch_this = "YOUR_ACHIEVEMENT_ID_CANT_TOUCH_THIS";
	public const string achievement_hit_and_miss = "YOUR_ACHIEVEMENT_ID_HIT_AND_MISS";
	public const string achievement_goalie_magnet = "YOUR_ACHIEVEMENT_ID_GOALIE_MAGNET";
	public const string achievement_bragging_rights = "YOUR_ACHIEVEMENT_ID_BRAGGING_RIGHTS";
	public const string achievement_retake_king = "YOUR_ACHIEVEMENT_ID_RETAKE_KING";
	public const string achievement_assist = "YOUR_ACHIEVEMENT_ID_ASSIST";
	public const string achievement_goal_machine = "YOUR_ACHIEVEMENT_ID_GOAL_MACHINE";
	/// <summary>
	/// This is the only leaderboard entry; it sits among the achievements, and the order of the
	/// fields carries no meaning.
	/// </summary>
	public const string leaderboard_high_score = "YOUR_LEADERBOARD_ID_HIGH_SCORE";
	public const string achievement_consistency_is_key = "YOUR_ACHIEVEMENT_ID_CONSISTENCY_IS_KEY";
	public const string achievement_bend_it_like_becks = "YOUR_ACHIEVEMENT_ID_BEND_IT_LIKE_BECKS";
	public const string achievement_teamwork = "YOUR_ACHIEVEMENT_ID_TEAMWORK";
	public const string achievement_thank_you = "YOUR_ACHIEVEMENT_ID_THANK_YOU";
	public const string achievement_ive_started_so_ill_finish = "YOUR_ACHIEVEMENT_ID_IVE_STARTED_SO_ILL_FINISH";
	public const string achievement_sore_face = "YOUR_ACHIEVEMENT_ID_SORE_FACE";
	public const string achievement_the_collector = "YOUR_ACHIEVEMENT_ID_THE_COLLECTOR";
	public const string achievement_butter_fingers = "YOUR_ACHIEVEMENT_ID_BUTTER_FINGERS";
	public const string achievement_platinum_medalist = "YOUR_ACHIEVEMENT_ID_PLATINUM_MEDALIST";
	public const string achievement_silver_medalist = "YOUR_ACHIEVEMENT_ID_SILVER_MEDALIST";
	public const string achievement_dedicated_striker = "YOUR_ACHIEVEMENT_ID_DEDICATED_STRIKER";
	public const string achievement_in_off_the_woodwork = "YOUR_ACHIEVEMENT_ID_IN_OFF_THE_WOODWORK";
	public const string achievement_gold_medalist = "YOUR_ACHIEVEMENT_ID_GOLD_MEDALIST";
	public const string achievement_lightning_strike = "YOUR_ACHIEVEMENT_ID_LIGHTNING_STRIKE";
	public const string achievement_bronze_medalist = "YOUR_ACHIEVEMENT_ID_BRONZE_MEDALIST";
	public const string achievement_pinball_wizard = "YOUR_ACHIEVEMENT_ID_PINBALL_WIZARD";
}
}
