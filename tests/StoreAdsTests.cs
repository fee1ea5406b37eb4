/*
 * Integration tests for the store, free offers, message popups, ad callbacks and the promoted-game
 * banner. The constructor gives each test a reset engine loop and fresh statics. A test may start
 * the server process through Serve, then boots the game and drives it by tapping named objects and
 * running the loop for set times. Money is mostly checked through the saved finance record.
 * Dispose stops the server and clears its address for the next test.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;
using static Host.Build;

// The store and the offers against the real game server stand-in (stubs/Server, built beside the tests) and the ad and pay SDK stand-ins.
public class StoreAdsTests : GameRun
{
	/// <summary>
	/// Every Unity log message since the constructor ran; tests look for lines from the ad and
	/// payment layers and from Application.OpenURL.
	/// </summary>
	readonly List<string> log = new List<string>();
	Process server;

	public StoreAdsTests()
	{
		EngineLoop.Reset();
		NewRun();
		Application.logMessageReceived += Log;
	}

	// A new run of the game: its statics as a new process has them.
	static void NewRun()
	{
		NewGameRun();
		typeof(MesajButon).GetField("sunucuyaBakalimMi", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
		Oyunlarimiz.cektim = false;
	}

	void Log(string message, string stack, LogType type) => log.Add(message);

	public override void Dispose()
	{
		Application.logMessageReceived -= Log;
		if (server != null)
		{
			// Kill then WaitForExit, so the process and its ports are gone before the next test
			// picks ports.
			server.Kill();
			server.WaitForExit();
		}
		Environment.SetEnvironmentVariable("EPOCH_SERVER", null);
		base.Dispose();
	}

	static int FreePort()
	{
		// Port 0 lets the OS choose an unused port, and stopping the listener frees it for the
		// server to bind.
		var l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	// Runs stubs/Server on free ports, with its data.json changed as given, and points the game at it.
	void Serve(Action<JObject> change = null)
	{
		JObject answers = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")));
		change?.Invoke(answers);
		string file = Path.Combine(data, "server.json");
		File.WriteAllText(file, answers.ToString());
		int http = FreePort();
		// The first free port is the HTTP one the game is pointed at below.
		server = Process.Start(new ProcessStartInfo("dotnet", $"Server.dll {http} {FreePort()} \"{file}\"") { WorkingDirectory = AppContext.BaseDirectory, RedirectStandardOutput = true });
		var up = new ManualResetEventSlim();
		// Any line on standard output is taken as the sign that the server is up.
		server.OutputDataReceived += (s, e) => up.Set();
		server.BeginOutputReadLine();
		Assert.True(up.Wait(20000), "the server stand-in did not start");
		Environment.SetEnvironmentVariable("EPOCH_SERVER", "http://127.0.0.1:" + http);
	}

	// Without a game to promote, the message button keeps its place in the header.
	static void NoGames(JObject d) => d["/Ads/oyunlarimiz.php"]["oyunlar"] = new JArray();

	static void Tap(string name, float wait)
	{
		Assert.NotNull(Host.Player.Find(name));
		Host.Player.Do("tap " + name);
		EngineLoop.RunSeconds(wait);
	}

	static string Text(string path) => Host.Player.Find(path).GetComponent<UILabel>().text;

	/// <summary>
	/// Reads the persisted finance, so a pass shows the change was saved and not only held in
	/// memory.
	/// </summary>
	static int SavedMoney => ES2.Load<UserFinance>(Db.playerFinance).money;

	[Fact]
	public void StoreListsTheMarketPacksAndAnUnpaidPackGrantsNothing()
	{
		Serve();
		Host.Player.Start();
		Tap("StoreButton", 1f);
		Assert.Equal(new[] { "50,000", "250,000", "500,000", "1,000,000" }, Enumerable.Range(0, 4).Select(i => Text(i + " CoinPack/Coins")));
		// No payment completes, so both the in-memory and the saved money stay at 36,000.
		Tap("0 CoinPack/Buy", 0.1f);
		Assert.Equal("PAYMENT FAILED", Text("TopMessage/Title"));
		Assert.Equal(36000, GameManager.Instance.finance.money);
		Assert.Equal(36000, SavedMoney);
	}

	[Fact]
	public void NeedCoinsOpensTheFreeOffersAndAnOfferPaysOnce()
	{
		ES2.Save(new UserFinance(10000, 0), Db.playerFinance);
		// Both listed messages count as seen, leaving one unseen for the badge: the coin offer
		// opened below.
		ES2.Save(new List<string> { "welcome", "gift1" }, Db.mesajlar);
		Serve(NoGames);
		Host.Player.Start();
		Assert.Equal("1", Text("MesajButon/Badge/Count"));
		Tap("MesajButon", 0.3f);
		Assert.Equal("NEED COINS?", Text("PopUp/Title"));
		Tap("PopUp/Positive", 1f);
		// The store scrolls so FreeVideo sits at the grid origin, which makes the spring target
		// its local position negated.
		Assert.Equal(-Host.Player.Find("FreeVideo").transform.localPosition, Host.Player.Find("Store/Scroll/Grid").GetComponent<SpringPosition>().target);
		Tap("FreeVideo", 0.1f);
		// 10,000 plus the 500-coin video offer. Once used, the offer stays gone when the store is
		// reopened, while the rate offer remains.
		Assert.Equal(10500, SavedMoney);
		Assert.Null(Host.Player.Find("FreeVideo"));
		Tap("Back", 1.5f);
		Tap("StoreButton", 1f);
		Assert.Null(Host.Player.Find("FreeVideo"));
		Assert.NotNull(Host.Player.Find("FreeRate"));
	}

	[Theory]
	[InlineData(3590, false)]
	[InlineData(3600, true)]
	public void FreeOfferComesBackAnHourAfterItsUse(int secondsAgo, bool usable)
	{
		Host.Player.Start();
		ES2.Save(Custom.UtcTimestampNow() - secondsAgo, Db.frees + "Video");
		Assert.Equal(usable, GameManager.Instance.CanUseFreeProduct(new MarketBedava("Video", 500, "")));
	}

	[Fact]
	public void VideosPayTheInviteRewardAndTheMultipliedMissionReward()
	{
		Host.Player.Start();
		Assert.Equal("WATCH VIDEO", Text("InviteFriendsButton/Label"));
		Tap("InviteFriendsButton", 0.1f);
		Assert.Equal(41000, SavedMoney);

		AdVedioCallBack.Instance.missionReward = 1000;
		AdVedioCallBack.Instance.ShowDelayIcon(AdVedioCallBack.IconType.timesReward);
		EngineLoop.RunSeconds(0.1f);
		bool quadruple = log.Contains("ad SDK: video icon quadruplereward_icon");
		// A single began touch at this point taps the icon. Clearing touches after one step keeps
		// it from repeating.
		Input.SetTouches(new Touch { phase = TouchPhase.Began, position = new Vector2(100f, 120f) });
		EngineLoop.Step();
		Input.SetTouches();
		EngineLoop.RunSeconds(0.1f);
		// With a mission reward of 1,000, the quadruple icon adds 3,000 and the other icon adds
		// 1,000.
		Assert.Equal(41000 + (quadruple ? 3000 : 1000), SavedMoney);
	}

	[Theory]
	[InlineData(1, false)]
	[InlineData(86399, false)]
	[InlineData(86401, true)]
	public void DailyBonusComesOnceADay(int secondsAgo, bool newDay)
	{
		Adunion4Unity ads = Adunion4Unity.Instance;
		Assert.True(ads.IsBoundNewDay());
		ads.SetBonusDay();
		// Moves the saved bonus time back: 86,399 seconds is still the same day, while 86,401 is a
		// new one.
		PlayerPrefs.SetInt("LastBonusTimeTicks", PlayerPrefs.GetInt("LastBonusTimeTicks") - secondsAgo);
		Assert.Equal(newDay, ads.IsBoundNewDay());
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void MenuAndPauseAdsComeAfterTheirDelaysUnlessNoAds(bool noAds)
	{
		PlayerPrefs.SetInt("NoAds", noAds ? 1 : 0);
		Host.Player.Start();
		Assert.Equal(noAds ? 0 : 1, log.Count(l => l == "ad SDK: full-screen ad 15"));
		// Built inactive so that its fields are set before it is switched on.
		GameObject go = Obj("Pause", null, false);
		Add<UIPanel>(go);
		Add<OnPauseUI>(go, "pausePanel", Obj("Panel", go), "tapToPlayPanel", Obj("TapToPlay", go), "optionsPanel", Obj("Options", go));
		go.SetActive(true);
		// The pause ad is expected between 4.9 and 5.1 seconds after the panel opens. NoAds
		// suppresses both this ad and the menu ad at start.
		EngineLoop.RunSeconds(4.9f);
		Assert.DoesNotContain("ad SDK: full-screen ad 11", log);
		EngineLoop.RunSeconds(0.2f);
		Assert.Equal(!noAds, log.Contains("ad SDK: full-screen ad 11"));
	}

	[Fact]
	public void OurGameIsFetchedShownAndOpensItsAddress()
	{
		Serve();
		Host.Player.Start();
		EngineLoop.RunSeconds(3f);
		Assert.NotNull(Host.Player.Find("Oyunlarimiz/OurGame"));
		// The banner image from the server is 1,024 wide. Tapping Open logs the store address and
		// closes the banner.
		Assert.Equal(1024, Host.Player.Find("Oyunlarimiz/Banner/Image").GetComponent<UITexture>().width);
		Tap("Oyunlarimiz/Banner/Open", 0.1f);
		Assert.Contains("Application.OpenURL: market://details?id=com.example.othergame", log);
		Assert.Null(Host.Player.Find("Oyunlarimiz/Banner"));
	}

	// The shows of earlier runs count: at max_gosterim (3) the banner no longer shows by itself.
	[Fact]
	public void OurGameShowsByItselfAtMostMaxTimes()
	{
		Serve();
		// Two earlier shows are saved. The first run shows the banner and raises the count to 3,
		// and the second run finds the limit already reached.
		ES2.Save(2, Db.oyunlarimizGosterim);
		for (int run = 0; run < 2; run++)
		{
			NewRun();
			ES2.Save(Custom.UtcTimestampNow() - 1000, Db.oyunlarimiz);
			Host.Player.Start();
			EngineLoop.RunSeconds(3f);
			Assert.Equal(run == 0, Host.Player.Find("Oyunlarimiz/Banner") != null);
			Assert.Equal(3, ES2.Load<int>(Db.oyunlarimizGosterim));
		}
	}

	// Not shown by itself, our game has no show count saved; the menu opened again still puts its button up.
	[Fact]
	public void OurGameButtonComesBackWithTheMenuWhenItDoesNotShowByItself()
	{
		Serve(d => d["/Ads/oyunlarimiz.php"]["otomatik_goster"] = false);
		Host.Player.Start();
		EngineLoop.RunSeconds(3f);
		Assert.NotNull(Host.Player.Find("Oyunlarimiz/OurGame"));
		// Loading the menu again rebuilds its objects, so the button is put up on each menu load.
		UnityEngine.SceneManagement.SceneManager.LoadScene("Menu");
		EngineLoop.RunSeconds(1f);
		Assert.NotNull(Host.Player.Find("Oyunlarimiz/OurGame"));
	}

	[Fact]
	public void NewGameCardIsRemovedAndPaysItsCoins()
	{
		Serve();
		Host.Player.Start();
		Tap("StoreButton", 1f);
		Tap("NewGamesButton", 1f);
		Assert.Equal("Other Game", Text("0 NewGameNode/Content/Title"));
		// The card shows the server's title and a 512-wide banner. Get pays 2,000 coins after
		// about two seconds and removes the card from the list and from the reopened view.
		Assert.Equal(512, Host.Player.Find("0 NewGameNode/Content/Banner").GetComponent<UITexture>().mainTexture.width);
		Tap("0 NewGameNode/Content/Get", 2.1f);
		Assert.Equal(38000, SavedMoney);
		Assert.Empty(StoreManager.Instance.newGames);
		Tap("Back", 1.5f);
		Tap("NewGamesButton", 1f);
		Assert.Null(Host.Player.Find("0 NewGameNode/Content"));
	}

	[Fact]
	public void BadgeCountsUnseenMessagesAndRateUsPays()
	{
		// With three games played, the badge counts three unseen messages, which are opened in
		// order below.
		ES2.Save(new UserStatics { totalPlayed = 3 }, Db.playerStatistics);
		Serve(NoGames);
		Host.Player.Start();
		Assert.Equal("3", Text("MesajButon/Badge/Count"));
		Tap("MesajButon", 0.1f);
		Assert.Equal("WELCOME", Text("PopUp/Title"));
		Tap("PopUp/Close", 0.1f);
		Tap("MesajButon", 0.1f);
		Assert.Equal("GIFT", Text("PopUp/Title"));
		Tap("PopUp/Negative", 0.1f);
		Tap("MesajButon", 0.1f);
		Assert.Equal("RATE US", Text("PopUp/Title"));
		Tap("PopUp/Positive", 0.1f);
		Assert.Null(Host.Player.Find("MesajButon/Badge"));
		EngineLoop.RunSeconds(1f);
		// Rating pays 5,000 and opens the store page, but only the welcome and gift messages end
		// up saved as seen.
		Assert.Equal(41000, SavedMoney);
		Assert.Contains("Application.OpenURL: market://details?id=com.solnetro.driveline", log);
		Assert.Equal(new[] { "welcome", "gift1" }, ES2.LoadList<string>(Db.mesajlar));
	}

	// A server error code reaches CheckServerError's message; a wrong token makes the store give up with the connection error.
	[Fact]
	public void ServerErrorAndWrongTokenShowTheirMessages()
	{
		Serve(d =>
		{
			d["signature"] = "OTHER_SIGNATURE";
			d["/Message/server_msg.php"] = "SATIS_ONAYLANMADI";
		});
		Host.Player.Start();
		Assert.Equal("ERROR", Text("TopMessage/Title"));
		Assert.Equal(Strings.unexpected_error_msg, Text("TopMessage/Description"));
		Tap("StoreButton", 1f);
		// The main menu is still listed afterwards, so the store did not open.
		Assert.Equal("CONNECTION ERROR", Text("TopMessage/Title"));
		Assert.Contains("windows: MainMenu", Host.Player.Show());
	}
}
