/// <summary>
/// Achievement ids of the game services, one constant per achievement SocialManager reports.
/// </summary>
public static class GPGSIds
{
	/// <summary>
	/// Each value repeats its constant's name exactly, so the id sent for an achievement is the
	/// identifier text itself; renaming a constant alone leaves the reported id unchanged, while
	/// editing the string changes which achievement is reported.
	/// </summary>
	public const string achievement_mr_novice = "achievement_mr_novice";
	public const string achievement_mr_amateur = "achievement_mr_amateur";
	public const string achievement_mr_expert = "achievement_mr_expert";
	public const string achievement_mr_master = "achievement_mr_master";
	public const string achievement_mr_grandmaster = "achievement_mr_grandmaster";
	/// <summary>
	/// These are const fields, so their strings are copied into every caller at compile time; a
	/// changed value reaches a caller only when that caller is rebuilt.
	/// </summary>
	public const string achievement_mr_money = "achievement_mr_money";
	public const string achievement_mr_nice_guy = "achievement_mr_nice_guy";
	public const string achievement_mr_hunter = "achievement_mr_hunter";
	public const string achievement_mr_destroyer = "achievement_mr_destroyer";
	public const string achievement_mr_shiva = "achievement_mr_shiva";
	/// <summary>
	/// The six ids that follow differ only by their trailing digit, and nothing in this class maps
	/// a number to them, so a caller picking one by number has to make that mapping itself.
	/// </summary>
	public const string achievement_mr_beat_s1 = "achievement_mr_beat_s1";
	public const string achievement_mr_beat_s2 = "achievement_mr_beat_s2";
	public const string achievement_mr_beat_s3 = "achievement_mr_beat_s3";
	public const string achievement_mr_beat_s4 = "achievement_mr_beat_s4";
	public const string achievement_mr_beat_s5 = "achievement_mr_beat_s5";
	public const string achievement_mr_beat_s6 = "achievement_mr_beat_s6";
	public const string achievement_mr_comp_all_seasons = "achievement_mr_comp_all_seasons";
	/// <summary>
	/// From here on the ids carry counts in their names; those numbers exist only inside the
	/// strings, and this class holds no number that a caller could compare against.
	/// </summary>
	public const string achievement_mr_buy_a_new_car = "achievement_mr_buy_a_new_car";
	public const string achievement_mr_have_5_cars = "achievement_mr_have_5_cars";
	public const string achievement_mr_have_10_cars = "achievement_mr_have_10_cars";
	public const string achievement_mr_have_15_cars = "achievement_mr_have_15_cars";
	public const string achievement_mr_have_all_cars = "achievement_mr_have_all_cars";
	public const string achievement_mr_own_all_e_cars = "achievement_mr_own_all_e_cars";
	public const string achievement_mr_own_all_d_cars = "achievement_mr_own_all_d_cars";
	public const string achievement_mr_own_all_c_cars = "achievement_mr_own_all_c_cars";
	public const string achievement_mr_own_all_b_cars = "achievement_mr_own_all_b_cars";
	public const string achievement_mr_own_all_a_cars = "achievement_mr_own_all_a_cars";
	public const string achievement_mr_fully_up_1 = "achievement_mr_fully_up_1";
	public const string achievement_mr_fully_up_5 = "achievement_mr_fully_up_5";
	public const string achievement_mr_fully_up_10 = "achievement_mr_fully_up_10";
	public const string achievement_mr_fully_up_15 = "achievement_mr_fully_up_15";
	public const string achievement_mr_fully_up_all = "achievement_mr_fully_up_all";
	/// <summary>
	/// These four are plain strings like the rest; adding an achievement means adding a constant
	/// here whose value is that achievement's id.
	/// </summary>
	public const string achievement_mr_ram_50 = "achievement_mr_ram_50";
	public const string achievement_mr_ram_100 = "achievement_mr_ram_100";
	public const string achievement_mr_ram_500 = "achievement_mr_ram_500";
	public const string achievement_mr_ram_1000 = "achievement_mr_ram_1000";
}
