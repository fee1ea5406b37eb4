using UnityEngine;

//OLD STATIC CLASS!
// Maps achievement and leaderboard IDs to game-specific codes.
// IDs are available from http://play.google.com/apps/publish
public static class GPGSIds {

    // Leaderboards
    public const string leaderboard_rally = "LEADERBOARD_RALLY_ID";     // GPG Leaderboard: Rally Mode
    public const string leaderboard_asphalt = "LEADERBOARD_ASPHALT_ID";  // GPG Leaderboard: Asphalt Mode
    public const string leaderboard_offroad = "LEADERBOARD_OFFROAD_ID";  // GPG Leaderboard: Offroad Mode
	
	public const string leaderboard_drift = ""; // Eger bize gerekirse acilacak leaderboardlar**
	public const string leaderboard_overtake = ""; // Eger bize gerekirse acilacak leaderboardlar**

    public static System.Collections.Generic.Dictionary<string, string>
        modeLeaderboards = new System.Collections.Generic.Dictionary<string, string>() {
        {"Rally", leaderboard_rally },
        {"Asphalt", leaderboard_asphalt },
        {"Offroad", leaderboard_offroad }
    };

    // Achievements
    public const string achievement_first_cup = "ACHIEVEMENT_FIRST_CUP_ID";        // GPG Achievement: "First Cup"
    public const string achievement_cup_lover = "ACHIEVEMENT_CUP_LOVER_ID";        // GPG Achievement: "Cup Lover"
    public const string achievement_road_warrior = "ACHIEVEMENT_ROAD_WARRIOR_ID";     // GPG Achievement: "Road Warrior"
	public const string achievement_drift_master = "ACHIEVEMENT_DRIFT_MASTER_ID";     // GPG Achievement: "Drift Master"
    public const string achievement_punctual = "ACHIEVEMENT_PUNCTUAL_ID";         // GPG Achievement: "Punctual"
    public const string achievement_tortoise = "ACHIEVEMENT_TORTOISE_ID";    	  // GPG Achievement: "Tortoise"
    public const string achievement_drunk = "ACHIEVEMENT_DRUNK_ID";            // GPG Achievement: "Drunk"
	public const string achievement_endless_circulation = "ACHIEVEMENT_ENDLESS_CIRCULATION_ID";// GPG Achievement: "Endless Circulation"
	public const string achievement_emc = "ACHIEVEMENT_EMC_ID";              // GPG Achievement: "E=mc2"
	public const string achievement_driveline_elit = "ACHIEVEMENT_DRIVELINE_ELIT_ID";   // GPG Achievement: "Driveline Elit"
	public const string achievement_driveline_master = "ACHIEVEMENT_DRIVELINE_MASTER_ID"; // GPG Achievement: "Driveline Master"
	public const string achievement_rally_racer = "ACHIEVEMENT_RALLY_RACER_ID";      // GPG Achievement: "Rally Racer"
	public const string achievement_overtake = "ACHIEVEMENT_OVERTAKE_ID";         // GPG Achievement: "Overtake"
	public const string achievement_speedy_traveler = "ACHIEVEMENT_SPEEDY_TRAVELER_ID";  // GPG Achievement: "Speedy Traveler"
	public const string achievement_precision_drive = "ACHIEVEMENT_PRECISION_DRIVE_ID"; // GPG Achievement: "PrecisionDrive"

    public static System.Collections.Generic.Dictionary<string, string>
        achievements = new System.Collections.Generic.Dictionary<string, string>() {
        {"First Cup", achievement_first_cup },
        {"Cup Lover", achievement_cup_lover },
        {"Road Warrior", achievement_road_warrior },
        {"Drift Master", achievement_drift_master },
        {"Punctual", achievement_punctual },
        {"Tortoise", achievement_tortoise },
        {"Drunk", achievement_drunk },
        {"Endless Circulation", achievement_endless_circulation },
        {"E=mc2", achievement_emc },
        {"Driveline Elit", achievement_driveline_elit },
        {"Driveline Master", achievement_driveline_master },
        {"Rally Racer", achievement_rally_racer },
        {"Overtake", achievement_overtake },
        {"Speedy Traveler", achievement_speedy_traveler },
        {"Precision Drive", achievement_precision_drive }
    };
}
