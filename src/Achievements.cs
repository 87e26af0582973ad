/// <summary>
/// Names the achievements that IRanking.AchievementUnlock takes. The members are numbered from 0 in
/// declaration order, so adding or reordering one changes the integer value of every member after
/// it.
/// </summary>
public enum Achievements
{
	achievement_cubus_master,
	achievement_desertum_master,
	achievement_sphaera_master,

	achievement_1k_racer,
	achievement_2k_racer,
	achievement_4k_racer,
	achievement_10k_racer,
	achievement_20k_racer,

	achievement_long_distance_racer_1,
	achievement_long_distance_racer_2,
	achievement_long_distance_racer_3,
	achievement_long_distance_racer_4,
	achievement_long_distance_racer_5,

	achievement_upgrade_frenzy,
	achievement_booster_frenzy,

	achievement_empty_tank,

	achievement_coins_collector_1,
	achievement_coins_collector_2,
	achievement_coins_collector_3,
	achievement_coins_collector_4,

	achievement_rich_man_1,
	achievement_rich_man_2,
	achievement_rich_man_3,
	achievement_rich_man_4,
	achievement_rich_man_5
}
