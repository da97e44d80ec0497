/*
 * Tests game parts one at a time instead of through full play. These are the analytics calls with
 * their shared fields, event and timing intervals, leaderboard lookups, a button's click
 * listeners, the store manager's instance lookup, self-removing effects, and the fluid drip and
 * the coin. Most facts call Start first so the scene's objects exist; the leaderboard fact needs
 * no scene and skips it. With<T> lists scene objects carrying a component, and an empty result is
 * how a test shows that an effect has removed itself.
 */
using System.Collections.Generic;
using System.Linq;
using UnionAssets.FLE;
using UnityEngine;
using Xunit;

public class PartsTests : GameTest
{
	static GameObject[] With<T>() where T : class { return EngineHost.scene.Where(g => g.GetComponent<T>() != null).ToArray(); }

	[Fact]
	public void AnalyticsCallsSendHitsWithTheDefaultFields()
	{
		Start();
		// Clearing after Start drops the hits sent while loading. Index 0 is then the hit from
		// f_Track_Session(false), which is expected as the "end" screen.
		AnalyticsServer.hits.Clear();
		GAB.f_Track_Session(false);
		GAB.f_Track_ScreenMain();
		GAB.f_Track_ScreenCur(GAB.AppScreens.Shop);
		GAB.f_Track_Event(new GAB_Event(GAB_Event.Category.Buy, "ga1", "order", 5f));
		GAB.f_Track_Timing(new GAB_Timing(GAB_Timing.Category.GoTo, "menu", 2f, "label"));
		GAB.f_Track_Purchase(new GAB_Purchase(new GAB_Transaction("7", "Google", "1.0", "0.1", "0", "USD"),
			new GAB_Item("7", "Apples", "ga1", "Buy", "1.0", "1", "USD")));
		List<Dictionary<string, string>> h = AnalyticsServer.hits;
		Assert.Equal("end", h[0]["sc"]);
		// Hits 1 to 6 must follow the call order, one per call, except the purchase, which sends a
		// transaction hit and then an item hit.
		Assert.Equal(new[] { "appview", "appview", "event", "timing", "transaction", "item" }, h.Skip(1).Take(6).Select(x => x["t"]));
		Assert.Equal("cut.Default", h[1]["cd"]);
		Assert.Equal("cut.Shop", h[2]["cd"]);
		Assert.Equal(new[] { "Buy", "ga1", "order", "5" }, new[] { "ec", "ea", "el", "ev" }.Select(k => h[3][k]));
		// The 2 s timing is sent in milliseconds as 2000.
		Assert.Equal(new[] { "GoTo", "menu", "2000", "label" }, new[] { "utc", "utv", "utt", "utl" }.Select(k => h[4][k]));
		Assert.Equal(new[] { "7", "Google", "1.0", "USD" }, new[] { "ti", "ta", "tr", "cu" }.Select(k => h[5][k]));
		Assert.Equal(new[] { "7", "Apples", "ga1", "1" }, new[] { "ti", "in", "ic", "iq" }.Select(k => h[6][k]));
		// an: the bundle id's third part (free.ninja.cut.fruit); av: an, store and version; cid: the saved made-up id.
		string cid = PlayerPrefs.GetString("ID_PLAYER_ANALITICKS");
		// The client id is expected to be saved under this key with the prefix "rnd.".
		Assert.StartsWith("rnd.", cid);
		// Every hit, the session one included, must carry these same default fields. "ul" follows
		// the English language that GameTest sets.
		Assert.All(h, x => Assert.Equal(new[] { "1", "UA-XXXXXXXX-X", cid, "cut", "cut_Google_0.0.1", "800x480", "800x480", "English" },
			new[] { "v", "tid", "cid", "an", "av", "sr", "vp", "ul" }.Select(k => x[k])));
	}

