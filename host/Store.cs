// The Menu scene's store and offers: the cross-promotion (Oyunlarimiz) header button and banner, the message button,
// the store window (coin packs, free offers), the new-game offers, the invite-friends (video) button, the dialog and the loading overlay.
using UnityEngine;
using static Host.Build;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>
		/// Called by Menu before Leaderboards; it adds the STORE, NEW GAMES and INVITE FRIENDS
		/// buttons and hands the store window to the menu as storePanel.
		/// </summary>
		static void Store(GameObject root, MonoBehaviour menu, MenuTree main, GameObject header)
		{
			// Oyunlarimiz wakes with the scene: the garage's SelectAndGoButton reaches it.
			GameObject promo = Obj("Oyunlarimiz", root);
			// The header button starts inactive; its icon texture is passed on as butonTexture.
			GameObject icon = Button("OurGame", promo, "OUR GAMES", false);
			Add<OyunlarimizHeaderButon>(icon, "butonTexture", Add<UITexture>(Obj("Icon", icon)));
			GameObject banner = Obj("Banner", promo, false);
			OyunlarimizListe list = Add<OyunlarimizListe>(banner, "bannerTexture", Add<UITexture>(Obj("Image", banner)));
			// Open and Close call the list's GoToUrl and Kapat by name.
			Add<UIButton>(Button("Open", banner, "PLAY NOW")).onClick.Add(new EventDelegate(list, "GoToUrl"));
			Add<UIButton>(Button("Close", banner, "X")).onClick.Add(new EventDelegate(list, "Kapat"));
			GameObject messages = Button("MesajButon", root, "MESSAGES");
			GameObject count = Sprite("Badge", messages).gameObject;
			// The badge sprite and its count label are given as mesajSayisi and mesajSayiLabel.
			Add<MesajButon>(messages, "mesajSayisi", count, "mesajSayiLabel", Label("Count", count, ""));
			// Added last, after the header button, the banner list and the message button exist.
			Add<Oyunlarimiz>(promo, "oyunlarimizButonUI", icon.GetComponent<OyunlarimizHeaderButon>(), "oyunlarimizBannerUI", list, "mesajButon", messages);

			MenuTree store = Window("Store", root, header, "STORE");
			GameObject scroll = Obj("Scroll", store.gameObject);
			Add<UIScrollView>(scroll);
			Add<ResetScrollView>(scroll);
			GameObject grid = Obj("Grid", scroll);
			Add<UIGrid>(grid);
			// StoreUIManager makes the coin products from this prefab; its Discount child starts
			// inactive.
			GameObject pack = EngineLoop.CreatePrefab("CoinPack");
			Add<StoreProductNode>(pack, "gameMoney", Label("Coins", pack, ""), "storePrice", Label("Price", pack, ""), "moneyIcon", Sprite("Coin", pack),
				"discountObj", Obj("Discount", pack, false));
			Add<StoreProductButton>(Button("Buy", pack, "BUY"));
			// Each slot is the enum's integer value, so Video, Rate and Invite must map to 0, 1
			// and 2 in some order.
			FreeProductNode[] frees = new FreeProductNode[3];
			foreach (FreeOperation type in new[] { FreeOperation.Video, FreeOperation.Rate, FreeOperation.Invite })
			{
				// For example, FreeOperation.Video gives "FreeVideo" with the caption "FREE COINS:
				// VIDEO", placed in the grid, not in the pack.
				GameObject free = Button("Free" + type, grid, "FREE COINS: " + type.ToString().ToUpperInvariant());
				frees[(int)type] = Add<FreeProductNode>(free, "type", type, "gameMoney", Label("Coins", free, ""));
			}
			Add<StoreUIManager>(store.gameObject, "productPrefab", pack, "freeProducts", frees);
			Add<MenuButton>(Node("StoreButton", main, "STORE"), "windowUI", store);

			MenuTree games = Window("NewGames", root, header, "NEW GAMES");
			Add<UIGrid>(Obj("Grid", games.gameObject));
			GameObject card = EngineLoop.CreatePrefab("NewGameNode");
			Add<CreatedListNode>(card);
			GameObject content = Obj("Content", card, false);
			Add<NewGameNode>(content, "title", Label("Title", content, ""), "image", Add<UITexture>(Obj("Banner", content)));
			Add<NewGameButton>(Button("Get", content, "GET COINS"));
			// Game cards are built from the card prefab into the window's grid, with reCreate set.
			Add<CreateNodeList>(games.gameObject, "prefab", card, "nodeType", CreateNodeList.NodeType.NewGame, "reCreate", true);
			// Opened from the store, which has fetched the offers.
			Add<MenuButton>(Button("NewGamesButton", store.gameObject, "NEW GAMES"), "windowUI", games);
			Add<InviteFriendsButton>(Node("InviteFriendsButton", main, "INVITE FRIENDS"));

			// The shared dialog (rate us, need coins, server messages), faded out until a message comes.
			GameObject popup = Obj("PopUp", root);
			// An alpha of 0 hides the panel; the manual tweeners, 0.2 s each, handle showing it.
			Add<UIPanel>(popup).alpha = 0f;
			Add<ScaleTweener>(popup, "manual", true, "duration", 0.2f);
			Add<AlphaTweener>(popup, "manual", true, "duration", 0.2f);
			PopUpMsgButton yes = Add<PopUpMsgButton>(Button("Positive", popup, ""));
			PopUpMsgButton no = Add<PopUpMsgButton>(Button("Negative", popup, ""));
			GameObject close = Button("Close", popup, "X");
			// "descrption" is the field name as the script spells it.
			Add<PopUpMsg>(popup, "title", Label("Title", popup, ""), "descrption", Label("Description", popup, ""), "positiveButton", yes, "negativeButton", no,
				"closeButton", close, "bg", Obj("Bg", popup));
			// Runs after PopUpMsg is added, so GetComponent finds it.
			Add<UIButton>(close).onClick.Add(new EventDelegate(popup.GetComponent<PopUpMsg>(), "Close"));

			GameObject loading = Obj("Processing", root);
			// The processing overlay also starts at alpha 0.
			Add<UIPanel>(loading).alpha = 0f;
			Label("Text", loading, "");
			Add<ProcessingWindowUI>(loading);
			Set(menu, "storePanel", store.gameObject);
		}
	}
}
