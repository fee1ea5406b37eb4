/*
 * Gathers the addresses the game contacts: server script endpoints grouped by folder, and fixed
 * pages for the store listing, social accounts and user agreement. Each endpoint is fullPath
 * joined with a folder and a script name, and because all of them are const, the joining happens
 * at compile time. Changing fullPath therefore moves every endpoint at once.
 */
using UnityEngine;

public class Links{
	private const string serverGameFolder = "";
	private const string challengeFolder = "Challenge/";
	private const string profileFolder = "Profile/";
	private const string marketFolder = "Market/";
	private const string friendFolder = "Friend/";
	private const string https = "https://driveline.studio.example/";
	private const string adsFolder = "Ads/";
	private const string msgFolder = "Message/";

	//server
	private const string fullPath = "https://driveline.studio.example/";
	/// <summary>
	/// The folders in use are Message, Market, Challenge, Profile, Friend and Ads, and each path
	/// ends in a .php script name.
	/// </summary>
	public const string get_server_msg = fullPath + "Message/server_msg.php";
	public const string get_market_products = fullPath + "Market/market_products.php";
	public const string validate_purchase = fullPath + "Market/google_purchase_validation.php";
	public const string download_challenges_url = fullPath + "Challenge/download_challenges.php";
	public const string upload_replay_data_url = fullPath + "Challenge/upload_replay_data.php";
	public const string update_downloaded_challenges = fullPath + "Challenge/update_downloaded_challenges.php";
	public const string challenged_game_url = fullPath + "Challenge/challenged_game_result.php";
	public const string challenger_game_url = fullPath + "Challenge/challenger_game_result.php";
	public const string delete_challenge_url = fullPath + "Challenge/delete_challenge.php";
	public const string check_new_challenges =  fullPath + "Challenge/check_new_challenges.php";
	public const string user_sync_url =  fullPath + "Profile/user_sync.php";
	public const string user_login_url  =  fullPath + "Profile/user_login.php";
	public const string invite_url  =  fullPath + "Profile/invite_friends.php";
	public const string add_friend_url = fullPath + "Friend/add_friend.php";
	public const string delete_friend_url = fullPath + "Friend/delete_friend.php";
	public const string get_server_ads_url = fullPath + "Ads/ad_list.php";
	public const string oyunlarimiz_url =  fullPath + "Ads/oyunlarimiz.php";
	public const string davet_kabulleri_url = fullPath + "Profile/check_invites.php";
	public const string davet_basarili_url = fullPath + "Profile/invite_success.php";


	//Project Statics
	public const string driveline_marketURL = "market://details?id=com.example.driveline";
	/// <summary>
	/// Unlike the server endpoints, these and the store link above are complete addresses of their
	/// own and do not depend on fullPath.
	/// </summary>
	public const string driveline_fbUrl = "https://www.facebook.com/examplegame";
	public const string driveline_fbOfficialUrl = "https://www.facebook.com/examplestudio";
	public const string driveline_twitterUrl = "https://twitter.com/examplestudio";
	public const string driveline_instagramUrl = "https://instagram.com/examplestudio";
	public const string youtube_kanal = "https://youtube.com/c/examplestudio";
	public const string user_agreement_url = "http://studio.example/user-agreement.html";


}
