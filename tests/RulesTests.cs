/*
 * Checks the game's rules by driving a PlayTest session. Each test calls Start and moves the game
 * with Player (Frame, Wait, Press, Back) and helpers such as Go, CutNext, Cut, Tagged and Text. It
 * then compares the score, floating labels, launch timing, ad calls, stored data, audio sources,
 * fader screens and camera size against fixed expected values. Timing checks turn frame counts
 * into seconds by multiplying by Player.Step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AppodealAds.Unity.Api;
using UnityEngine;
using Xunit;

public class RulesTests : PlayTest
{
	/// <summary>
	/// Only r, g and b are compared, so a floating label still matches while its alpha changes.
	/// </summary>
	static bool SameRgb(Color a, Color b) { return a.r == b.r && a.g == b.g && a.b == b.b; }

	[Fact]
	public void QuickSlicesMakeCombosColouredByLength()
	{
		Start();
		Go("GoToStart");
		Player.Wait(80); // the last phase: many fruits in view
		var scores = new List<int>();
		// Each quick slice adds the current combo length, so the totals are running sums: 1,
		// 1+2=3, 3+3=6, 6+4=10, 10+5=15, 15+6=21.
		for (int i = 0; i < 6; i++) { CutNext(); scores.Add(Score); }
		Assert.Equal(new[] { 1, 3, 6, 10, 15, 21 }, scores);
		// The label colour is read as colours[n - 2]: combo 2 is green, 3 yellow, 4 magenta, and 5
		// and 6 both red.
		Color[] colours = { Color.green, Color.yellow, Color.magenta, Color.red, Color.red };
		for (int n = 2; n <= 6; n++)
			Assert.Contains(Upward, t => t.text == "Combo " + n && SameRgb(t.color, colours[n - 2]));
		// After a 1.2 s pause the combo has lapsed, so the next slice scores only 1 (21 + 1 = 22)
		// and its label takes the fruit's own m_colorTotal.
		Player.Wait(1.2f);
		GameObject fruit = CutNext();
		Assert.Equal(22, Score);
		Assert.Contains(Upward, t => t.text == "+ 1" && SameRgb(t.color, fruit.GetComponent<FruitData>().m_colorTotal));
		// The window runs from the previous slice: gaps of 0.6 s keep the combo past 1 s in all.
		for (int i = 0; i < 2; i++) { Player.Wait(0.6f); CutNext(); }
		// The two slices 0.6 s apart count as combo 2 and combo 3, so the score becomes 22 + 2 + 3
		// = 27.
		Assert.Equal(27, Score);
	}

	[Fact]
	public void LaunchGapsFollowTheRemainingTimeAndBombsPairAtTheEnd()
	{
		PlayerPrefs.SetInt("life", 1);
		Start();
		Go("GoToStart");
		var fruits = new List<int[]>(); // frame, phase of each launch
		var bombs = new List<int[]>();
		var pairs = new HashSet<int>();
		bool hit = false; // a bomb cut with a life in the last phase brings both bombs back
		// The loop runs 90 * 60 iterations and reads the Time text each frame to tag every launch
		// with its phase.
		for (int f = 0; f < 90 * 60; f++)
		{
			Player.Frame();
			int clock = int.Parse(Text("Time"));
			// Thresholds on the clock give the phase, for example 75 gives 0, 55 gives 1, 20 gives
			// 2 and 5 gives 3.
			int phase = clock >= 70 ? 0 : clock >= 40 ? 1 : clock >= 10 ? 2 : 3;
			// a launched fruit or bomb stands at y = -1 at the end of its launch frame
			if (!hit && Tagged("fruit").Any(g => g.transform.position.y == -1f)) fruits.Add(new[] { f, phase });
			int b = Tagged("bomb").Count(g => g.transform.position.y == -1f);
			if (b > 0) bombs.Add(new[] { f, phase });
			// Two bombs at y = -1 in one frame means a paired launch, and only the phase of that
			// pair is kept.
			if (b == 2) pairs.Add(phase);
			GameObject bomb = Tagged("bomb").FirstOrDefault(g => InView(g));
			// Only one bomb is cut, once the clock is below 8. Adding 4 to f shifts the later
			// frame indices, which only touches last-phase bomb entries, and their gaps are not
			// checked.
			if (!hit && clock < 8 && bomb != null) { hit = true; Cut(bomb); f += 4; }
		}
		// Each row holds the minimum and maximum seconds between fruit launches for phases 0 to 3.
		// A gap is judged by the phase of the earlier launch.
		float[,] fruitGaps = { { 0.4f, 1.3f }, { 0.3f, 1f }, { 0.1f, 0.5f }, { 0.01f, 0.4f } };
		float[,] bombGaps = { { 4, 6 }, { 4, 5 }, { 2, 3 } }; // in the last phase both bombs are often out
		// Launches are only seen once per frame, so each bound is widened by one and a half
		// frames.
		float tol = 1.5f * Player.Step;
		for (int i = 1; i < fruits.Count; i++)
		{
			int p = fruits[i - 1][1];
			Assert.InRange((fruits[i][0] - fruits[i - 1][0]) * Player.Step, fruitGaps[p, 0] - tol, fruitGaps[p, 1] + tol);
		}
		for (int i = 1; i < bombs.Count; i++)
		{
			int p = bombs[i - 1][1];
			// Phase 3 bomb gaps are skipped because the bombs there come in pairs or come back
			// early.
			if (p < 3) Assert.InRange((bombs[i][0] - bombs[i - 1][0]) * Player.Step, bombGaps[p, 0] - tol, bombGaps[p, 1] + tol);
		}
		// Distinct keeps first-seen order, so fruit launches must occur in all four phases, in
		// order.
		Assert.Equal(new[] { 0, 1, 2, 3 }, fruits.Select(l => l[1]).Distinct());
		// Paired bomb launches must happen in the last phase and in no other.
		Assert.Equal(new[] { 3 }, pairs);
	}

	[Fact]
	public void AdsAfterRoundTwoAndFiveThenTheCountRestarts()
	{
		Start();
		Go("GoToStart");
		var shown = new List<string>();
		for (int round = 1; round <= 10; round++)
		{
			// The value 128 is added to Appodeal.loaded before round 6, so it can appear among the
			// shown ads later.
			if (round == 6) Appodeal.loaded.Add(128);
			Player.Back();
			// Appodeal.shown builds up across rounds, and the list records its full contents after
			// each round.
			shown.Add(string.Join(" ", Appodeal.shown));
			Player.Press("Controls", "RePlay");
		}
		// Ads follow rounds 2 and 5. The count then restarts, so ads come again after round 7 (5 +
		// 2) and round 10 (5 + 5), and the last one is 128.
		Assert.Equal(new[] { "", "1", "1", "1", "1 1", "1 1", "1 1 1", "1 1 1", "1 1 1", "1 1 1 128" }, shown);
	}

	[Fact]
	public void DbKeepsTheBestRecordAddsGoldAndChargesAndKnowsItemStatus()
	{
		Start();
		db_fun db = Db;
		// f_Set_Total returns the new value only when it beats the stored best: 7 is kept, then 7
		// and 3 both return 0.
		Assert.Equal(new[] { 7, 0, 0 }, new[] { 7, 7, 3 }.Select(db.f_Set_Total));
		Assert.Equal(7, db.f_Get_Total());
		// f_Set_Money adds to the balance and returns it: 0 + 100 = 100, then 100 - 30 = 70.
		Assert.Equal(new[] { 100, 70 }, new[] { 100, -30 }.Select(db.f_Set_Money));
		// The result adds n to the stored life count: 2, then 2 + 0 = 2, then 2 - 1 = 1.
		Assert.Equal(new[] { 2, 2, 1 }, new[] { 2, 0, -1 }.Select(n => db.f_Set_KeyValue("life", n)));
		// f_CheckSkin returns 1 for a selected item, 0 for one bought but not selected, and -1 for
		// one not owned.
		Assert.Equal(new[] { 1, -1, 1, -1 }, new[] { "sword1", "sword6", "skin1", "skin3" }.Select(db.f_CheckSkin));
		db.f_BuySkin("sword5");
		Assert.Equal(0, db.f_CheckSkin("sword5"));
		db.f_SetSelectSkin("sword1", 0);
		Assert.Equal("sword1", db.f_GetActionSword()); // none selected: the first
		db.f_SetSelectSkin("sword5", 1);
		Assert.Equal("sword5", db.f_GetActionSword());
		Assert.Equal("skin1", db.f_GetActionSkinForBoy());
	}

	[Fact]
	public void ItemsGiveIconsAndPricesByKeyAndNothingForAnUnknownKey()
	{
		Start();
		ItemsObj items = Get<ItemsObj>("ItemsObj");
		// Asking for a price from the wrong category, or with an unknown key, gives 0.
		Assert.Equal(new[] { 250, 0 }, new[] { "sword3", "skin3" }.Select(items.f_GetPriceSword));
		Assert.Equal(new[] { 800, 0 }, new[] { "skin3", "sword3" }.Select(items.f_GetPriceSkina));
		Assert.Equal("", items.f_SetStatusSlotSword("nothing", true));
		Assert.Equal("", items.f_SetStatusSlotSkin("nothing", false));
		// The slot status is the key followed by Close, Open or Selected, and it stays Close until
		// the item is bought.
		Assert.Equal("sword3Close", items.f_SetStatusSlotSword("sword3", false));
		Db.f_BuySkin("sword3");
		Assert.Equal("sword3Open", items.f_SetStatusSlotSword("sword3", false));
		Assert.Equal("sword3Selected", items.f_SetStatusSlotSword("sword3", true));
		Assert.Equal(1, Db.f_CheckSkin("sword3"));
		// Refreshing a selected slot with false writes the item back to 0 in the db.
		Assert.Equal("sword3Open", items.f_SetStatusSlotSword("sword3", false)); // refreshed as not selected
		Assert.Equal(0, Db.f_CheckSkin("sword3"));
		// The game background is the selected skin's key followed by "Big".
		Assert.Equal("skin1Big", items.f_GetBackGraundForGame());
		Assert.Equal("skin3Selected", items.f_SetStatusSlotSkin("skin3", true));
		Assert.Equal("skin1Open", items.f_SetStatusSlotSkin("skin1", false));
		Assert.Equal("skin3Big", items.f_GetBackGraundForGame());
	}

	[Fact]
	public void AudioClampsVolumesAndDisabledSourcesStaySilent()
	{
		Start();
		Control_Audio audio = Get<Control_Audio>("ControlAudio");
		// GetVolume clamps to the range 0 to 1.
		Assert.Equal(new[] { 0f, 0.3f, 1f }, new[] { -0.2f, 0.3f, 1.4f }.Select(audio.GetVolume));
		audio.m_musicShop.m_volume = 1.4f;
		audio.f_playMusic(Enums.KeysAudio.musicShop);
		// The clamp also applies when music plays with a stored volume above 1.
		Assert.Equal(1f, audio.m_music.volume);

		audio.f_SetStatusMusic(false);
		audio.f_SetStatusSound(false);
		AudioSource[] effects = { audio.m_sound, audio.m_SectionFruit, audio.m_SwordWave, audio.m_SplashFruit, audio.m_effectLife };
		// Turning sound off disables each of the five effect sources.
		Assert.DoesNotContain(effects, s => s.enabled);
		audio.f_playMusic(Enums.KeysAudio.musicMenu);
		audio.f_playSound(Enums.KeysAudio.buttonBuyItem);
		audio.f_playEffectLife();
		Assert.False(audio.m_music.isPlaying);
		Assert.NotEqual("buttonBuyItem", audio.m_sound.lastOneShot.name);
		Assert.False(audio.m_effectLife.isPlaying);
		audio.f_SetStatusMusic(true);
		// Turning music back on starts playback again.
		Assert.True(audio.m_music.isPlaying);
	}

	[Fact]
	public void FaderDropsARequestWhileDarkeningAndTakesOneWhileClearing()
	{
		Start();
		GUITexture fader = Get<GUITexture>("Fader");
		// GoToTutorial is pressed one frame into the fade toward the shop, while the fader is
		// darkening, so the request is dropped.
		Player.Press("Controls", "GoToShop");
		Player.Frame();
		Player.Press("Controls", "GoToTutorial");
		Player.Wait(1.5f);
		Assert.Equal("Shop", Screens);
		Assert.True(fader.color.a < 0.01f);

		Player.Press("Controls", "ShopGoToMenu");
		while (Screens == "Shop") Player.Frame();
		Player.Wait(0.1f);
		Player.Press("Controls", "GoToTutorial");
		Player.Wait(1.5f);
		Assert.Equal("Tutorial", Screens);
	}

	[Fact]
	public void ShakeGrowsWithTheLevelAndEndsAtSizeOne()
	{
		Start();
		ShakeCamera shake = Get<ShakeCamera>("Controls");
		// Level 0 uses the same amplitude as level 4.
		float[] amplitude = { 0.015f, 0.005f, 0.008f, 0.011f, 0.015f }; // levels 0 to 4
		for (int level = 0; level <= 4; level++)
		{
			float lo = 1, hi = 1, a = amplitude[level];
			for (int i = 0; i < 30; i++)
			{
				shake.f_ShakeCamera(level);
				for (int f = 0; f < 5; f++)
				{
					Player.Frame();
					lo = Math.Min(lo, Camera.main.orthographicSize);
					hi = Math.Max(hi, Camera.main.orthographicSize);
				}
				// Every shake ends within five frames with the size back at exactly 1.
				Assert.Equal(1f, Camera.main.orthographicSize);
			}
			// For level 2 (a = 0.008), the lowest size must fall between 0.992 and 0.9952, and the
			// highest between about 1.00533 and 1.00888.
			Assert.InRange(lo, 1 - a - 1e-6f, 1 - 0.6f * a);
			Assert.InRange(hi, 1 + 0.6f * 1.11f * a, 1 + 1.11f * a + 1e-6f);
		}
	}
}
