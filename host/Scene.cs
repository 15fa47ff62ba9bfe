// The game's scene as the start builds it: the objects the scripts find by name or tag, their
// components, the cross references of their fields, the buttons of each screen (CCommonBtnManager
// index and sub-index) and the activity each screen has at launch. The rest of the fields are filled
// by the engine stand-in's scene-filling step.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Build is the only public member. The helpers reach the managers' public fields by name through
/// reflection, so if a field string does not match a field name, GetField returns null and the next
/// GetValue call throws.
/// </summary>
static class Scene
{
	// An object named and tagged `name`, under `parent` if given.
	static GameObject Obj(string name, GameObject parent = null)
	{
		// The tag equals the name, so scripts that look an object up by tag find it, such as
		// CAdsManager finding "UIUpgrade" and "UIFree".
		GameObject go = new GameObject(name) { tag = name };
		if (parent != null)
		{
			// Under a parent, the child goes inactive with it, and Program.Show prints its path as
			// "parent/child".
			go.transform.SetParent(parent.transform);
		}
		return go;
	}

	static GameObject F(Component c, string field)
	{
		// Type.GetField(string) only finds public fields. The value is read at the moment of the
		// call, so the field must already be filled.
		return Go(c.GetType().GetField(field).GetValue(c));
	}

	static GameObject Go(object v)
	{
		// A component stands for the object it sits on. Anything else is cast to GameObject, which
		// throws for other types and passes null through as null.
		return v is Component comp ? comp.gameObject : (GameObject)v;
	}

	static GameObject[] FA(Component c, string field)
	{
		// The field must hold a GameObject[]; an array of components fails this cast.
		return (GameObject[])c.GetType().GetField(field).GetValue(c);
	}

	// Fields of `c` placed under `parent` (the scene-filling step puts the rest under c's object).
	static void Put(Component c, GameObject parent, params string[] fields)
	{
		// Build calls F on a field right after the Put that places it, for example
		// m_goMomDistance, so moving a Put below a reader of its field would read it before it is
		// filled.
		EngineHost.Fill(c, parent, fields);
	}

	// A button with its index and each sub-index (0 when none), under `parent`.
	static void Btn(GameObject parent, int nIndex, params int[] subs)
	{
		// With no sub-indices there is one button with sub 0. Btn(x, 72, 0, 1, 2) makes
		// Button72_0, Button72_1 and Button72_2, while Btn(x, 69) makes a single Button69.
		foreach (int s in subs.Length == 0 ? new[] { 0 } : subs)
		{
			// The button object is new and, through Obj, is also tagged with its name.
			On(Obj("Button" + nIndex + (subs.Length == 0 ? string.Empty : "_" + s), parent), nIndex, s);
		}
	}

	// The button is the object itself (it shows and hides with it).
	static void On(GameObject go, int nIndex, int nSub = 0)
	{
		// Program.Tap takes the first CCommonBtnManager that matches both index and sub. Several
		// indices are used on more than one screen (27 on the title, game-over and upgrade
		// screens, for example), so the search order decides which of those one tap reaches.
		CCommonBtnManager b = go.AddComponent<CCommonBtnManager>();
		b.m_nIndex = nIndex;
		b.m_nSubIndex = nSub;
	}

	// One button of index nIndex on each object, its sub-index the object's place.
	static void OnEach(GameObject[] gos, int nIndex)
	{
		// The sub-index is the array position, so shop.m_goBtnBuy[2] is tapped as "tap 26 2".
		for (int i = 0; i < gos.Length; i++)
		{
			On(gos[i], nIndex, i);
		}
	}