	// Events count whole seconds since the previous event (at least 1); timings milliseconds.
	[Fact]
	public void EventAndTimingIntervals()
	{
		Start();
		AnalyticsServer.hits.Clear();
		GAB.f_Track_Event(new GAB_Event(GAB_Event.Category.Buy, "a", "", 12.4f));
		GAB.f_Track_Event(new GAB_Event(GAB_Event.Category.GoTo, GAB_Event.ActionGoTo.CrossProm, "", 12.9f));
		GAB.f_Track_Event(new GAB_Event(GAB_Event.Category.GameScena, GAB_Event.ActionGS.Fruits, "", 11f));
		GAB.f_Track_Event(new GAB_Event(GAB_Event.Category.Buy, "a", "", 14.5f));
		GAB.f_Track_Event(new GAB_Event(GAB_Event.Category.Buy, "a", "", 14.6f));
		GAB.f_Track_Timing(new GAB_Timing(GAB_Timing.Category.GoTo, "a", 10f, ""));
		GAB.f_Track_Timing(new GAB_Timing(GAB_Timing.Category.GoTo, "a", 10.25f, ""));
		// Worked example, counting from 0 because GameTest zeroes GAB_Event.m_timeInput. 12.4
		// gives 12. 12.9 − 12.4 = 0.5 is raised to 1. 11 is earlier than 12.9, so it also gives 1.
		// 14.5 − 11 = 3.5 gives 3. 14.6 − 14.5 gives 1.
		Assert.Equal(new[] { "12", "1", "1", "3", "1" }, AnalyticsServer.hits.Take(5).Select(x => x["ev"]));
		// Enum categories and actions are sent by their names.
		Assert.Equal(new[] { "GoTo", "GameScena" }, AnalyticsServer.hits.Skip(1).Take(2).Select(x => x["ec"]));
		Assert.Equal(new[] { "CrossProm", "Fruits" }, AnalyticsServer.hits.Skip(1).Take(2).Select(x => x["ea"]));
		// GAB_Timing.m_timeInput also starts at 0, so 10 s gives 10000 ms, and 10.25 − 10 = 0.25 s
		// gives 250 ms.
		Assert.Equal(new[] { "10000", "250" }, AnalyticsServer.hits.Skip(5).Select(x => x["utt"]));
	}

	[Fact]
	public void LeaderBoardFindsScoreRankAndVariant()
	{
		// A lookup must match both the collection and the time span. A pair that was never added
		// gives -1 for score and rank and null for the variant.
		GPLeaderBoard board = new GPLeaderBoard("board", "Record");
		var global = new LeaderBoardScoreVariant { score = 120, rank = 3, collection = GPCollectionType.COLLECTION_PUBLIC, timeSpan = GPBoardTimeSpan.TIME_SPAN_ALL_TIME };
		board.addScoreVarian(global);
		board.addScoreVarian(new LeaderBoardScoreVariant { score = 80, rank = 1, collection = GPCollectionType.COLLECTION_SOCIAL, timeSpan = GPBoardTimeSpan.TIME_SPAN_WEEKLY });
		Assert.Equal(120, board.GetScore(GPCollectionType.COLLECTION_PUBLIC, GPBoardTimeSpan.TIME_SPAN_ALL_TIME));
		Assert.Equal(3, board.GetRank(GPCollectionType.COLLECTION_PUBLIC, GPBoardTimeSpan.TIME_SPAN_ALL_TIME));
		Assert.Same(global, board.GetVariant(GPCollectionType.COLLECTION_PUBLIC, GPBoardTimeSpan.TIME_SPAN_ALL_TIME));
		Assert.Equal(80, board.GetScore(GPCollectionType.COLLECTION_SOCIAL, GPBoardTimeSpan.TIME_SPAN_WEEKLY));
		Assert.Equal(1, board.GetRank(GPCollectionType.COLLECTION_SOCIAL, GPBoardTimeSpan.TIME_SPAN_WEEKLY));
		Assert.Equal(-1, board.GetScore(GPCollectionType.COLLECTION_PUBLIC, GPBoardTimeSpan.TIME_SPAN_WEEKLY));
		Assert.Equal(-1, board.GetRank(GPCollectionType.COLLECTION_SOCIAL, GPBoardTimeSpan.TIME_SPAN_ALL_TIME));
		Assert.Null(board.GetVariant(GPCollectionType.COLLECTION_SOCIAL, GPBoardTimeSpan.TIME_SPAN_DAILY));
	}

