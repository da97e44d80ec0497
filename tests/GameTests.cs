/*
 * Drives whole-game scenarios through the scene's Controls methods and through swipes, then checks
 * the screens, texts, sprites, audio, saved PlayerPrefs and the recorded analytics hits. PlayTest
 * adds player-like cutting on top of GameTest. Next polls the scene for a tagged object in view
 * that has not been cut lately. Cut notes the time and swipes where the object will be two frames
 * on. The shared cut map makes the same fruit a target only once while its halves fly. Each fact
 * writes PlayerPrefs before Start, so the loaded scene begins from those saved values.
 */
using System.Collections.Generic;
using System.Linq;
using AppodealAds.Unity.Api;
using UnityEngine;
using Xunit;

// Cutting as a player does: find a fruit (or bomb) in view, swipe across it.
public abstract class PlayTest : GameTest
{
	/// <summary>
	/// Holds the Time.time of each object's last Cut. Next skips that object until 2.4 s have
	/// passed. By then the fruit test expects a cut fruit to be parked at y = -3, ready to be
	/// launched again.
	/// </summary>
	readonly Dictionary<GameObject, float> cut = new Dictionary<GameObject, float>();

	/// <summary>
	/// Projects the object's position to screen pixels and requires it to be more than margin
	/// inside every edge. For example, on an 800x480 screen with margin 40, x must lie in (40, 760)
	/// and y in (40, 440). The gap leaves room for the swipe's ±4 px and the two-frame lead.
	/// </summary>
	protected static bool InView(GameObject g, float margin = 40)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(g.transform.position);
		return p.x > margin && p.x < Screen.width - margin && p.y > margin && p.y < Screen.height - margin;
	}

	protected static IEnumerable<GameObject> Tagged(string tag) { return EngineHost.scene.Where(g => g.tag == tag); }

	// The screens shown: the menu's tab, shop, tutorial or buy-apples panel, the game, its finish screen.
	protected static string Screens
	{
		get
		{
			Control_View v = Get<Control_View>("Controls");
			// The names of the active panels are joined in this fixed order. A round's end
			// therefore reads "Game Finish", and an empty string means none is active.
			GameObject[] all = { v.obj_menuTab, v.obj_menuShop, v.obj_menuTutorial, v.obj_menuBuyApple, v.obj_game, Get<BackGraundFinish>("Controls").m_finish };
			return string.Join(" ", all.Where(g => g.activeInHierarchy).Select(g => g.name));
		}
	}
	/// <summary>
	/// int.Parse throws if the Score text is anything but a plain integer, which fails the test.
	/// </summary>
	protected static int Score { get { return int.Parse(Text("Score")); } }
	protected static IEnumerable<TextMesh> Upward { get { return EngineHost.scene.Where(g => g.name == "UpwardText").Select(g => g.GetComponent<TextMesh>()); } }

	// Waits in small steps for an uncut fruit (or a bomb) well in view.
	protected GameObject Next(string tag = "fruit", float seconds = 12)
	{
		// Polls every 0.05 s of waited time, about 240 polls for the default 12 s, then fails the
		// test with a message naming the tag.
		for (float t = 0; t < seconds; t += 0.05f)
		{
			// FirstOrDefault takes the first match in scene order, not the nearest one. A cut
			// object qualifies again only once its 2.4 s are over.
			GameObject go = Tagged(tag).FirstOrDefault(g => InView(g) && (!cut.ContainsKey(g) || Time.time - cut[g] > 2.4f));
			if (go != null) return go;
			Player.Wait(0.05f);
		}
		throw new Xunit.Sdk.XunitException("no " + tag + " in view");
	}

	// A short swipe across the point where the object is when the finger moves (two frames on).
	protected void Cut(GameObject go)
	{
		// The time is recorded before swiping, so Next skips this object even if the swipe misses
		// it.
		cut[go] = Time.time;
		// Aims two frames ahead, taking Player.Step as a frame and scaling it by Time.timeScale,
		// so the lead halves under slow motion. For example, velocity (0, 5, 0), a 0.02 s step and
		// scale 1 put the aim 0.2 units above the current position.
		Vector3 at = go.transform.position + go.GetComponent<Rigidbody>().velocity * (2 * Player.Step * Time.timeScale);
		Vector3 p = Camera.main.WorldToScreenPoint(at);
		// An 8-pixel horizontal stroke in two steps, centred on the predicted point.
		Player.Swipe(p.x - 4, p.y, p.x + 4, p.y, 2);
	}

	protected GameObject CutNext(string tag = "fruit") { GameObject go = Next(tag); Cut(go); return go; }
}

