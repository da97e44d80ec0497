// The game's scene, built in code from the project's classes and wired as Unity's inspector would
// (engine scenes are not written; missing art is a blank placeholder).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using com.playGenesis.VkUnityPlugin;

/// <summary>
/// Builds every scene object. The parent is set before localPosition, so x, y and z are relative to
/// the parent, since setting Unity's transform.parent keeps the world position. Callers add
/// components after this returns.
/// </summary>
public static class Scene
{
	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		if (tag != null) go.tag = tag;
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// A root object at the origin, registered with EngineHost.Prefab. Fruit and the bomb then move
	/// theirs to (0, -3, -6), the spot where BombData.Park also leaves a spent bomb.
	/// </summary>
	static GameObject Prefab(string name, string tag = null)
	{
		GameObject go = Obj(name, null, 0, 0, 0, tag);
		EngineHost.Prefab(go);
		return go;
	}

	/// <summary>
	/// Text defaults to empty. Player.Look skips a TextMesh with empty text, so such a label
	/// appears in look output only once the game writes to it.
	/// </summary>
	static TextMesh Text(string name, GameObject parent, string text = "")
	{
		TextMesh t = Obj(name, parent).AddComponent<TextMesh>();
		t.text = text;
		return t;
	}

	/// <summary>
	/// With no sprite name, SetSprite is not called and the game is left to set the icon's sprite.
	/// </summary>
	static tk2dSprite Icon(string name, GameObject parent, string sprite = null)
	{
		tk2dSprite s = Obj(name, parent).AddComponent<tk2dSprite>();
		if (sprite != null) s.SetSprite(sprite);
		return s;
	}

	/// <summary>
	/// Volume defaults to 1 and loop to off. In Build only the three music tracks pass 0.8 and
	/// true.
	/// </summary>
	static AudioResourse Res(string clip, float volume = 1f, bool loop = false)
	{
		return new AudioResourse { m_clip = new AudioClip(clip), m_volume = volume, m_isLoop = loop };
	}

	static AudioSource Source(string name, GameObject parent)
	{
		return Obj(name, parent).AddComponent<AudioSource>();
	}

	// A blank effect: nothing to draw.
	static GameObject Effect(string name)
	{
		return Prefab(name);
	}

	/// <summary>
	/// A wall splat prefab with a Renderer next to its Splat component, built fresh for each fruit
	/// that calls this.
	/// </summary>
	static GameObject SplatPrefab(string name)
	{
		GameObject go = Prefab(name);
		go.AddComponent<Renderer>();
		go.AddComponent<Splat>();
		return go;
	}

	// A launched fruit rises into the screen and falls back within its 2.3 s.
	public const float FruitMass = 0.036f;

	/// <summary>
	/// One fruit prefab, tagged fruit so Player.Look lists it when on screen. Its colour serves
	/// both as the whole fruit's colour and as the wall splat colour, and level goes to FruitData
	/// as the sound level.
	/// </summary>
	static GameObject Fruit(string name, Color color, int level)
	{
		GameObject go = Prefab(name, "fruit");
		go.transform.localPosition = new Vector3(0, -3, -6);
		Rigidbody rb = go.AddComponent<Rigidbody>();
		rb.mass = FruitMass;
		go.AddComponent<SphereCollider>().radius = 0.12f;
		FruitData f = go.AddComponent<FruitData>();
		f.m_sideLeft = Half(go, -1).AddComponent<FruitPart>();
		f.m_sideRight = Half(go, 1).AddComponent<FruitPart>();
		f.m_colorTotal = color;
		f.wallSplatColor = color;
		f.m_levelFruitForSound = level;
		// Each fruit gets its own SquishDust, SquishSplash and Splat prefabs, because every call
		// to Effect and SplatPrefab makes a new object.
		f.squishDust = Effect("SquishDust");
		f.squishSplash = Effect("SquishSplash");
		f.wallSplatPrefab = SplatPrefab("Splat");
		return go;
	}