	[Fact]
	public void ButtonClickReachesListenersAndSingletonsAreFoundOrMade()
	{
		Start();
		Button button = new GameObject("ClickMe").AddComponent<Button>();
		// The newly made Button is expected to be the one Button.instance returns.
		Assert.Same(button, Button.instance);
		var got = new List<object>();
		Button.instance.addEventListener("click", (CEvent e) => got.Add(e.data));
		// A tap at (20, 20) must not reach the listener. A tap at (400, 240) must deliver the
		// event data "hello" exactly once.
		Player.Tap(20, 20);
		Assert.Empty(got);
		Player.Tap(400, 240);
		Assert.Equal(new object[] { "hello" }, got);

		// The store's manager: made by the scene's start, named by its type; then the scene's own one is found.
		GameObject made = Assert.Single(With<AndroidInAppPurchaseManager>());
		Assert.Equal("AndroidInAppPurchaseManager", made.name);
		Assert.Same(made.GetComponent<AndroidInAppPurchaseManager>(), AndroidInAppPurchaseManager.instance);
		Object.Destroy(made);
		// Unity's Object.Destroy takes effect only after the current frame, so a frame runs before
		// the replacement is added and looked up.
		Player.Frame();
		AndroidInAppPurchaseManager mine = new GameObject("Store").AddComponent<AndroidInAppPurchaseManager>();
		Assert.Same(mine, AndroidInAppPurchaseManager.instance);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void EffectsOfTheGameRemoveThemselves()
	{
		PlayerPrefs.SetInt("money", 10);
		Start();
		// A tutorial cut: the splat holds 4 s, fades for 1 s and is gone.
		Go("GoToTutorial");
		// This swipe must leave exactly one splat. It is opaque at 3.8 s, part faded at 4.5 s and
		// gone by 5.3 s.
		Player.Swipe(300, 192, 500, 192);
		Renderer splat = Assert.Single(With<Splat>()).GetComponent<Renderer>();
		Player.Wait(3.8f);
		Assert.Equal(1f, splat.material.GetColor("_TintColor").a);
		Player.Wait(0.7f);
		Assert.InRange(splat.material.GetColor("_TintColor").a, 0.1f, 0.9f);
		Player.Wait(0.8f);
		Assert.Empty(With<Splat>());

		// A bought charge: its quads fly up and are gone after 2 s.
		Go("TutorialGoToMenu");
		Go("GoToShop");
		Player.Press("Controls", "ClickShopSlotMagic1");
		GameObject[] quads = With<MoveBuyMagic>();
		// Buying a charge is expected to spawn 9 to 12 quads. The first one is checked rising, and
		// all are gone about 2.1 s after the purchase.
		Assert.InRange(quads.Length, 9, 12);
		float y = quads[0].transform.position.y;
		Player.Wait(0.3f);
		Assert.True(quads[0].transform.position.y > y);
		Player.Wait(1.8f);
		Assert.Empty(With<MoveBuyMagic>());

		// Floating texts rise, fade, go, and tell Control_UpwardText: the next text is back at the front row.
		Player.Press("Controls", "ClickShopSlotSword2");
		Player.Press("Controls", "ClickShopSlotSword2");
		TextMesh[] texts = With<UpwardText>().Select(g => g.GetComponent<TextMesh>()).ToArray();
		// Two texts shown together stack toward the camera, at z -8.1 and then -8.2. A lone text
		// at -8.1 after both are gone proves their removal reset the stacking.
		Assert.Equal(new[] { -8.1f, -8.2f }, texts.Select(t => (float)System.Math.Round(t.transform.position.z, 2)));
		y = texts[0].transform.position.y;
		Player.Wait(0.6f);
		Assert.True(texts[0].transform.position.y > y);
		Assert.InRange(texts[0].color.a, 0.3f, 0.9f);
		Player.Wait(0.6f);
		Assert.Empty(With<UpwardText>());
		Player.Press("Controls", "ClickShopSlotSword2");
		Assert.Equal(-8.1f, Assert.Single(With<UpwardText>()).transform.position.z, 3);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void FluidDripsAndTheCoinAnimatesOnlyWhileVisible()
	{
		Start();
		GameObject drip = new GameObject("Drip");
		// The drip stays inactive while its components are added and filled in, so textures, curve
		// and size are set before activation starts them.
		drip.SetActive(false);
		TrailRenderer trail = drip.AddComponent<TrailRenderer>();
		SplatFluid fluid = drip.AddComponent<SplatFluid>();
		Texture texture = new Texture2D(8, 8);
		fluid.textures = new[] { texture };
		fluid.curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
		fluid.size = 1;
		drip.SetActive(true);
		Player.Wait(2);
		Assert.Same(texture, trail.material.mainTexture);
		// After 2 s the trail is expected to use the given texture, last 8 to 11 s and have
		// dropped the object slightly below the origin.
		Assert.InRange(trail.time, 8, 11);
		Assert.InRange(drip.transform.position.y, -0.3f, -0.05f);

		GameObject coin = new GameObject("Coin");
		coin.SetActive(false);
		coin.AddComponent<Renderer>();
		tk2dSpriteAnimator animator = coin.AddComponent<tk2dSpriteAnimator>();
		coin.AddComponent<tk2dTileMapDemoCoin>().animator = animator;
		// The coin's animator must run only while the coin is at the origin. At x = 5 or y = -5 it
		// must be off, one frame after each move.
		coin.transform.position = new Vector3(5, 0, 0);
		coin.SetActive(true);
		Player.Frame();
		Assert.False(animator.enabled);
		coin.transform.position = Vector3.zero;
		Player.Frame();
		Assert.True(animator.enabled);
		coin.transform.position = new Vector3(0, -5, 0);
		Player.Frame();
		Assert.False(animator.enabled);
		Assert.Empty(EngineHost.errors);
	}
}