	// After filling: the widgets of `fields` moved inside the panel `panel` of `c` that the code hides
	// and shows; for arrays, element i inside panel i * panels / widgets.
	static void Into(Component c, string panel, params string[] fields)
	{
		// A single panel is wrapped in a one-element array, so single fields and array fields
		// share the loop below.
		object p = c.GetType().GetField(panel).GetValue(c);
		Array ps = p as Array ?? new[] { p };
		foreach (string field in fields)
		{
			object w = c.GetType().GetField(field).GetValue(c);
			// A single widget field is wrapped in the same way and always goes into panel 0.
			Array ws = w as Array ?? new[] { w };
			for (int i = 0; i < ws.Length; i++)
			{
				// Integer division spreads the widgets evenly. With 3 panels and 6 widgets, i 0-1
				// go to panel 0, 2-3 to panel 1 and 4-5 to panel 2. With 4 panels and 2 widgets, i
				// 1 goes to panel 2, and panels 1 and 3 get none.
				Go(ws.GetValue(i)).transform.SetParent(Go(ps.GetValue(i * ps.Length / ws.Length)).transform);
			}
		}
	}

	static void Hide(params GameObject[] gos)
	{
		foreach (GameObject go in gos)
		{
			// A deactivated object leaves Program.Show's output together with all its children.
			go.SetActive(false);
		}
	}