	/// <summary>
	/// Only the sign of side matters for the name. For the fruit Apple, side -1 gives AppleLeft at
	/// local x -0.03 facing -x, and side 1 gives AppleRight at +0.03 facing +x.
	/// </summary>
	static GameObject Half(GameObject fruit, float side)
	{
		GameObject half = Obj(fruit.name + (side < 0 ? "Left" : "Right"), fruit, side * 0.03f);
		half.transform.forward = new Vector3(side, 0, 0);
		return half;
	}

	/// <summary>
	/// Unlike Fruit, the whole has no Rigidbody, colour or level, and its collider is larger, 0.15
	/// against 0.12. Its halves are plain objects without FruitPart, and each gets a Rigidbody with
	/// gravity off.
	/// </summary>
	static GameObject TutorialFruit(string name)
	{
		GameObject go = Prefab(name, "fruit");
		go.AddComponent<SphereCollider>().radius = 0.15f;
		FruitTutorial f = go.AddComponent<FruitTutorial>();
		f.m_sideLeft = Half(go, -1);
		f.m_sideRight = Half(go, 1);
		foreach (GameObject half in new[] { f.m_sideLeft, f.m_sideRight })
			half.AddComponent<Rigidbody>().useGravity = false;
		f.squishDust = Effect("SquishDust");
		f.squishSplash = Effect("SquishSplash");
		f.wallSplatPrefab = SplatPrefab("Splat");
		return go;
	}

	/// <summary>
	/// A prefab for one of the Quad_ items, with a mass of 0.05, heavier than a fruit's 0.036.
	/// </summary>
	static GameObject Magic(string name)
	{
		GameObject go = Prefab(name);
		go.AddComponent<Rigidbody>().mass = 0.05f;
		go.AddComponent<MoveBuyMagic>();
		return go;
	}

	static GameObject Sword(string name)
	{
		// The TrailRenderer is added before Blade because Blade's Awake fetches it with
		// GetComponent. Blade's Awake also finds Control_Audio by the controlAudio tag, so swords
		// must be built after the audio object.
		GameObject go = Prefab(name);
		go.AddComponent<TrailRenderer>();
		Blade b = go.AddComponent<Blade>();
		b.m_soundWave = Res("swordWave");
		b.m_soundSection = Res("sectionFruit");
		return go;
	}

	/// <summary>
	/// Parallel arrays: s_colors[i] is the colour of fruit s_fruits[i]. Both need eight entries for
	/// the loops in Build.
	/// </summary>
	static readonly string[] s_fruits = { "Apple", "Ananas", "Banan", "Cocos", "Orange", "Strawberries", "Millon", "Limon" };
	static readonly Color[] s_colors = { Color.red, Color.yellow, Color.yellow, Color.white, new Color(1, 0.5f, 0), Color.red, Color.green, Color.yellow };

	/// <summary>
	/// Build is handed to EngineHost.Load rather than run here. Program calls this once, before the
	/// first frame.
	/// </summary>
	public static void Load()
	{
		EngineHost.Load(Build);
	}