public class GameTests : PlayTest
{
	/// <summary>
	/// The saved gold, record, music-off and skin choice must all show after loading, while sound,
	/// left unset, shows on. The first analytics hit must be the "start" screen.
	/// </summary>
	[Fact]
	public void LaunchShowsSavedRecordGoldAndSettings()
	{
		PlayerPrefs.SetInt("total", 42);
		PlayerPrefs.SetInt("money", 250);
		PlayerPrefs.SetInt("music", 0);
		PlayerPrefs.SetInt("skin1", 0);
		PlayerPrefs.SetInt("skin2", 1);
		Start();
		Assert.Equal("42", Text("Record"));
		Assert.Equal("250", Text("GoldApples"));
		Assert.Equal("musicOff", Sprite("Music"));
		Assert.Equal("soundOn", Sprite("Sound"));
		Assert.False(Get<AudioSource>("MusicSource").isPlaying);
		Assert.Equal("swordsAc", Sprite("TabSwords"));
		Assert.Equal("sword1Selected", Sprite("SlotSword1"));
		Assert.Equal("skin2Selected", Sprite("SlotSkin2"));
		Assert.Equal("start", AnalyticsServer.hits[0]["sc"]);
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void MusicAndSoundSwitchesAreSavedAndApplied()
	{
		Start();
		AudioSource music = Get<AudioSource>("MusicSource");
		Assert.Equal("musicMenu", music.clip.name);
		Assert.True(music.isPlaying);
		Player.Press("Controls", "ClickMusic");
		Player.Press("Controls", "ClickSound");
		Assert.Equal(new[] { "musicOff", "soundOff" }, new[] { Sprite("Music"), Sprite("Sound") });
		// A missing key reads as the default 1, so the sum is 0 only if both switches were written
		// as 0.
		Assert.Equal(0, PlayerPrefs.GetInt("music", 1) + PlayerPrefs.GetInt("sound", 1));
		Assert.False(music.isPlaying);
		Assert.False(Get<AudioSource>("SplashFruit").enabled);
		// Music switched off must stay silent on the shop screen too. Switching it back on there
		// must play it again.
		Go("GoToShop");
		Assert.False(music.isPlaying);
		Player.Press("Controls", "ClickMusic");
		Assert.Equal("musicOn", Sprite("Music"));
		Assert.True(music.isPlaying);

		// A second Start reloads the scene within the same test, so the checks after it prove the
		// switches were saved.
		Start();
		Assert.Equal(new[] { "musicOn", "soundOff" }, new[] { Sprite("Music"), Sprite("Sound") });
		Assert.True(Get<AudioSource>("MusicSource").isPlaying);
		Assert.False(Get<AudioSource>("SoundSource").enabled);
	}

	[Fact]
	public void RoundLaunchesFruitsAndASwipeCutsOneOnce()
	{
		Start();
		Go("GoToStart");
		Assert.Equal("Game", Screens);
		Assert.Equal("musicBoy", Get<AudioSource>("MusicSource").clip.name);
		Assert.True(Shown("SwordDefault"));
		// Part of Go's 1.5 s wait is the fade, so the round clock may read anywhere from 87 to 90.
		Assert.InRange(int.Parse(Text("Time")), 87, 90);
		// All 24 fruits exist from the start of the round. The 30 s wait below relies on this
		// fixed count.
		Assert.Equal(24, Tagged("fruit").Count());

		GameObject fruit = CutNext();
		Assert.Equal(1, Score);
		Assert.Contains(Upward, t => t.text == "+ 1");
		Assert.NotEqual(1f, Camera.main.orthographicSize);
		Assert.StartsWith("splash", Get<AudioSource>("SplashFruit").lastOneShot.name);
		Assert.Equal("sectionFruit", Get<AudioSource>("SectionFruit").lastOneShot.name);
		Assert.True(Shown("Splat"));
		float left = fruit.GetComponent<FruitData>().m_sideLeft.transform.localPosition.x;
		// A second swipe on a fruit already cut must not score again, while its left half keeps
		// moving left.
		Cut(fruit);
		Assert.Equal(1, Score);
		Assert.True(fruit.GetComponent<FruitData>().m_sideLeft.transform.localPosition.x < left);
		Player.Wait(2.4f);
		Assert.Equal(-3f, fruit.transform.position.y);
		Player.Wait(30); // the pool of 24 would be empty by now if fruits did not return to it
		// Next throws if no fruit appears, so this call is itself the check that fruits keep
		// coming.
		Next();
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void BombSpendsALifeThenEndsTheRound()
	{
		// With one saved life, the first bomb costs that life and the round goes on. The second
		// bomb, with no life left, ends it.
		PlayerPrefs.SetInt("life", 1);
		Start();
		Go("GoToStart");
		CutNext();
		CutNext("bomb");
		Assert.Equal("0", Text("LifeCountGame"));
		Assert.Equal(0, PlayerPrefs.GetInt("life"));
		Assert.True(Get<AudioSource>("EffectLife").isPlaying);
		Assert.Equal("Game", Screens);
		// The fruits still in view right after the bomb are swiped, and the score staying at 1
		// shows they no longer count.
		List<GameObject> cleared = Tagged("fruit").Where(g => InView(g)).ToList();
		Assert.NotEmpty(cleared);
		foreach (GameObject fruit in cleared) Cut(fruit);
		Assert.Equal(1, Score);
		CutNext();
		Assert.Equal(2, Score);
		CutNext("bomb");
		Assert.Equal("Game Finish", Screens);
		Assert.False(Shown("SwordDefault"));
	}

	[Fact]
	public void RoundEndSavesABeatenRecordAndPaysGold()
	{
		// A saved record of 5 is beaten by reaching 15 cuts. The 90 s wait then runs out the round
		// clock.
		PlayerPrefs.SetInt("total", 5);
		int record = 0;
		// The handler is added before Start. GameTest sets this static event back to null, so no
		// handler from an earlier test runs.
		Control_Frukt.NewRecord += s => record = s;
		Start();
		Go("GoToStart");
		while (Score < 15) CutNext();
		int score = Score;
		Player.Wait(90);
		Assert.Equal("Game Finish", Screens);
		Assert.True(Shown("NewRecord"));
		Assert.False(Shown("SwordDefault"));
		Assert.Equal(score.ToString(), Text("FinishScore"));
		Assert.Equal(score, PlayerPrefs.GetInt("total"));
		Assert.Equal(score, record);
		// Gold paid is score / 10 rounded half up by integer division. For example, a score of 15
		// gives (15 + 5) / 10 = 2, and 14 gives 1.
		Assert.Equal((score + 5) / 10, PlayerPrefs.GetInt("money"));

		// Replay followed by Back ends a new round at 0. That round must neither change the saved
		// record nor show the new-record banner.
		Player.Press("Controls", "RePlay");
		Player.Back();
		Assert.Equal("Game Finish", Screens);
		Assert.False(Shown("NewRecord"));
		Assert.Equal(score, PlayerPrefs.GetInt("total"));
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void ReplayStartsAFreshRoundAndExitShowsTheMenu()
	{
		Start();
		Go("GoToStart");
		CutNext();
		Player.Back();
		// RePlay takes effect without a fade wait. The score must be 0 and the clock exactly 90 on
		// the same frame.
		Player.Press("Controls", "RePlay");
		Assert.Equal("Game", Screens);
		Assert.Equal("0", Text("Score"));
		Assert.Equal("90", Text("Time"));
		CutNext();
		Assert.Equal(1, Score);
		Player.Back();
		Go("ExitGame");
		Assert.Equal("MenuTab", Screens);
		Assert.Equal("musicMenu", Get<AudioSource>("MusicSource").clip.name);
		Assert.Equal("1", Text("Record"));
	}

	/// <summary>
	/// The 1 bax charge and 2 time charges saved here must survive presses in the menu, where
	/// power-ups do nothing.
	/// </summary>
	[Fact]
	public void PowerUpsWorkOnlyInARoundWithACharge()
	{
		PlayerPrefs.SetInt("bax", 1);
		PlayerPrefs.SetInt("time", 2);
		Start();
		Player.Press("Controls", "ClickMyBax");
		Player.Press("Controls", "ClickMyTime");
		Assert.Equal(1, PlayerPrefs.GetInt("bax"));
		Assert.Equal(2, PlayerPrefs.GetInt("time"));
		Go("GoToStart");
		Next();
		// The fruits whose Rigidbody is awake are the ones in flight. Each is expected to add one
		// point when bax is used.
		int flying = Tagged("fruit").Count(g => !g.GetComponent<Rigidbody>().IsSleeping());
		Player.Press("Controls", "ClickMyBax");
		Assert.Equal(flying, Score);
		Assert.Equal("0", Text("BaxCount"));
		Assert.True(Shown("EffectBax"));
		// With no bax charge left, a second press must add nothing.
		Player.Press("Controls", "ClickMyBax");
		Assert.Equal(flying, Score);

		MotionBlur blur = Get<MotionBlur>("Main Camera");
		// Two quick presses spend only one of the two time charges. They set time scale 0.5 with
		// blur, and both end between 11.8 s and 12.2 s of waiting.
		Player.Press("Controls", "ClickMyTime");
		Player.Press("Controls", "ClickMyTime");
		Assert.Equal("1", Text("TimeCount"));
		Assert.Equal(0.5f, Time.timeScale);
		Assert.True(blur.enabled);
		Player.Wait(11.8f);
		Assert.True(blur.enabled);
		Player.Wait(0.4f);
		Assert.False(blur.enabled);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void ShopSellsSwordsSkinsAndChargesForGold()
	{
		// Sword 4 is refused and stays closed. Sword 2, skin 2 and magic 1 together take 410 of
		// the 460 gold, leaving 50.
		PlayerPrefs.SetInt("money", 460);
		Start();
		Go("GoToShop");
		Assert.Equal("Shop", Screens);
		Assert.Equal("musicShop", Get<AudioSource>("MusicSource").clip.name);
		Player.Press("Controls", "ClickShopSlotSword4");
		Assert.Contains(Upward, t => t.text.StartsWith("Need more gold"));
		Assert.Equal("sword4Close", Sprite("SlotSword4"));
		Player.Press("Controls", "ClickShopSlotSword2");
		Assert.Contains(Upward, t => t.text.StartsWith("Well done"));
		Assert.Equal(new[] { "sword1Open", "sword2Selected" }, new[] { Sprite("SlotSword1"), Sprite("SlotSword2") });
		Player.Press("Controls", "GoToSkin");
		Assert.Equal("skinAc", Sprite("TabSkin"));
		Player.Press("Controls", "ClickShopSlotSkin2");
		Assert.Equal("skin2Selected", Sprite("SlotSkin2"));
		Player.Press("Controls", "GoToMagic");
		Player.Press("Controls", "ClickShopSlotMagic1");
		Assert.Equal("1", Text("BaxCount"));
		Assert.True(Shown("Quad_Bax"));
		Assert.Equal("50", Text("GoldApples"));
		Assert.Equal(50, PlayerPrefs.GetInt("money"));

		Go("ShopGoToMenu");
		Assert.Equal("MenuTab", Screens);
		Go("GoToStart");
		// A purchase also selects the item, so the next round shows the bought sword and skin
		// instead of the defaults.
		Assert.True(Shown("SwordJadiBlue") && !Shown("SwordDefault"));
		Assert.True(Shown("SkinBackground2") && !Shown("SkinBackground1"));
		Assert.Empty(EngineHost.errors);
	}

	[Fact]
	public void TutorialCutsAFruitAndRefreshes()
	{
		Start();
		Go("GoToTutorial");
		List<GameObject> fruits = EngineHost.scene.Where(g => g.GetComponent<FruitTutorial>() != null).ToList();
		Assert.Equal(3, fruits.Count);
		Vector3 p = Camera.main.WorldToScreenPoint(fruits[1].transform.position);
		// A 120-pixel swipe in 6 steps across the middle fruit must drop only that fruit's half.
		// Refresh must replace all three with new objects, and leaving must remove them.
		Player.Swipe(p.x - 60, p.y, p.x + 60, p.y, 6);
		Assert.True(fruits[1].GetComponent<FruitTutorial>().m_sideLeft.GetComponent<Rigidbody>().useGravity);
		Assert.False(fruits[0].GetComponent<FruitTutorial>().m_sideLeft.GetComponent<Rigidbody>().useGravity);
		Assert.NotNull(Get<AudioSource>("SplashFruit").lastOneShot);
		Player.Press("Controls", "ClickTutorialRefresh");
		List<GameObject> fresh = EngineHost.scene.Where(g => g.GetComponent<FruitTutorial>() != null).ToList();
		Assert.Equal(3, fresh.Count);
		Assert.Empty(fresh.Intersect(fruits));
		Go("TutorialGoToMenu");
		Assert.DoesNotContain(EngineHost.scene, g => g.GetComponent<FruitTutorial>() != null);
		Assert.Equal("MenuTab", Screens);
	}

	[Fact]
	public void BuyingGoldApplesAnswersUnpaidOrAddsGold()
	{
		Start();
		Go("GoToBuyApple");
		Assert.Equal("BuyApple", Screens);
		// With answerPaid false the purchase is logged as not owned and no gold is added. Once it
		// is true, Buy1 gives 1000 gold, consumes ga1 and sends a hit with transaction id ga1.
		Player.Press("Controls", "Buy1");
		Assert.True(Logged("You do not own product"));
		Assert.Equal("0", Text("GoldApples"));
		AndroidInAppPurchaseManager.answerPaid = true;
		Player.Press("Controls", "Buy1");
		Assert.Equal("1000", Text("GoldApples"));
		Assert.Equal(1000, PlayerPrefs.GetInt("money"));
		Assert.True(Logged("consume ga1 done"));
		Assert.Contains(AnalyticsServer.hits, h => h.ContainsKey("ti") && h["ti"] == "ga1");
		Go("BuyAppleGoToMenu");
		Assert.Equal("MenuTab", Screens);
	}

	[Fact]
	public void RemoveAdsAndRateUs()
	{
		Start();
		Player.Press("Controls", "ClickBuyAdMob");
		Assert.False(PlayerPrefs.HasKey("AdMob"));
		AndroidInAppPurchaseManager.answerPaid = true;
		Player.Press("Controls", "ClickBuyAdMob");
		// The default of 1 keeps a missing key from passing. Only a saved 0 counts.
		Assert.Equal(0, PlayerPrefs.GetInt("AdMob", 1));
		Player.Press("Controls", "GoToShowSite");
		Assert.True(Logged("AndroidRateUsPopUp: " + "https://rate.example/app/app-rate"));
		// The ad helpers are called directly and are expected to show the banner and exactly one
		// interstitial.
		ManagerMarker.f_AdMobStart();
		ManagerMarker.f_AdMobShow();
		ManagerMarker.f_InterstitionInit();
		ManagerMarker.f_InterstitionLoadAndShow();
		Assert.True(AndroidAdMobController.bannerVisible);
		Assert.Equal(1, AndroidAdMobController.interstitialShows);
	}

	[Fact]
	public void BackReturnsToTheMenuEndsARoundAndQuits()
	{
		Start();
		Go("GoToShop");
		// Back closes the shop and the tutorial (removing its fruits) and ends a round onto the
		// finish screen. From the menu it sends an "end" screen hit and quits after a delay: the
		// app has not quit at 1.1 s but has by 1.5 s.
		Player.Back();
		Assert.Equal("MenuTab", Screens);
		Go("GoToTutorial");
		Player.Back();
		Assert.Equal("MenuTab", Screens);
		Assert.DoesNotContain(EngineHost.scene, g => g.GetComponent<FruitTutorial>() != null);
		Go("GoToStart");
		Player.Back();
		Assert.Equal("Game Finish", Screens);
		Go("ExitGame");
		Player.Back();
		Assert.Equal("end", AnalyticsServer.hits.Last()["sc"]);
		Player.Wait(1.1f);
		Assert.False(EngineHost.quit);
		Player.Wait(0.4f);
		Assert.True(EngineHost.quit);
		Assert.Equal(new[] { 1 }, Appodeal.shown);
	}
}
