// The tests' base: each test loads a fresh scene from example/ with empty PlayerPrefs, fresh
// stand-in servers and a fixed random seed; the engine is one static world, so tests run one at a time.
using System;
using System.Linq;
using System.Reflection;
using AppodealAds.Unity.Api;
using com.playGenesis.VkUnityPlugin;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
	protected GameTest()
	{
		EngineHost.Unload();
		PlayerPrefs.UseFile(null);
		UnityEngine.Random.InitState(7);
		Appodeal.Reset();
		AnalyticsServer.Reset();
		ScoreServer.Reset();
		VkServer.Reset();
		AndroidAdMobController.Reset();
		AndroidInAppPurchaseManager.answerPaid = false;
		VkApi.CurrentToken = null;
		EngineHost.language = SystemLanguage.English;
		EngineHost.log.Clear();
		EngineHost.errors.Clear();
		// The game's statics live for the whole app run; a test starts a new run.
		SetStatic(typeof(Control_Frukt), "NewRecord", null);
		SetStatic(typeof(NavigatedtoMenuEvent), "NavigatedToMenu", null);
		SetStatic(typeof(Control_Frukt), "round_s", 0);
		SetStatic(typeof(Control_View), "exitFrames", 0);
		VkMainController.isInitialized = false;
		VkGroupsLogic.isFruitMember = VkGroupsLogic.isVkGamesMember = false;
		GAB_Event.m_timeInput = 0;
		GoogleAnalyticsBase.m_isInit = false;
		GAB_Timing.m_timeInput = 0;
	}

	static void SetStatic(Type type, string name, object value)
	{
		type.GetField(name, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).SetValue(null, value);
	}

	// Loads the scene and runs its first frame, as the start does.
	protected void Start()
	{
		Scene.Load();
		Player.Frame();
	}

	protected static T Get<T>(string name) where T : class
	{
		return EngineHost.all.First(g => g.name == name).GetComponent<T>();
	}

	protected static string Text(string name) { return Get<TextMesh>(name).text; }
	protected static string Sprite(string name) { return Get<tk2dSprite>(name).spriteName; }
	protected static db_fun Db { get { return Get<db_fun>("Controls"); } }
	protected static MyKeys Keys { get { return Get<MyKeys>("Controls"); } }
	protected static bool Shown(string name) { return EngineHost.scene.Any(g => g.name == name); }
	protected static bool Logged(string line) { return EngineHost.log.Any(l => l.Contains(line)); }

	// Presses a button that fades, and waits for the fade to end.
	protected static void Go(string method)
	{
		Player.Press("Controls", method);
		Player.Wait(1.5f);
	}
}