	/// <summary>
	/// Builds in dependency order. The audio and controls objects come first, because Blade and
	/// BombData find Control_Audio and Control_Frukt by their tags when they wake. Then come the
	/// menu, the game screen, the swords and the shop data. The VK screens are built last, since
	/// they need the menu tabs and db_fun.
	/// </summary>
	static void Build()
	{
		// Tagged MainCamera so that Camera.main, which Player.Look uses for screen positions,
		// finds this camera.
		GameObject camera = Obj("Main Camera", null, 0, 0, -20, "MainCamera");
		camera.AddComponent<Camera>().orthographicSize = 1;
		// The motion blur starts disabled and is handed to Control_Frukt as frukt.motionBlur.
		MotionBlur blur = camera.AddComponent<MotionBlur>();
		blur.enabled = false;

		GAB gab = Obj("GAB").AddComponent<GAB>();
		gab.m_idAppAnalitics = "UA-XXXXXXXX-X";
		gab.m_version = "0.0.1";
		gab.m_bundleIdentifier = "free.ninja.cut.fruit";

		// Audio
		GameObject audio = Obj("ControlAudio", null, 0, 0, 0, "controlAudio");
		// The controlAudio tag is the one Blade, BombData and db_fun search for to reach this
		// Control_Audio.
		Control_Audio ca = audio.AddComponent<Control_Audio>();
		ca.m_music = Source("MusicSource", audio);
		ca.m_sound = Source("SoundSource", audio);
		ca.m_SectionFruit = Source("SectionFruit", audio);
		ca.m_SwordWave = Source("SwordWave", audio);
		ca.m_SplashFruit = Source("SplashFruit", audio);
		ca.m_effectLife = Source("EffectLife", audio);
		ca.m_effectLife.clip = new AudioClip("life");
		// Only the music tracks loop, at 0.8 volume. The button sounds take Res's defaults.
		ca.m_musicMenu = Res("musicMenu", 0.8f, true);
		ca.m_musicShop = Res("musicShop", 0.8f, true);
		ca.m_musicBoy = Res("musicBoy", 0.8f, true);
		ca.m_buttonClick = Res("buttonClick");
		ca.m_buttonSelected = Res("buttonSelected");
		ca.m_buttonBuyItem = Res("buttonBuyItem");

		// Controls
		GameObject controls = Obj("Controls", null, 0, 0, 0, "controls");
		// All these components share the one object tagged controls. db_fun's Awake reads MyKeys
		// from this same object, so MyKeys is added before db_fun.
		MyKeys keys = controls.AddComponent<MyKeys>();
		controls.AddComponent<db_fun>();
		Control_View view = controls.AddComponent<Control_View>();
		Control_Frukt frukt = controls.AddComponent<Control_Frukt>();
		Control_UpwardText upward = controls.AddComponent<Control_UpwardText>();
		Control_Tutorial tutorial = controls.AddComponent<Control_Tutorial>();
		Control_MyMagic magic = controls.AddComponent<Control_MyMagic>();
		controls.AddComponent<ShakeCamera>();
		BackGraundFinish finish = controls.AddComponent<BackGraundFinish>();
		controls.AddComponent<ManagerMarker>();

		GameObject fader = Obj("Fader");
		// The fader starts fully transparent, and curve2 runs linearly from 0 to 1. Control_View
		// and Control_Frukt share this one SceneFadeInOut.
		fader.AddComponent<GUITexture>().color = Color.clear;
		SceneFadeInOut sfio = fader.AddComponent<SceneFadeInOut>();
		sfio.curve2 = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
		view.m_sfio = sfio;
		frukt.m_sfio = sfio;

		// Menu
		view.backGraudMenu = Icon("BackgroundMenu", null, "bgMenu");
		GameObject menu = Obj("Menu", null, 0, 0, -8);
		menu.AddComponent<NavigatedtoMenuEvent>();
		view.obj_menu = menu;
		view.m_animeSword = Obj("AnimeSword", menu).AddComponent<tk2dSpriteAnimator>();
		view.menuTop_music = Icon("Music", menu);
		view.menuTop_sound = Icon("Sound", menu);
		view.textTotal = Text("Record", menu).gameObject;
		view.textMoney = Text("GoldApples", menu).gameObject;

		GameObject tab = Obj("MenuTab", menu);
		view.obj_menuTab = tab;
		var menutab = new List<GameObject>();
		// The tabs start inactive. Their order matters because BuildVk reaches the VkFriends tab
		// as menutab[3].
		foreach (string item in new[] { "Play", "Shop", "Tutorial", "VkFriends", "VkGroups" })
			menutab.Add(Obj(item, tab, 0, 0, 0, null, false));

		GameObject shop = Obj("Shop", menu, 0, 0, 0, null, false);
		view.obj_menuShop = shop;
		view.ShopTab_swords = Icon("TabSwords", shop);
		view.ShopTab_skin = Icon("TabSkin", shop);
		view.ShopTab_magic = Icon("TabMagic", shop);
		GameObject swords = Obj("SlotsSwords", shop);
		view.shopSlots_swords = swords;
		view.ShopSlotSwordIcon1 = Icon("SlotSword1", swords);
		view.ShopSlotSwordIcon2 = Icon("SlotSword2", swords);
		view.ShopSlotSwordIcon3 = Icon("SlotSword3", swords);
		view.ShopSlotSwordIcon4 = Icon("SlotSword4", swords);
		view.ShopSlotSwordIcon5 = Icon("SlotSword5", swords);
		view.ShopSlotSwordIcon6 = Icon("SlotSword6", swords);
		GameObject skins = Obj("SlotsSkin", shop);
		view.shopSlots_skin = skins;
		view.ShopSlotSkinIcon1 = Icon("SlotSkin1", skins);
		view.ShopSlotSkinIcon2 = Icon("SlotSkin2", skins);
		view.ShopSlotSkinIcon3 = Icon("SlotSkin3", skins);
		GameObject slotsMagic = Obj("SlotsMagic", shop);
		view.shopSlots_magin = slotsMagic;
		magic.m_textLife = Text("LifeCount", slotsMagic);

		view.obj_menuTutorial = Obj("Tutorial", menu, 0, 0, 0, null, false);
		view.obj_menuBuyApple = Obj("BuyApple", menu, 0, 0, 0, null, false);

		view.Quad_Bax = Magic("Quad_Bax");
		view.Quad_Time = Magic("Quad_Time");
		view.Quad_Life = Magic("Quad_Life");

		// Game screen
		GameObject game = Obj("Game", null, 0, 0, -7, null, false);
		view.obj_game = game;
		// The score label starts at "0", while the time label starts empty.
		frukt.m_view_total = Text("Score", game, "0");
		frukt.m_view_time = Text("Time", game);
		frukt.m_backgraundTime = Obj("TimeIndicator", game, 0, 0, 0, null, false);
		magic.m_textbax = Text("BaxCount", game);
		magic.m_textTime = Text("TimeCount", game);
		magic.m_textLifeBoy = Text("LifeCountGame", game);
		frukt.motionBlur = blur;
		frukt.m_effectBax = Effect("EffectBax");
		frukt.m_effectLife = Effect("EffectLife");
		frukt.m_effectTime = Effect("EffectTime");
		frukt.soundSplash1 = Res("splash1");
		frukt.soundSplash2 = Res("splash2");
		frukt.soundSplash3 = Res("splash3");
		frukt.soundSplash4 = Res("splash4");
		GameObject[] fruits = new GameObject[8];
		// Levels cycle from 1 to 4 by i % 4 + 1. Apple gets 1, Ananas 2, Banan 3, Cocos 4, and
		// Orange starts again at 1, so Limon, at index 7, gets 4.
		for (int i = 0; i < 8; i++) fruits[i] = Fruit(s_fruits[i], s_colors[i], i % 4 + 1);
		frukt.m_apple = fruits[0]; frukt.m_Ananas = fruits[1]; frukt.m_banan = fruits[2]; frukt.m_cocos = fruits[3];
		frukt.m_orange = fruits[4]; frukt.m_strawberries = fruits[5]; frukt.m_millon = fruits[6]; frukt.m_limon = fruits[7];
		// The bomb matches a fruit's parking spot, mass and collider radius. Its bomb tag lets
		// Player.Look list it.
		GameObject bomb = Prefab("Bomb", "bomb");
		bomb.transform.localPosition = new Vector3(0, -3, -6);
		bomb.AddComponent<Rigidbody>().mass = FruitMass;
		bomb.AddComponent<SphereCollider>().radius = 0.12f;
		// The AudioSource is added before BombData, whose Awake fetches it. BombData's Awake also
		// finds the controls and controlAudio objects, both built above.
		bomb.AddComponent<AudioSource>().clip = new AudioClip("bomb");
		bomb.AddComponent<BombData>();
		frukt.m_bomb = bomb;

		// The finish screen is a child of the game screen and stays hidden until
		// BackGraundFinish.f_FinishShow activates it and sets whether NewRecord shows.
		GameObject finishScreen = Obj("Finish", game, 0, 0, -1, null, false);
		finish.m_finish = finishScreen;
		finish.m_textTotal = Text("FinishScore", finishScreen);
		finish.m_newRecord = Text("NewRecord", finishScreen, "New record!").gameObject;

		// The floating score text prefab has a TextMesh and a Rigidbody with gravity off.
		GameObject text = Prefab("UpwardText");
		text.AddComponent<TextMesh>();
		text.AddComponent<Rigidbody>().useGravity = false;
		text.AddComponent<UpwardText>();
		upward.m_upwardText_Prefab = text;

		GameObject[] tfruits = new GameObject[8];
		// Tutorial copies share the fruit order and take the fruit's name after Tutorial, as in
		// TutorialApple.
		for (int i = 0; i < 8; i++) tfruits[i] = TutorialFruit("Tutorial" + s_fruits[i]);
		tutorial.m_apple = tfruits[0]; tutorial.m_Ananas = tfruits[1]; tutorial.m_banan = tfruits[2]; tutorial.m_cocos = tfruits[3];
		tutorial.m_orange = tfruits[4]; tutorial.m_strawberries = tfruits[5]; tutorial.m_millon = tfruits[6]; tutorial.m_limon = tfruits[7];

		// Swords and the shop's items
		Control_Swords cs = Obj("Swords", null, 0, 0, -15, "dataSwords").AddComponent<Control_Swords>();
		cs.m_myKeys = keys;
		cs._swordDefault = Sword("SwordDefault");
		cs._swordJadiBlue = Sword("SwordJadiBlue");
		cs._swordJadiGreen = Sword("SwordJadiGreen");
		cs._swordJadiRed = Sword("SwordJadiRed");
		cs._swordFire = Sword("SwordFire");
		cs._swordBlackWidow = Sword("SwordBlackWidow");

		ItemsObj items = Obj("ItemsObj", null, 0, 0, 0, "itemsObj").AddComponent<ItemsObj>();
		items.bgSkinForBoy1 = Icon("SkinBackground1", game, "bgSkin1");
		items.bgSkinForBoy2 = Icon("SkinBackground2", game, "bgSkin2");
		items.bgSkinForBoy3 = Icon("SkinBackground3", game, "bgSkin3");
		items.m_dataSwords = new List<DataSwords>();
		// Prices follow the key's number: sword1 is free and sword6 costs 2000. For example, i = 3
		// gives key sword3 at price 250 with icons sword3Close, sword3Open and sword3Selected.
		int[] swordPrices = { 0, 100, 250, 500, 1000, 2000 };
		for (int i = 1; i <= 6; i++)
			items.m_dataSwords.Add(new DataSwords { m_keyID = "sword" + i, m_price = swordPrices[i - 1],
				m_iconClose = "sword" + i + "Close", m_iconOpen = "sword" + i + "Open", m_iconSelected = "sword" + i + "Selected" });
		items.m_dataSkin = new List<DataSkin>();
		// Skins follow the same pattern, with an extra big icon. For example, i = 2 gives skin2 at
		// 300 with icon skin2Big.
		int[] skinPrices = { 0, 300, 800 };
		for (int i = 1; i <= 3; i++)
			items.m_dataSkin.Add(new DataSkin { m_keyID = "skin" + i, m_price = skinPrices[i - 1],
				m_iconClose = "skin" + i + "Close", m_iconOpen = "skin" + i + "Open", m_iconSelected = "skin" + i + "Selected", m_iconBig = "skin" + i + "Big" });

		// db_fun is taken from the controls object, where it was added above.
		BuildVk(menu, menutab.ToArray(), controls.GetComponent<db_fun>());
	}

