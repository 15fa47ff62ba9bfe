// The in-process game the Rules* tests share: the static stores set up once (Config.Init scrambles
// again on a second call, so it may run once per process) and one small scene of the objects the
// rules under test find by tag. Static game state is shared, so these tests run one at a time.
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[CollectionDefinition("Rules", DisableParallelization = true)]
public class RulesCollection
{
}

public static class RulesGame
{
	public static readonly string PrefsFile = Path.Combine(Path.GetTempPath(), "rules-" + Guid.NewGuid().ToString("N") + ".prefs");

	public static readonly CGamePlayManager GamePlay;
	public static readonly CNetworkManager Network;
	public static readonly CUIMainManager Main;
	public static readonly CUIShopManager Shop;
	public static readonly CUIReadyManager Ready;
	public static readonly CUIInGameMultiManager InGameMulti;
	public static readonly CUIPopupLevelUp LevelUp;
	public static readonly CUIAchievementsManager Achievements;
	public static readonly CUIBlockManager Block;

	static RulesGame()
	{
		PlayerPrefs.UseFile(PrefsFile);
		AppDomain.CurrentDomain.ProcessExit += (sender, e) => File.Delete(PrefsFile);
		Config.Init();
		CLanguageManager.Init();
		CCharactersInfo.Init();
		CBlockBonusInfo.InitBlockBonusInfo();
		CAchievementsInfo.InitAchievementData();
		CSystemConfig.SetSound(false);

		GameObject engine = Obj("GameEngine");
		engine.AddComponent<CFontsManager>();
		engine.AddComponent<CCommonUIManager>();
		CInAppManager inApp = engine.AddComponent<CInAppManager>();
		Obj("SoundsManager").AddComponent<CSoundsManager>();
		GamePlay = Obj("GamePlay").AddComponent<CGamePlayManager>();
		GameObject network = Obj("Network");
		Network = network.AddComponent<CNetworkManager>();
		Network.PV = network.AddComponent<PhotonView>();
		Main = Obj("UIMain").AddComponent<CUIMainManager>();
		Shop = Obj("UIShop").AddComponent<CUIShopManager>();
		Ready = Obj("UIReady").AddComponent<CUIReadyManager>();
		InGameMulti = Obj("UIInGameMulti").AddComponent<CUIInGameMultiManager>();
		LevelUp = Obj("UIPopupLevelUp").AddComponent<CUIPopupLevelUp>();
		Achievements = Obj("UIAchievements").AddComponent<CUIAchievementsManager>();
		Block = Obj("UIBlock").AddComponent<CUIBlockManager>();

		EngineHost.Fill();
		foreach (GameObject go in Block.m_goFoodCnt)
		{
			go.AddComponent<UISprite>();
			go.AddComponent<UILabel>();
		}
		inApp.InitInApp();
	}

	static GameObject Obj(string name)
	{
		return new GameObject(name) { tag = name };
	}

	// Touching the class runs the set-up above once.
	public static void Up()
	{
	}

	public static void Frames(int nCount)
	{
		for (int i = 0; i < nCount; i++)
		{
			EngineHost.Frame();
		}
	}

	// The first number a label shows.
	public static int Number(string strText)
	{
		return int.Parse(Regex.Match(strText, @"\d+").Value);
	}
}
