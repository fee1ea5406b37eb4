/*
 * Collects the game's fixed English UI texts and the error codes its server sends, and turns a
 * server code into text for the player. Texts holding %rep_me0% carry a token that has to be
 * replaced with a value before display. GetServerErrorMsg builds its code table on first use and
 * maps each known code to an empty string, a message key or the generic unexpected error text.
 */
using UnityEngine;
using System.Collections.Generic;

public class Strings{

	public const string painted_text = "PAINTED"; 
	public const string paint_text = "PAINT";
	public const string insufficient_funds = "Insufficient funds";
	public const string payment_cancelled_title = "PAYMENT CANCELLED";
	public const string paymemnt_failed_title = "PAYMENT FAILED";
	public const string payment_succeed_title = "PAYMENT SUCCESSFUL";
	public const string payment_failed_msg = "The purchase has been failed";
	public const string payment_succeed_msg = "The purchase has been successful.";
	public const string payment_cancelled_msg = "The purchase has been cancelled.";
	public const string updating_funds = "Updating funds...";
	public const string reset_profile_title = "RESET PROFILE";
	/// <summary>
	/// The leading and inner line breaks are part of the text and space it inside the message body;
	/// the same holds for the other messages that start with \n.
	/// </summary>
	public const string profile_will_reset_msg = "\nYou will lose all your local data.\nThis operation cannot be undone.\n\nWould you like to proceed?";
	public const string resetting_profile = "Deleting data...";
	public const string creating_new_profile = "Creating new profile...";
	public const string profile_resetted = "Your game data has been deleted.";
	public const string reset_button = "Reset";
	public const string cancel_button = "Cancel";
	public const string choose_profile = "CHOOSE PROFILE";

	public const string login_error_title = "LOGIN ERROR";
	public const string login_error_msg = "You must login as %rep_me0% or reset you profile.";
	public const string login_with_any_service_msg = "Please login with any service.";
	public const string connecting_to_server = "Connecting to server...";
	public const string sync_from_server = "Syncing data...Please wait...";
	public const string connecting_to_store = "Connecting to store...";
	public const string error_title = "ERROR";
	public const string okay_title = "OKAY";
	public const string unexpected_error_msg = "An unexpected error ocurred.";
	public const string sorry_title = "SORRY!";
	public const string never_time = "Never";
	public const string time_text = "Time";
	public const string time_extended_text = "TIME\nEXTENDED";
	public const string extended_time_text = "EXTENDED TIME";
	public const string TIME = "TIME";
	public const string drift_text = "DRIFT";
	public const string drift_text_upper = "DRIFT";
	public const string overtake_text = "OVERTAKE";
	public const string distance_text = "DISTANCE";
	public const string position_text = "POSITION";
	public const string missions_text = "MISSONS";
	public const string loading = "LOADING...";
	public const string loading_small = "Loading...";
	public const string please_wait = "Please wait...";
	public const string best_text = "BEST";
	public const string rate_us_title = "RATE US";
	public const string rate_us_msg = "\n\nDo you enjoy the game?";
	public const string today_text = "TODAY";
	public const string yesterday_text = "YESTERDAY";
	public const string leaderboard_not_found = "There is no score on this table.";
	public const string no_connection_title = "CONNECTION ERROR";
	public const string no_connection_msg = "Please check your internet connection.";
	public const string server_bussy_msg = "Server is bussy. Please try again after %rep_me0%.";
	public const string sync_completed_msg = "Account sync completed.";
	public const string perfect_text = "PERFECT";
	public const string outstanding_text = "OUTSTANDING";
	public const string excellent_text = "EXCELLENT";
	public const string round_results_title = "ROUND %rep_me0% RESULTS";
	public const string round_text = "ROUND %rep_me0%";
	public const string round_text_row = "ROUND BONUS";
	public const string bonus_obj_name = "TRAFFIC CONES";
	public const string bonus_missed_obj_name = "MISSED TRAFFIC CONES";
	public const string bonus_stage_title = "BONUS ROUNDS";
	public const string rounds_title = "ROUNDS";
	public const string bonus_results_title = "BONUS RESULTS";
	public const string best_pos_text = "BEST RANK";
	public const string preparing_rewarded_video = "Preparing video... Please wait...";
	public const string invite_cancelled_msg = "Invite operation cancelled.";
	public const string invite_success_msg = "Your invitation has been sent to %rep_me0% friends successfuly";
	public const string operation_cancelled_title = "OPERATION CANCELLEd";
	public const string invite_friend_popup_title = "INVITE FRIENDS";
	public const string invite_friend_popup_msg = "\nYou will earn %rep_me0% coins for each friend who accepts your invitation.\n\nContinue?";
	public const string need_coins_popup_title = "NEED COINS?";
	public const string need_coins_popup_msg = "\n\nWould you like to earn free coins?";
	public const string you_earn_invite_coins_title = "CONGRATULATIONS!";
	public const string you_earn_invite_coins_msg = "\nYou earn %rep_me0% coins from friends you invited.";
	public const string recording_text = "Recording";
	public const string paused_recording_text = "Recording paused";
	public const string crash_text = "CRASH";
	public const string game_over_title = "GAME OVER";
	public const string thank_you_title = "THANK YOU!";
	public const string we_will_better_msg = "\n\n\nThank you for your feedback.";