	// The VK screens, shown for a Russian system language.
	static void BuildVk(GameObject menu, GameObject[] menutab, db_fun db)
	{
		Obj("VkApi").AddComponent<VkApi>();
		GameObject vkmain = Obj("VkMain", menu, 0, 0, 0, null, false);
		// LoginMotivation sits on an active child of the menu, while its motivation panel starts
		// inactive. It is given the menu tabs and vkmain.
		LoginMotivation motivation = Obj("LoginMotivation", menu).AddComponent<LoginMotivation>();
		motivation.VkLoginMotivationPanel = Obj("VkLoginMotivationPanel", menu, 0, 0, 0, null, false).AddComponent<ShowPanel>();
		Text("MotivationText", motivation.VkLoginMotivationPanel.gameObject, "Войди через ВКонтакте");
		motivation.menutab = menutab;
		motivation.vkmain = vkmain;

		VkMainController vk = vkmain.AddComponent<VkMainController>();
		GameObject user = Obj("CurrentUserPanel", vkmain, 0, 0, 0, null, false);
		user.AddComponent<ShowPanel>();
		// CurrentUserPanelLogic.SetUp writes the user's trimmed name into this label.
		user.AddComponent<CurrentUserPanelLogic>().UserName = Text("UserName", user);
		vk.CurrentUserPanel = user;
		GameObject groups = Obj("GroupsPanel", vkmain, 0, 0, 0, null, false);
		groups.AddComponent<ShowPanel>();
		vk.GroupsPanel = groups;
		VkGroupsLogic gl = groups.AddComponent<VkGroupsLogic>();
		gl.FruitBtn = Obj("FruitGroupButton", groups);
		Text("FruitGroupText", gl.FruitBtn, "ВСТУПИТЬ");
		gl.VkGamesBtn = Obj("VkGamesButton", groups);
		Text("VkGamesText", gl.VkGamesBtn, "ВСТУПИТЬ");
		vk.Apples = Text("VkApples", vkmain);
		vk.Score = Text("VkScore", vkmain);
		vk.Repost = Obj("Repost", vkmain, 0, 0, 0, null, false);
		vk.Db = db;

		Obj("LoginButton", vkmain).AddComponent<LoginButtonController>();
		Obj("LogoutButton", vkmain).AddComponent<LogoutButtonController>();
		GameObject window = Obj("VkLoginWindow", vkmain);
		window.AddComponent<LoginPanelColse>();
		Text("LoginWindowText", window, "Вход ВКонтакте");
		// The cancel button is nested two levels down, in VkLoginWindow's WindowPanel.
		Obj("CancelButton", Obj("WindowPanel", window)).AddComponent<VKLoginWindowCanceButton>();

		GameObject dialog = Obj("FriendInviteDialog", vkmain, 0, 0, 0, null, false);
		GameObject panel = Obj("FriendPanel", dialog);
		FriendPanelManager fpm = panel.AddComponent<FriendPanelManager>();
		// CardsParent is the panel itself, so PopulateCards places each friend card under
		// FriendPanel.
		fpm.CardsParent = panel.transform;
		// PopulateCards puts this sprite on every new card's Image.
		fpm.uknownUserPhoto = new Sprite { name = "unknownUser", texture = new Texture2D(200, 200) };
		// The card prefab carries both the Image and the InviteLogic that PopulateCards reads with
		// GetComponent on each copy.
		GameObject card = Prefab("FriendCard");
		card.AddComponent<Image>();
		card.AddComponent<InviteLogic>();
		fpm.CardPrefab = card;
		// menutab[3] is the VkFriends tab from the list built in Build. Its OpenFriendPanel is
		// given the invite dialog.
		menutab[3].AddComponent<OpenFriendPanel>().friendInviteDialog = dialog;
	}
}
