/*
 * Holds the string keys under which the game's saved data is stored and read back, so every reader
 * and writer of one record shares a single key. Because they are const, their values are compiled
 * into each caller; changing a value leaves data saved under the old key behind and unread.
 */
using UnityEngine;

public class Db{
	
	//savegames
	public const string playerProfile = "Profil";
	public const string playerVehicles = "Araclar";
	public const string playerFinance = "Finans";
	public const string playerOptions = "Ayarlar";
	public const string playerStatistics = "Istatistik";
	public const string playerFriends = "Arkadaslar";
	public const string playerEvents = "Etkinlikler";
	public const string playerHiScores = "Skorlar";
	public const string orgScreenSize = "gercekBoyut";
	public const string mesajlar = "Mesajlar";
	public const string challenges = "MeydanOkumalar";
	public const string tracks = "Bolumler"; 
	public const string nativeRes = "OrjCozunurluk";
	public const string achievements = "Basarimlar";
	public const string scoreSyncTime = "k_skor_sync";
	/// <summary>
	/// Unlike the other keys, this one ends in a .png extension, so it reads as a file name rather
	/// than a plain record key.
	/// </summary>
	public const string profilePhoto = "ProfilResmi.png";
	public const string lastOvertakeVehicle = "SonOvertakeAraba"; 
	public const string receivedChallenges = "GelenMeydanOkumalar";
	public const string gameReplays = "OyunReplays";
	public const string games = "Oyunlarim";
	public const string fbProfile = "Profile_FB";
	public const string gsProfile = "Profile_GS";
	public const string lastFriendSync = "LastFriendSync";
	public const string lastServicesSync = "LastServicesSync";
	public const string remoteDataSummary = "UzakProfil";
	public const string lastSummaryDownloadTime = "LastDownloadSummary"; 
	public const string challengeResults = "MeydanOkumaSonuc";
	public const string lastChallengeCheck = "MeydanOkumaKontrolZaman";
	public const string lastAdCheck = "sonAdCheck"; // son ad check cagrisinin yapıldıgı zaman
	/// <summary>
	/// This key and bedava below differ only by a suffix and name different records.
	/// </summary>
	public const string frees = "bedavalar";
	public const string oyunlarimiz = "oyunlarimiz";
	public const string oyunlarimizGosterim = "oyunGosterim"; // son gönderilen cagrinin zamanı
	public const string davetler = "davetler";
	public const string rateTime = "rateus"; // rateus
	public const string bedava = "bedava"; // bazı seyler bedava olmus
	public const string invited = "davetedildim";
	public const string resetlendi = "resetlendi";
	
}