	//ServerDefinedMessages
	public const string wrongBundleError = "BUNDLE_HATALI";
	/// <summary>
	/// These are codes the client also names directly; emptyWWWError and wrongBundleError reappear
	/// as keys of the lookup table in GetServerErrorMsg.
	/// </summary>
	public const string emptyWWWError = "EKSIK_BILGI";
	public const string wrongTokenError = "TOKEN_HATASI";

	/// <summary>
	/// GetServerErrorMsg does not read this list, and its own table includes SATIS_BOS_DONDU, which
	/// this list lacks.
	/// </summary>
	public static List<string> serverErrors  = new List<string> () {
		"EKSIK_BILGI", "KAYNAK_TANIMLANAMADI", "GIRIS_YAPILAN_KAYNAK_BULUNAMADI", "KULLANICI_BULUNAMADI", "FARKLI_KULLANICI",  
		"TOKEN_HATALI", "JSON_COZULEMEDI", "PROGRESS_BULUNAMADI", "ARKADAS_BULUNAMADI", "BUNDLE_HATALI", "SATIS_ONAYLANMADI", 
		"ESKI_SATIS", "IMZA_UYGUN_DEGIL", "MEYDAN_OKUMA_ZATEN_VAR", "MEYDAN_OKUYAN_BULUNAMADI", "MEYDAN_OKUNAN_BULUNAMADI", 
		"MEYDAN_OKUMA_BULUNAMADI", "MEYDAN_OKUMA_DATA_BULUNAMADI", "MEYDAN_OKUMA_KAYDEDILEMEDI", "MEYDAN_OKUMA_ZATEN_VAR", 
		"MEYDAN_OKUNACAK_KIMSE_YOK", "REPLAY_DATA_YOK", "YENI_MEYDAN_OKUMA_YOK", "ARKADAS_KODU_HATALI", "ARKADAS_ZATEN_EKLI", 
		"KENDINI_EKLEYEMEZSIN",	"SQL_HATASI",	"MEYDAN_OKUMA_SONUCU_ZATEN_VAR"
	};
	
	/// <summary>
	/// Maps each code to an index; it stays null until the first non-null call to GetServerErrorMsg
	/// fills it.
	/// </summary>
	private static Dictionary<string, int> mErrorsSwitch;

	/// <summary>
	/// Returns the text to show for a server message, where empty means show nothing. Null, a code
	/// missing from the table such as JSON_COZULEMEDI, and codes at indices 0 to 2, 4 to 6 and 11
	/// all give empty, so callers cannot tell those cases apart by the result.
	/// </summary>
	public static string GetServerErrorMsg(string server_msg){
		if (server_msg == null) {
			return string.Empty;
		} else {
			// This is skipped for null input, which returns earlier, so a program that only ever
			// passes null never builds the table.
			if (null == mErrorsSwitch) {//Lazy initialization of dictionary
				// A capacity of 12 matches the twelve entries, so filling the table needs no
				// resize.
				mErrorsSwitch = new Dictionary<string, int>(12){
					{ emptyWWWError, 0}, { "KAYNAK_TANIMLANAMADI", 1}, { "GIRIS_YAPILAN_KAYNAK_BULUNAMADI", 2},
					{ "KULLANICI_BULUNAMADI", 3},{ "TOKEN_HATALI", 4},{ "PROGRESS_BULUNAMADI", 5},
					{ wrongBundleError, 6},{ "IMZA_UYGUN_DEGIL", 7},{ "SATIS_ONAYLANMADI", 8},
					{ "ESKI_SATIS", 9},{ "SATIS_BOS_DONDU", 10}, { "SQL_HATASI", 11}
				};
			}
			
			int errorIndex;
			if(mErrorsSwitch.TryGetValue(server_msg, out errorIndex)){
				// The index only picks a case, and the switch alone decides which text a code
				// gets, so moving a code to another index changes its message.
				switch (errorIndex){
				case 0:
					return string.Empty;
				case 1:
					return string.Empty;
				case 2:
					return string.Empty;
				// KULLANICI_BULUNAMADI is the only code that returns something other than empty or
				// the generic text: the literal user_not_found_msg.
				case 3:
					return "user_not_found_msg";
				case 4:
					return string.Empty;
				case 5:
					return string.Empty;
				case 6:
					return string.Empty;
				case 11:
					return string.Empty;
				// Indices 7 to 10 have no case, so IMZA_UYGUN_DEGIL, SATIS_ONAYLANMADI, ESKI_SATIS
				// and SATIS_BOS_DONDU land here; for example, ESKI_SATIS maps to 9 and returns the
				// unexpected error text.
				default:
					return unexpected_error_msg;
				}
			}
		}
		// Reached only for a non-null code the table does not hold, since every known index
		// returns inside the switch.
		return string.Empty;
	}
}