	/// <summary>
	/// The steps have to run in this order: objects and components, cross references, Put
	/// placements, the global Fill, Into moves that need filled fields, extra components on filled
	/// objects, buttons, and finally hiding.
	/// </summary>
	public static void Build()
	{
		// Every game-wide manager sits on this one object. CAdsManager gets CGameSetting and
		// CPopupManager through GetComponent, so these components have to share it.
		GameObject engine = Obj("GameEngine");
		engine.AddComponent<CLoadManager>();
		engine.AddComponent<CCommonLoadManager>();
		CGameSetting setting = engine.AddComponent<CGameSetting>();
		CSocialManager social = engine.AddComponent<CSocialManager>();
		engine.AddComponent<CFontsManager>();
		CPopupManager popup = engine.AddComponent<CPopupManager>();
		CScenesManager scenes = engine.AddComponent<CScenesManager>();
		CCommonUIManager commonUI = engine.AddComponent<CCommonUIManager>();
		engine.AddComponent<CEventManager>();
		engine.AddComponent<CSystemBtnManager>();
		engine.AddComponent<CAdsManager>();
		engine.AddComponent<CInAppManager>();
		engine.AddComponent<CNotificationManager>();
		engine.AddComponent<CGAManager>();
		setting.strAdmobBannerAndroid = "banner-android";
		setting.strAdmobInterADSAndroid = "interstitial-android";
		setting.strUnityAdsAndroid = "rewarded-android";
		// Several fields point back at the engine object (here and later gpm.m_goGameModule and
		// free's two fields), so it is the same object everywhere.
		social.m_goGameSetting = engine;

		GameObject top = Obj("UITop");
		// This one label is shared: gpm, free, shop, gameOver and commonUI all get it as their
		// coin label below.
		UILabel coin = Obj("Coin", top).AddComponent<UILabel>();

		// Screens.
		GameObject uiMain = Obj("UIMain");
		CUIMainManager main = uiMain.AddComponent<CUIMainManager>();
		GameObject uiReady = Obj("UIReady");
		CUIReadyManager ready = uiReady.AddComponent<CUIReadyManager>();
		GameObject uiInGame = Obj("UIInGame");
		CUIInGameManager inGame = uiInGame.AddComponent<CUIInGameManager>();
		GameObject uiGameOver = Obj("UIGameOver");
		CUIGameOverManager gameOver = uiGameOver.AddComponent<CUIGameOverManager>();
		GameObject uiCommon = Obj("UICommonInGame");
		CUICommonInGameManager common = uiCommon.AddComponent<CUICommonInGameManager>();
		GameObject uiMulti = Obj("UIInGameMulti");
		CUIInGameMultiManager multi = uiMulti.AddComponent<CUIInGameMultiManager>();
		Obj("UICoin").AddComponent<CUICoinManager>();
		GameObject cartoon = Obj("UICartoon");
		CUICartoonManager cartoonManager = cartoon.AddComponent<CUICartoonManager>();
		// The cartoon stays active but sits at x 9999, past Program.Show's 5000 limit, so it is
		// not printed until it is moved back.
		cartoon.transform.localPosition = new Vector3(9999f, 0f, 0f);
		Obj("UILogo").AddComponent<CUILogoManager>();
		GameObject webLogin = Obj("UIWebLogin");
		webLogin.AddComponent<CUIWebLoginManager>();
		// Only x and y matter to Program.Show's limit; z is moved as well.
		webLogin.transform.localPosition = new Vector3(9999f, 9999f, 9999f);

		// Popups (CPopupManager.Init hides them).
		GameObject popupBG = Obj("UIPopupBG");
		CUIOptionManager option = Obj("UIPopupOption").AddComponent<CUIOptionManager>();
		CUIShopManager shop = Obj("UIShop").AddComponent<CUIShopManager>();
		CUIUpgradeManager upgrade = Obj("UIUpgrade").AddComponent<CUIUpgradeManager>();
		CUIFreeManager free = Obj("UIFree").AddComponent<CUIFreeManager>();
		GameObject noticeBG = Obj("UIPopupNoticeBG");
		CUIPopupNoticeManager notice = Obj("UIPopupNotice").AddComponent<CUIPopupNoticeManager>();
		CUIPopupGacha gacha = Obj("UIPopupGacha").AddComponent<CUIPopupGacha>();
		CUIPopupLevelUp levelUp = Obj("UIPopupLevelUp").AddComponent<CUIPopupLevelUp>();
		CUIBlockManager block = Obj("UIBlock").AddComponent<CUIBlockManager>();
		CUIAchievementsManager achievements = Obj("UIAchievements").AddComponent<CUIAchievementsManager>();
		CUIModeManager mode = Obj("UIPopupMode").AddComponent<CUIModeManager>();
		CUICollectorManager collect = Obj("UIPopupCollect").AddComponent<CUICollectorManager>();
		CUIPopupMultiPlayManager multiplay = Obj("UIPopupMultiplay").AddComponent<CUIPopupMultiPlayManager>();
		CUIPopupMultiRoom room = Obj("UIPopupMultiRoom").AddComponent<CUIPopupMultiRoom>();
		CUICartoonNoticeManager cartoonNotice = Obj("UIPopupCartoonNotice").AddComponent<CUICartoonNoticeManager>();

		// The game world and its managers.
		GameObject gamePlay = Obj("GamePlay");
		CGamePlayManager gpm = gamePlay.AddComponent<CGamePlayManager>();
		GameObject objectManager = Obj("ObjectManager");
		CObjectManager objects = objectManager.AddComponent<CObjectManager>();
		CStageManager stage = objectManager.AddComponent<CStageManager>();
		CFXManager fx = Obj("FXManager").AddComponent<CFXManager>();
		CSoundsManager sounds = Obj("SoundsManager").AddComponent<CSoundsManager>();
		GameObject network = Obj("Network");
		CNetworkManager net = network.AddComponent<CNetworkManager>();
		// The PhotonView is added to the network object itself, and net keeps a direct reference
		// to it in PV.
		net.PV = network.AddComponent<PhotonView>();
		GameObject mom = Obj("Mom");
		mom.AddComponent<CMomManager>();
		GameObject camera = Obj("MainCamera");
		camera.AddComponent<UnityStandardAssets.ImageEffects.MotionBlur>();

		// Prefabs: kept out of play under an inactive root, copied by Instantiate.
		GameObject prefabs = Obj("Prefabs");
		// Program.Show filters on activeInHierarchy, so nothing under this root is printed.
		prefabs.SetActive(false);
		objects.m_goPlayer = Obj("Player", prefabs);
		objects.m_goPlayer.AddComponent<CPlayerManager>();
		// Chat slot i gets type chatTypes[i], so Chat2 is made with m_nType 100.
		int[] chatTypes = { 0, 1, 100, 101 };
		for (int i = 0; i < chatTypes.Length; i++)
		{
			objects.m_goUIChatMsg[i] = Obj("Chat" + i, prefabs);
			objects.m_goUIChatMsg[i].AddComponent<CChatWinManager>().m_nType = chatTypes[i];
		}
		// The array has to exist already with room for the CHAT_ID_INGAME slot, since only its
		// elements are assigned here.
		objects.m_goUIChatMsg[(int)CObjectManager.GAMEOBJECT_ID.CHAT_ID_INGAME] = Obj("ChatInGame", prefabs);
		objects.m_goUIChatMsg[(int)CObjectManager.GAMEOBJECT_ID.CHAT_ID_INGAME].AddComponent<CInGameChatManager>();
		fx.m_goFootPrint = Obj("FootPrint", prefabs);
		fx.m_goBang = Obj("Bang", prefabs);

		// Cross references.
		gpm.m_goGameModule = engine;
		gpm.m_cStageManager = stage;
		gpm.m_cSoundsManager = sounds;
		gpm.m_goMom = mom;
		gpm.m_goUICartoon = cartoon;
		gpm.m_goMainCamera = camera;
		gpm.m_uiLabelCoin = coin;
		// The coins are made at the root, not under Prefabs, so they are active from the start.
		// Their count is the length of gpm's array.
		for (int i = 0; i < gpm.m_goCoin.Length; i++)
		{
			gpm.m_goCoin[i] = Obj("Coin" + i);
			gpm.m_goCoin[i].AddComponent<CCoinManager>();
		}
		scenes.m_goTitle = uiMain;
		scenes.m_goReady = uiReady;
		scenes.m_goInGame = uiInGame;
		scenes.m_goGameOver = uiGameOver;
		scenes.m_goCommonInGame = uiCommon;
		scenes.m_goInGameMulti = uiMulti;
		scenes.m_cSoundsManager = sounds;
		// Each popup field gets the object of the manager made above, and the background objects
		// are passed as they are.
		popup.m_goPopupBG = popupBG;
		popup.m_goPopupOption = option.gameObject;
		popup.m_goPopupShop = shop.gameObject;
		popup.m_goPopupUpgrade = upgrade.gameObject;
		popup.m_goPopupFree = free.gameObject;
		popup.m_goPopupNotice = notice.gameObject;
		popup.m_goPopupNoticeBG = noticeBG;
		popup.m_goPopupGacha = gacha.gameObject;
		popup.m_goPopupLevelUp = levelUp.gameObject;
		popup.m_goPopupBlock = block.gameObject;
		popup.m_goPopupAchievements = achievements.gameObject;
		popup.m_goPopupMode = mode.gameObject;
		popup.m_goPopupCollect = collect.gameObject;
		popup.m_goPopupMultiplayer = multiplay.gameObject;
		popup.m_goPopupMultiRoom = room.gameObject;
		// The notice popup and CPopupManager get the same background object, so either one showing
		// or hiding it affects the other.
		notice.m_goNoticeBG = noticeBG;
		main.m_goCartoon = cartoon;
		option.m_goCartoon = cartoon;
		ready.m_goGamePlay = gamePlay;
		free.m_goGameSetting = engine;
		free.m_goGameEngine = engine;
		free.m_uiCoin = coin;
		shop.m_uiCoin = coin;
		gameOver.m_uiCoin = coin;
		commonUI.m_uiLabelCoin = coin;
		net.m_goMultiRoom = room.gameObject;

		// Where the fields sit on the screens.
		Put(gpm, uiMain, "m_uiLabelVer", "m_uiLabelRankingTip", "m_goBtnGPGLogin", "m_goButtons", "m_goMsgBoard", "m_goRankBoard", "m_uiSpriteGameCenter", "m_uiLabelGameLevel");
		// common's m_goBtnAccelerator is an array, read as [0] further down, while gpm's field of
		// the same name on the next Put is a single object; each is filled for its own manager.
		Put(common, uiCommon, "m_goMomDistance", "m_goTimeBar", "m_goRespawnTimeBar", "m_goBtnAccelerator");
		Put(gpm, F(common, "m_goMomDistance"), "m_goUIDistance", "m_uiLabelDistance");
		Put(gpm, uiCommon, "m_uiLabelScore", "m_uiLabelBest", "m_goBtnBreak", "m_goBoostGage", "m_uiSpriteBoostOn", "m_goBGCutin", "m_goCutin", "m_goCutinSpeech", "m_goMomCutin", "m_uiSpriteBtnAccelerator", "m_goBtnAccelerator", "m_goBtnAcceleratorArrow");
		Put(gpm, F(gpm, "m_goBtnBreak"), "m_uiLabelBreakCnt");
		Put(gpm, F(gpm, "m_goMomCutin"), "m_uiLabelMomBubbleSpeech");
		Put(common, F(common, "m_goTimeBar"), "m_uiSpriteTimeBar", "m_uiLabelTime");
		Put(common, F(common, "m_goRespawnTimeBar"), "m_uiSpriteRespawnTimeBar", "m_uiLabelRespawnTime");
		// commonUI is handed objects already filled for gpm rather than new ones, so both managers
		// drive the same label, login button and rank board.
		commonUI.m_uiLabelRankingTip = gpm.m_uiLabelRankingTip;
		commonUI.m_goBtnLogin = gpm.m_goBtnGPGLogin;
		commonUI.m_goRank = gpm.m_goRankBoard;
		// The field is read directly here, which only works because the first gpm Put has already
		// filled m_goRankBoard.
		Put(commonUI, gpm.m_goRankBoard, "m_uiLabelRank", "m_uiSpriteUpDown");
		Put(gameOver, uiGameOver, "m_goButtons", "m_goScores", "m_goMsg", "m_goNewspaper", "m_goPain", "m_goPunishment");
		Put(gameOver, F(gameOver, "m_goScores"), "m_uiScore", "m_uiBest");
		Put(gameOver, F(gameOver, "m_goMsg"), "m_goTipMain", "m_goTipBubble", "m_goTipReward");
		Put(gameOver, F(gameOver, "m_goTipMain"), "m_uiTipMain");
		Put(gameOver, F(gameOver, "m_goButtons"), "m_goBtnAds", "m_goBtnGacha", "m_goBtnLeaderboard", "m_goBtnAchievement");
		Put(gameOver, F(gameOver, "m_goBtnAds"), "m_uiLabelAds");
		Put(gameOver, F(gameOver, "m_goBtnGacha"), "m_uiLabelGacha");
		Put(gameOver, F(gameOver, "m_goNewspaper"), "m_uiLabelNewspager", "m_uiTexCapture", "m_uiSpriteNewspaper", "m_uiSpriteNewspaperAds");
		Put(gameOver, F(gameOver, "m_goPain"), "m_uiSpritePain");
		Put(gameOver, F(gameOver, "m_goPunishment"), "m_uiSpritePunishment");
		Put(ready, uiReady, "m_goStartItem", "m_goTodayCharacter");
		Put(ready, F(ready, "m_goStartItem"), "m_uiTxtStartItem", "m_uiLabelItemCoin", "m_uiLabelItemContent", "m_uiSpriteItemOn", "m_uiLabelItem");
		Put(ready, F(ready, "m_goTodayCharacter"), "m_spriteTodayCharacterBG", "m_spriteTodayCharacter", "m_uiLabelTodayCharacterName", "m_uiLabelBonus", "m_uiLabelTodayTitle");
		Put(inGame, uiInGame, "m_goBtnPause");
		Put(inGame, F(inGame, "m_goBtnPause"), "m_goPause", "m_goPlay");
		Put(multi, uiMulti, "m_goMiniMap", "m_goAward", "m_goGameOver");
		Put(multi, F(multi, "m_goMiniMap"), "m_goMMDistance", "m_uiSpriteMMCharacter", "m_uiLabelRank", "m_uiSpriteMinimapBG");
		Put(multi, F(multi, "m_goAward"), "m_goAwardRanking", "m_uiSpriteAwardPlayer", "m_uiLabelAwardName", "m_uiLabelAwardGameScore", "m_uiLabelAwardGameBonusScore", "m_uiLabelAwardPoint", "m_uiLabelAwardCoin");
		Put(multi, F(multi, "m_goGameOver"), "m_uiLabelGameOverMsg");
		Put(option, option.gameObject, "m_goOption", "m_goLanguage");
		Put(option, F(option, "m_goOption"), "m_uiLabelBtnShowIntro", "m_uiLabelBtnQuality", "m_uiLabelVoice", "m_goBtnLogout");
		Put(option, F(option, "m_goLanguage"), "m_uiLabelLanguageExplain");
		Put(upgrade, upgrade.gameObject, "m_goBoardExDialog", "m_goUnlock");
		Put(upgrade, F(upgrade, "m_goUnlock"), "m_uiLabelUnlockPrice");
		Put(upgrade, F(upgrade, "m_goBoardExDialog"), "m_uiLabelDialogTitle", "m_uiSpriteBoardBG", "m_goBtnGetCB", "m_uiLabelCBName", "m_uiLabelCBContent", "m_uiLabelCBCoin", "m_uiSpriteCBLine", "m_uiSpriteCBMark");
		Put(free, free.gameObject, "m_goWaitAds");
		Put(free, F(free, "m_goWaitAds"), "m_uiLabelMin", "m_uiLabelSec");
		Put(notice, notice.gameObject, "m_goAdsBonus");
		Put(notice, F(notice, "m_goAdsBonus"), "m_uiLabelCoins", "m_uiSpriteBlock", "m_uiLabelBonusTitle");
		Put(multiplay, multiplay.gameObject, "m_goConnectServer", "m_goLobby");
		Put(multiplay, F(multiplay, "m_goConnectServer"), "m_uiLabelMsg", "m_goBtnJoin", "m_uiLabelName", "m_uiLabelScore", "m_uiSpriteLoading", "m_uiSpriteCharacter", "m_uiSpriteCharacterBG", "m_uiLabelMultiType", "m_uiLabelBtnJoin");
		Put(multiplay, F(multiplay, "m_goLobby"), "m_goBoardRandom", "m_goBoardFriend", "m_uiGridChat", "m_uiLableLobbyUserCnt", "m_uiLabelBtnRandom", "m_uiLabelBtnFriend", "m_uiLabelBtnChat", "m_uiScrollViewChat", "m_uiSpriteMultiBoard");
		Put(multiplay, F(multiplay, "m_goBoardRandom"), "m_uiLabelBtnJoinRandom");
		Put(multiplay, F(multiplay, "m_goBoardFriend"), "m_uiLabelFriendNotice", "m_uiLabelBtnJoinFriend");
		Put(cartoonNotice, cartoonNotice.gameObject, "m_goPopupBG", "m_goBoard");
		Put(cartoonNotice, F(cartoonNotice, "m_goBoard"), "m_goCartoonNotice");
		// m_goCartoonNotice is an array filled by the Put above; element 0 gets the review label
		// and element 1 gets the quit label.
		Put(cartoonNotice, FA(cartoonNotice, "m_goCartoonNotice")[0], "m_uiLabelReview");
		Put(cartoonNotice, FA(cartoonNotice, "m_goCartoonNotice")[1], "m_uiLabelQuit");
		Put(gpm, uiMain, "m_uiLabelStats");
		Put(scenes, gpm.m_goButtons, "m_uiLabelFreeBtn");
		Put(popup, popupBG, "m_uiSpritePopupBG");
		Put(popup, noticeBG, "m_uiSpritePopupNoticeBG");
		Put(popup, F(option, "m_goOption"), "m_uiSpriteSoundBtn");
		// The parameterless Fill comes after every field-specific Put and before the Into calls,
		// because Into moves widgets that only exist once this has run.
		EngineHost.Fill();
		Into(shop, "m_goWebPrize", "m_uiLabelWebPrize");
		Into(upgrade, "m_goOption", "m_uiLabelOption");
		Into(upgrade, "m_goBtnGetCB", "m_uiLabelCBCoin");
		// Both sprite arrays are spread over the same character-button panels by position, as Into
		// describes.
		Into(collect, "m_goBtnCharacter", "m_uiSpriteCharacter", "m_uiSpriteCharacterBG");
		Into(levelUp, "m_goLucky", "m_uiLabelLucky");
		Into(block, "m_goBlockBonus", "m_uiLabelName", "m_uiLabelExplain", "m_uiLabelBlockValue", "m_goFoodCnt", "m_goBtnBlockUpgrade");
		// A second level of nesting: the background sprites go into the upgrade buttons, which the
		// line above placed inside the bonus panels.
		Into(block, "m_goBtnBlockUpgrade", "m_uiSpriteBtnBG");
		// m_goAwardRanking was placed under m_goAward earlier; here each award widget goes into
		// its ranking row.
		Into(multi, "m_goAwardRanking", "m_uiSpriteAwardPlayer", "m_uiLabelAwardName", "m_uiLabelAwardGameScore", "m_uiLabelAwardGameBonusScore", "m_uiLabelAwardPoint", "m_uiLabelAwardCoin");
		Into(multiplay, "m_goBtnJoin", "m_uiLabelBtnJoin");
		Into(gpm, "m_goBtnGPGLogin", "m_uiSpriteGameCenter");

		// What the scripts call GetComponent / GetComponentInChildren on.
		gpm.m_goCutinSpeech.AddComponent<UILabel>();
		gpm.m_goCutinSpeech.AddComponent<UISprite>();
		gpm.m_goCutin.AddComponent<UISprite>();
		gpm.m_goBGCutin.AddComponent<UISprite>();
		// Build calls no Fill after this Put, yet the tip label must exist, so this Put has to
		// place its field on its own.
		Put(gpm.m_goBtnAccelerator.AddComponent<CUITipManager>(), gpm.m_goBtnAccelerator, "m_uiLabelTip");
		gacha.m_goSpeechBubble.AddComponent<UILabel>();
		foreach (GameObject go in new[] { main.m_goBubbleTip, main.m_goSnackBubbleTip, main.m_goAchievementBubbleTip, gacha.m_goTxtNew, inGame.m_goPause, inGame.m_goPlay })
		{
			go.AddComponent<UISprite>();
		}
		foreach (GameObject go in inGame.m_goLife.Concat(main.m_goBtnExtra))
		{
			go.AddComponent<UISprite>();
		}
		foreach (GameObject go in ready.m_goCaution)
		{
			go.AddComponent<UISprite>();
		}
		foreach (GameObject go in block.m_goFoodCnt)
		{
			go.AddComponent<UISprite>();
			go.AddComponent<UILabel>();
		}
		// Program's press and release commands find the accelerator through the single
		// CInGameButtonManager, which is put only on element 0.
		GameObject accelerator = common.m_goBtnAccelerator[0];
		accelerator.AddComponent<CInGameButtonManager>().m_cGPM = gpm;

		// The buttons of each screen.
		GameObject mainButtons = gpm.m_goButtons;
		// Each of these becomes ButtonN with sub 0 on the title's button panel, tapped as "tap N".
		foreach (int n in new[] { 0, 3, 4, 5, 8, 9, 10, 18, 24, 27, 39, 43, 47, 50, 56 })
		{
			Btn(mainButtons, n);
		}
		// On turns the existing object into the button, so it appears and disappears with that
		// object.
		On(main.m_goBtnMultiplay, 57);
		On(gpm.m_goBtnGPGLogin, 25);
		On(gpm.m_goBtnBreak, 17);
		On(inGame.m_goPause, 35);
		On(inGame.m_goPlay, 36);
		Btn(uiCommon, 69);
		// The three start items are tapped as "tap 72 0" to "tap 72 2".
		Btn(F(ready, "m_goStartItem"), 72, 0, 1, 2);
		Btn(gameOver.m_goButtons, 10);
		Btn(gameOver.m_goButtons, 13);
		Btn(gameOver.m_goButtons, 34, 0, 1);
		On(gameOver.m_goBtnAds, 19);
		On(gameOver.m_goBtnGacha, 27);
		On(gameOver.m_goBtnLeaderboard, 8);
		On(gameOver.m_goBtnAchievement, 9);
		foreach (int n in new[] { 2, 20, 21, 22, 38, 41, 49 })
		{
			Btn(option.m_goOption, n);
		}
		On(option.m_goBtnLogout, 71);
		Btn(option.m_goLanguage, 42, 0, 1);
		// One button per buy slot: slot i is "tap 26 i".
		OnEach(shop.m_goBtnBuy, 26);
		foreach (int n in new[] { 5, 11, 12, 16, 27, 52 })
		{
			Btn(upgrade.gameObject, n);
		}
		On(upgrade.m_goUnlock, 14);
		Btn(upgrade.gameObject, 15, 0, 1, 2);
		// Five buttons with sub 0 to 4 sit directly on the upgrade popup.
		Btn(upgrade.gameObject, 73, 0, 1, 2, 3, 4);
		Btn(upgrade.m_goBoardExDialog, 74);
		OnEach(upgrade.m_goBtnGetCB, 75);
		On(free.m_goBtnAds, 6);
		Btn(free.gameObject, 7);
		Btn(notice.gameObject, 37);
		On(gacha.m_goBtnGacha, 28);
		On(gacha.m_goBtnPlay, 29);
		Btn(levelUp.gameObject, 40, 0, 1, 2);
		Btn(block.gameObject, 44, 0, 1);
		Btn(block.gameObject, 46);
		OnEach(block.m_goBtnBlockUpgrade, 45);
		Btn(achievements.gameObject, 48, 0, 1, 2, 3, 4, 5, 6, 7);
		// The subs are 0, 1 and 10, so the last one is tapped as "tap 51 10".
		Btn(mode.gameObject, 51, 0, 1, 10);
		Btn(collect.gameObject, 53, 0, 1);
		Btn(collect.gameObject, 55);
		OnEach(collect.m_goBtnCharacter, 54);
		On(multiplay.m_goBtnJoin, 58);
		Btn(multiplay.m_goConnectServer, 60);
		Btn(multiplay.gameObject, 1);
		Btn(multiplay.m_goLobby, 66);
		Btn(multiplay.m_goLobby, 61, 0, 1);
		Btn(multiplay.m_goBoardRandom, 67);
		Btn(multiplay.m_goBoardFriend, 70);
		Btn(room.gameObject, 62);
		Btn(room.gameObject, 68);
		// Index 59 is only on the room popup.
		Btn(room.gameObject, 59);
		On(room.m_goBtnStart, 64);
		On(room.m_goBtnSingleStart, 65);
		Btn(cartoonNotice.m_goBoard, 30);
		// Both notice pages are hidden at launch, so their buttons can only be tapped once a page
		// is shown.
		Btn(cartoonNotice.m_goCartoonNotice[0], 31, 0, 1);
		Btn(cartoonNotice.m_goCartoonNotice[0], 32);
		Btn(cartoonNotice.m_goCartoonNotice[1], 32);
		// 32 is on both pages (sub 0), so while both are active the search order decides which
		// page a "tap 32" reaches.
		Btn(cartoonNotice.m_goCartoonNotice[1], 33);

		// Activity at launch: the title; the rest hidden until shown.
		Hide(uiReady, upgrade.m_goBoardExDialog, cartoonNotice.m_goPopupBG, cartoonNotice.m_goBoard, cartoonNotice.m_goCartoonNotice[0], cartoonNotice.m_goCartoonNotice[1]);
	}
}
