using UnityEngine;
using System.Collections.Generic;
using striker;

/**
 * Reports achievement progress to the platform's game service through
 * Unity's Social API, under the achievement ids in GPGSIds.
 */
public static class GameCenterManager {
	/** Achievement names used by the scripts, mapped to their ids */
	private static Dictionary<string, string> achievementIds = new Dictionary<string, string> {
		{ "Bragging Rights", GPGSIds.achievement_bragging_rights },
		{ "Thank You!", GPGSIds.achievement_thank_you },
		{ "Can't Touch This", GPGSIds.achievement_cant_touch_this },
		{ "Consistency is Key", GPGSIds.achievement_consistency_is_key },
		{ "Dedicated Striker", GPGSIds.achievement_dedicated_striker },
		{ "Platinum Medalist", GPGSIds.achievement_platinum_medalist },
		{ "Gold Medalist", GPGSIds.achievement_gold_medalist },
		{ "Silver Medalist", GPGSIds.achievement_silver_medalist },
		{ "Bronze Medalist", GPGSIds.achievement_bronze_medalist },
		{ "The Collector", GPGSIds.achievement_the_collector },
		{ "Retake King", GPGSIds.achievement_retake_king },
		{ "Goalie Magnet", GPGSIds.achievement_goalie_magnet },
		{ "Goal Machine", GPGSIds.achievement_goal_machine },
		{ "I've Started So I'll Finish", GPGSIds.achievement_ive_started_so_ill_finish },
		{ "Lightning Strike", GPGSIds.achievement_lightning_strike },
		{ "Butter Fingers", GPGSIds.achievement_butter_fingers },
		{ "Teamwork", GPGSIds.achievement_teamwork },
		{ "Assist", GPGSIds.achievement_assist }
	};

	/** Reports progress (0 to 100) towards the achievement called name */
	public static void updateAchievement(string name, double progress) {
		Social.ReportProgress(achievementIds[name], progress, delegate (bool success) {
		});
	}
}
