/*
 * Drives the main menu, its sub-screens (shop, tutorial, apple purchase) and the switch into and
 * out of gameplay, with the current screen held in m_viewState. Awake looks up sibling
 * controllers, which Start and every click handler then rely on. Most screen changes take two
 * steps: a click method passes the scene fader the name of the matching _END method and this
 * object, and that _END method toggles panels, sets the state and plays audio. Shop clicks read
 * ownership and money through db_fun, spend money and redraw slot icons. The Back key returns to
 * the menu, or from the menu starts a timed quit.
 */
using UnityEngine;
using System;
using System.Collections;
using AppodealAds.Unity.Api;

public class Control_View : MonoBehaviour {

    public bool _isGoogle = true;

	//BackGraund for menu
	public tk2dSprite backGraudMenu;


	//main canvas
	public GameObject obj_game;
	public GameObject obj_rateUs;
	public GameObject obj_menu;
	public GameObject obj_menuDown;
	public tk2dSpriteAnimator m_animeSword;

    //for game
    public GameObject Quad_Bax;
    public GameObject Quad_Time;
    public GameObject Quad_Life;



	//menu top
	public GameObject obj_menuTop;
	public tk2dSprite menuTop_audioBg;
	public tk2dSprite menuTop_music;
	public tk2dSprite menuTop_sound;
		public tk2dSprite menuTop_admob;
	public GameObject textTotal;
	private TextMesh m_textTotal;
	public GameObject textMoney;
	private TextMesh m_textMoney;
	//menu tab
	public GameObject obj_menuTab;
	public tk2dSprite buyApple;
	//menu Shop
	public GameObject obj_menuShop;
	public tk2dSprite ShopTab_swords;
	public tk2dSprite ShopTab_skin;
	public tk2dSprite ShopTab_magic;
	public GameObject shopSlots_swords;
	public tk2dSprite ShopSlotSwordIcon1;
	public tk2dSprite ShopSlotSwordIcon2;
	public tk2dSprite ShopSlotSwordIcon3;
    public tk2dSprite ShopSlotSwordIcon4;
    public tk2dSprite ShopSlotSwordIcon5;
    public tk2dSprite ShopSlotSwordIcon6;
	public GameObject shopSlots_skin;
	public tk2dSprite ShopSlotSkinIcon1;
	public tk2dSprite ShopSlotSkinIcon2;
	public tk2dSprite ShopSlotSkinIcon3;
	public GameObject shopSlots_magin;
	//menu Tutorial
	public GameObject obj_menuTutorial;
	public tk2dSprite TutorialRefresh;
	//menuBayApple
	public GameObject obj_menuBuyApple;
	//prefab сцена фейдер
	public SceneFadeInOut m_sfio;
	//класс itemsoobj
	private ItemsObj m_itemsObj;
	//class UpwardText
	private  Control_UpwardText m_controlUpwardText;
	//class Control_Frukt
	private Control_Frukt m_controlFrukt;
	//class Control_Audio
	private Control_Audio m_controlAudio;
	//class Control_Tutorial
	private Control_Tutorial m_controlTutorial;
	//db
	public db_fun m_dbFun;
	//my magic
	private Control_MyMagic m_contrMyMagic;
		

	//state game
	private Enums.ViewState m_viewState = Enums.ViewState.menu;

	//variblae exit
	private bool exitApp;
	/// <summary>
	/// Seconds that pass between Back on the menu and Application.Quit; Update counts this down
	/// only after exitApp is set.
	/// </summary>
	private float timeExit =1.3f;
	/// <summary>
	/// Static, so one count is shared by every instance of this class.
	/// </summary>
	private static int exitFrames = 0;



	/// <summary>
	/// Three controllers come from the object tagged controls, audio and item data come from their
	/// own tagged objects, and db_fun and Control_MyMagic come from this object. If a tag finds no
	/// object, the chained GetComponent call throws here.
	/// </summary>
	void Awake(){
		//получаем все ссылки нужных скриптов
		m_controlUpwardText = GameObject.FindGameObjectWithTag("controls").GetComponent<Control_UpwardText>();
		m_controlFrukt = GameObject.FindGameObjectWithTag("controls").GetComponent<Control_Frukt>();
		m_controlAudio = GameObject.FindGameObjectWithTag("controlAudio").GetComponent<Control_Audio>();
		m_controlTutorial = GameObject.FindGameObjectWithTag("controls").GetComponent<Control_Tutorial>();
		m_itemsObj = GameObject.FindGameObjectWithTag("itemsObj").GetComponent<ItemsObj>();
		m_dbFun = this.GetComponent<db_fun>();
		m_contrMyMagic = this.GetComponent<Control_MyMagic>();
		//текстовые объекты
		m_textMoney = textMoney.GetComponent<TextMesh>();
		m_textTotal = textTotal.GetComponent<TextMesh>();
	}



	// Use this for initialization
	void Start () {
		// Builds the first menu view from stored data: best total, money and the audio toggle
		// sprites. It starts the idle sword loop, shows the menu tab, selects the swords shop tab
		// and highlights the stored sword and skin; GoToMenu and GoToSwords also each play the
		// click sound here.
		GAB.f_Track_Session(true);
		RefreshTotalText();
		f_RefreshMoneyText();
		CheckStatusMusic();
		CheckStatusSound();
		StartCoroutine("AnimeSword");
		GoToMenu();
		GoToSwords();
		LoadSelectedObjShop();
	}
	// Update is called once per frame
	void Update () {
		//указываем выполнение по нажатию кнопки "Back"
		if (Input.GetKeyDown (KeyCode.Escape)) {
			// From the shop, tutorial or buy-apple screens, Back returns to the menu at once
			// without the fader, hiding tutorial fruit on the way. During play or in state none it
			// does nothing.
			if (m_viewState == Enums.ViewState.menu) {
							GAB.f_Track_Session(false);
							exitApp = true;
			} else if (m_viewState != Enums.ViewState.none && m_viewState != Enums.ViewState.startGame) {
							m_controlTutorial.f_HideFruit ();
							GoToMenu ();
			}
		} else if (exitApp) {
			//показываем рекламу и после timeExit секунд выходим
			if (exitFrames == 0) {
				// exitFrames makes the ad show only on the first frame of the quit sequence.
				Appodeal.show(Control_Frukt.AdInterstitial);
			}
			// Because this branch is an else-if, the countdown skips any frame on which Escape is
			// pressed. At 60 frames per second, 1.3 seconds runs out on about the 79th frame.
			exitFrames++;
			timeExit -= Time.deltaTime;
			if (timeExit < 0f) {
				Application.Quit();
			}
		}
	}

	public void CheckAdMob(bool _ShowAdMob){
	}

//---------------<Функции класса>-------------------

	private void LoadSelectedObjShop(){
		// Each UpdateSlot method marks the slot whose key equals the given key and unmarks the
		// others.
		UpdateSlotSkin(m_dbFun.f_GetActionSkinForBoy());
		UpdateSlotSwords(m_dbFun.f_GetActionSword());

	}

	void RefreshTotalText () {
		m_textTotal.text = m_dbFun.f_Get_Total().ToString();
	}

	public void  f_RefreshMoneyText () {
		m_textMoney.text =m_dbFun.f_Get_Money().ToString();
	}

	//Проверяем какой статус будет у обьекта музыки
	public void CheckStatusMusic(){
		// Reads the stored music flag without changing it; ClickMusic below toggles the flag
		// instead and draws the value that f_SetClick_MusicOrSound returns.
		if (m_dbFun.f_Get_MusicOrSound (m_dbFun.m_keys.k_music)) {
			menuTop_music.SetSprite("musicOn");
		} else {
			menuTop_music.SetSprite("musicOff");
		}
	}
	//Проверяем какой статус будет у обьекта звука
	public void CheckStatusSound(){
		if (m_dbFun.f_Get_MusicOrSound (m_dbFun.m_keys.k_sound)) {
			menuTop_sound.SetSprite("soundOn");
		} else {
			menuTop_sound.SetSprite("soundOff");
		}
	}
	//при клике на кнопку , которая отвечает за отоброжения музыки
	public void ClickMusic(){
		if (m_dbFun.f_SetClick_MusicOrSound (m_dbFun.m_keys.k_music)) {
			menuTop_music.SetSprite("musicOn");
		} else {
			menuTop_music.SetSprite("musicOff");
		}
	}
	//при клике на кнопку , которая отвечает за отоброжения звука
	public void ClickSound(){
		if (m_dbFun.f_SetClick_MusicOrSound (m_dbFun.m_keys.k_sound)) {
			menuTop_sound.SetSprite("soundOn");
		} else {
			menuTop_sound.SetSprite("soundOff");
		}
	}


	//музыка 
	private void PlayMusic(Enums.KeysAudio _key){
		m_controlAudio.f_playMusic(_key);
	}

	//Звуки при кликах
	private void PlaySound(Enums.KeysAudio _key){
		m_controlAudio.f_playSound(_key);
	}

	/// <summary>
	/// Runs endlessly, playing the sword animation after a random pause of 2.1 to 5.5 seconds. It
	/// is started by name so that StopCoroutine with the same string in GoToStart_END can end it.
	/// </summary>
	IEnumerator AnimeSword(){
		while(true){
			yield return new WaitForSeconds(UnityEngine.Random.Range(2.1f,5.5f));
			m_animeSword.Play();
		}
	}
//----------------<Переход лмежду вьюхами>-------------------
	
	//Идем в меню
	public void GoToMenuFromGame(){
        // Return path from gameplay. Unlike GoToMenu, it hides the game root and shows the menu
        // root and background again, refreshes money and best total, and restarts the sword loop;
        // it leaves the sub-panels as GoToStart_END left them.
        GAB.f_Track_ScreenCur(GAB.AppScreens.Default);
		Invoke("LOADINTER", 2.1f);
		m_viewState = Enums.ViewState.menu;
		f_RefreshMoneyText();
		obj_game.SetActive(false);
		backGraudMenu.gameObject.SetActive(true);
		obj_menu.SetActive(true);
		PlayMusic(Enums.KeysAudio.musicMenu);
		StartCoroutine("AnimeSword");
		RefreshTotalText ();
	}
    void LOADINTER(){
    }
	/// <summary>
	/// Shows only the menu tab among the sub-panels and does not activate obj_menu itself, so that
	/// root must already be visible.
	/// </summary>
	public void GoToMenu(){
		GAB.f_Track_ScreenCur(GAB.AppScreens.Default);
		m_viewState = Enums.ViewState.menu;
		obj_menuShop.SetActive(false);
		obj_menuTutorial.SetActive(false);
		obj_menuBuyApple.SetActive(false);
		obj_menuTab.SetActive(true);
		PlaySound (Enums.KeysAudio.buttonClick);
		PlayMusic (Enums.KeysAudio.musicMenu);
	}
	
	//запускаем  игру 
	private void GoToStart(){
		m_sfio.f_ScenaFader("GoToStart_END",this.gameObject);
	}
	/// <summary>
	/// Setting startGame makes the Back key do nothing and is the condition that ClickMyBax and
	/// ClickMyTime check. Control_Frukt starts the round, and the menu's sword loop stops.
	/// </summary>
	private void GoToStart_END(){
        GAB.f_Track_ScreenCur(GAB.AppScreens.Game);
		m_viewState = Enums.ViewState.startGame;
		obj_menu.SetActive(false);
		backGraudMenu.gameObject.SetActive(false);
		obj_game.SetActive(true);
		m_controlFrukt.f_gameStart();
		PlaySound (Enums.KeysAudio.buttonClick);
		PlayMusic (Enums.KeysAudio.musicBoy);
		StopCoroutine("AnimeSword");
		CheckAdMob (false);
	}
	//идем в туториал
	private void GoToTutorial(){
		m_sfio.f_ScenaFader("GoToTutorial_END",this.gameObject);
	}
	public void GoToTutorial_END(){
		m_viewState = Enums.ViewState.tutorial;
		obj_menuTab.SetActive(false);
		obj_menuTutorial.SetActive(true);
		PlaySound (Enums.KeysAudio.buttonClick);
		// Showing the fruit arms the tutorial's touch checks; TutorialGoToMenu_END and the Back
		// key hide the fruit again.
		m_controlTutorial.f_ShowFruit();
	}
	//идем в покупку яблок
	private void GoToBuyApple(){
		m_sfio.f_ScenaFader("GoToBuyApple_END",this.gameObject);
	}
	private void GoToBuyApple_END(){
		m_viewState = Enums.ViewState.buyApple;
		obj_menuTab.SetActive(false);
		obj_menuBuyApple.SetActive(true);
		PlaySound (Enums.KeysAudio.buttonClick);
	}
	//идем в магису
	private void GoToShop(){
		// The screen is tracked before the fade starts, whereas the shop panel only appears in
		// GoToShop_END.
		GAB.f_Track_ScreenCur(GAB.AppScreens.Shop);
		m_sfio.f_ScenaFader("GoToShop_END",this.gameObject);
	}
	private void GoToShop_END(){
		m_viewState = Enums.ViewState.shop;
		obj_menuTab.SetActive(false);
		obj_menuShop.SetActive(true);
		PlaySound (Enums.KeysAudio.buttonClick);
		PlayMusic (Enums.KeysAudio.musicShop);
	}
	//переключаем наши таб в шопе
	private void GoToSwords(){
		// Each tab method puts exactly one tab on its Ac sprite variant and shows only that tab's
		// slot group.
		ShopTab_swords.SetSprite("swordsAc");
		ShopTab_skin.SetSprite("skin");
		ShopTab_magic.SetSprite("magic");
		shopSlots_swords.SetActive(true);
		shopSlots_skin.SetActive(false);
		shopSlots_magin.SetActive(false);
		PlaySound (Enums.KeysAudio.buttonClick);
	}

	private void GoToSkin(){
		ShopTab_swords.SetSprite("swords");
		ShopTab_skin.SetSprite("skinAc");
		ShopTab_magic.SetSprite("magic");
		shopSlots_swords.SetActive(false);
		shopSlots_skin.SetActive(true);
		shopSlots_magin.SetActive(false);
		PlaySound (Enums.KeysAudio.buttonClick);
	}
	private void GoToMagic(){
		ShopTab_swords.SetSprite("swords");
		ShopTab_skin.SetSprite("skin");
		ShopTab_magic.SetSprite("magicAc");
		shopSlots_swords.SetActive(false);
		shopSlots_skin.SetActive(false);
		shopSlots_magin.SetActive(true);
		PlaySound (Enums.KeysAudio.buttonClick);
	}
	
//------------------<Клики по кнопкам в магазине и действия>--------------------
	//слот меча 1
	public void ClickShopSlotSword1(){
		ClickShopSlotSword(m_dbFun.m_keys.k_sword1);
	}
	public void ClickShopSlotSword2(){
		ClickShopSlotSword(m_dbFun.m_keys.k_sword2);
	}
	public void ClickShopSlotSword3(){
		ClickShopSlotSword(m_dbFun.m_keys.k_sword3);
	}
    public void ClickShopSlotSword4(){
        ClickShopSlotSword(m_dbFun.m_keys.k_sword4);
    }
    public void ClickShopSlotSword5(){
        ClickShopSlotSword(m_dbFun.m_keys.k_sword5);
    }
    public void ClickShopSlotSword6(){
        ClickShopSlotSword(m_dbFun.m_keys.k_sword6);
    }


		
	//сундачные действия для кликов по slot в магазине
	private void ClickShopSlotSword(string _key){
		PlaySound (Enums.KeysAudio.buttonSelected);
		int check = m_dbFun.f_CheckSkin (_key);
		if (check == -1) {
			if(m_dbFun.f_Get_Money() >= m_itemsObj.f_GetPriceSword(_key)){
				m_dbFun.f_Set_Money(-m_itemsObj.f_GetPriceSword(_key));
				f_RefreshMoneyText();
				m_dbFun.f_BuySkin(_key);
				UpdateSlotSwords(_key);
				m_controlUpwardText.f_showText("Well done ", Color.green);
			}else{
				m_controlUpwardText.f_showText("Need more gold aples ", Color.white);
			}
		}else if(check == 0){
			UpdateSlotSwords(_key);
		}
	}
	/// <summary>
	/// Redraws all six sword icons from ItemsObj sprites, with true for the slot whose key equals
	/// _key and false for the rest. One slot is marked when _key matches, and none when it matches
	/// no slot.
	/// </summary>
	private void UpdateSlotSwords(string _key){
		if (m_dbFun.m_keys.k_sword1 == _key) {
			ShopSlotSwordIcon1.SetSprite(m_itemsObj.f_SetStatusSlotSword(m_dbFun.m_keys.k_sword1,true));
		}else{
			ShopSlotSwordIcon1.SetSprite(m_itemsObj.f_SetStatusSlotSword(m_dbFun.m_keys.k_sword1,false));
		}
		if (m_dbFun.m_keys.k_sword2 == _key) {
			ShopSlotSwordIcon2.SetSprite(m_itemsObj.f_SetStatusSlotSword(m_dbFun.m_keys.k_sword2,true));
		}else{
			ShopSlotSwordIcon2.SetSprite(m_itemsObj.f_SetStatusSlotSword(m_dbFun.m_keys.k_sword2,false));
		}
		if (m_dbFun.m_keys.k_sword3 == _key) {
			ShopSlotSwordIcon3.SetSprite(m_itemsObj.f_SetStatusSlotSword(m_dbFun.m_keys.k_sword3,true));
		}else{
			ShopSlotSwordIcon3.SetSprite(m_itemsObj.f_SetStatusSlotSword(m_dbFun.m_keys.k_sword3,false));
		}
        if (m_dbFun.m_keys.k_sword4 == _key) {
            ShopSlotSwordIcon4.SetSprite(m_itemsObj.f_SetStatusSlotSword(m_dbFun.m_keys.k_sword4,true));
        }else{
            ShopSlotSwordIcon4.SetSprite(m_itemsObj.f_SetStatusSlotSword(m_dbFun.m_keys.k_sword4,false));
        }
        if (m_dbFun.m_keys.k_sword5 == _key) {
            ShopSlotSwordIcon5.SetSprite(m_itemsObj.f_SetStatusSlotSword(m_dbFun.m_keys.k_sword5,true));
        }else{
            ShopSlotSwordIcon5.SetSprite(m_itemsObj.f_SetStatusSlotSword(m_dbFun.m_keys.k_sword5,false));
        }
        if (m_dbFun.m_keys.k_sword6 == _key) {
            ShopSlotSwordIcon6.SetSprite(m_itemsObj.f_SetStatusSlotSword(m_dbFun.m_keys.k_sword6,true));
        }else{
            ShopSlotSwordIcon6.SetSprite(m_itemsObj.f_SetStatusSlotSword(m_dbFun.m_keys.k_sword6,false));
        }
	}

	//кнопки скинов
	public void ClickShopSlotSkin1(){
		ClickShopSlotSkin(m_dbFun.m_keys.k_skin1);
	}
	public void ClickShopSlotSkin2(){
		ClickShopSlotSkin(m_dbFun.m_keys.k_skin2);
	}
	public void ClickShopSlotSkin3(){
		ClickShopSlotSkin(m_dbFun.m_keys.k_skin3);
	}
	//сундачные действия для кликов по slot в магазине
	private void ClickShopSlotSkin(string _key){
		PlaySound (Enums.KeysAudio.buttonSelected);
		int check = m_dbFun.f_CheckSkin (_key);
		if (check == -1) {
			if(m_dbFun.f_Get_Money() >= m_itemsObj.f_GetPriceSkina(_key)){
				m_dbFun.f_Set_Money(-m_itemsObj.f_GetPriceSkina(_key));
				f_RefreshMoneyText();
				m_dbFun.f_BuySkin(_key);
				UpdateSlotSkin(_key);
				m_controlUpwardText.f_showText("Well done ", Color.green);
			}else{
				m_controlUpwardText.f_showText("Need more gold apples", Color.white);
			}
		}else if(check == 0){
			UpdateSlotSkin(_key);
		}
	}
	/// <summary>
	/// Same marking rule as UpdateSlotSwords, applied to the three skin icons.
	/// </summary>
	private void UpdateSlotSkin(string _key){
		if (m_dbFun.m_keys.k_skin1 == _key) {
			ShopSlotSkinIcon1.SetSprite(m_itemsObj.f_SetStatusSlotSkin(m_dbFun.m_keys.k_skin1,true));
		}else{
			ShopSlotSkinIcon1.SetSprite(m_itemsObj.f_SetStatusSlotSkin(m_dbFun.m_keys.k_skin1,false));
		}
		if (m_dbFun.m_keys.k_skin2 == _key) {
			ShopSlotSkinIcon2.SetSprite(m_itemsObj.f_SetStatusSlotSkin(m_dbFun.m_keys.k_skin2,true));
		}else{
			ShopSlotSkinIcon2.SetSprite(m_itemsObj.f_SetStatusSlotSkin(m_dbFun.m_keys.k_skin2,false));
		}
		if (m_dbFun.m_keys.k_skin3 == _key) {
			ShopSlotSkinIcon3.SetSprite(m_itemsObj.f_SetStatusSlotSkin(m_dbFun.m_keys.k_skin3,true));
		}else{
			ShopSlotSkinIcon3.SetSprite(m_itemsObj.f_SetStatusSlotSkin(m_dbFun.m_keys.k_skin3,false));
		}
	}

	//кнопки магии
	public void ClickShopSlotMagic1(){	
		ClickShopSlotMagic(m_dbFun.m_keys.k_bax);
	}
	public void ClickShopSlotMagic2(){
		ClickShopSlotMagic(m_dbFun.m_keys.k_time);
	}
	public void ClickShopSlotMagic3(){	
		ClickShopSlotMagic(m_dbFun.m_keys.k_life);
	}

	//сундачные действия для кликов по slot в магазине
	private void ClickShopSlotMagic(string _key){
		PlaySound (Enums.KeysAudio.buttonBuyItem);
		if (_key == m_dbFun.m_keys.k_bax) {
			if(m_dbFun.f_Get_Money() >= 10){
				int val = UnityEngine.Random.Range(9,13);
                Vector3 hitPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    // Input.mousePosition has z 0, so the converted point lies at the camera's
                    // depth; z is forced to -10 for the burst.
                    hitPos.z = -10;
				for(int i=0;i<val;i++){
					Instantiate(Quad_Bax, hitPos+new Vector3(UnityEngine.Random.Range(-0.25f,0.25f),UnityEngine.Random.Range(-0.15f,0.15f),0), Quaternion.identity);
				}
				m_dbFun.f_Set_Money(-10);
				f_RefreshMoneyText();
				m_contrMyMagic.f_CheckStatusMyMagic(_key,1);
			}
		}else if (_key == m_dbFun.m_keys.k_time ) {
			if(m_dbFun.f_Get_Money() >= 20){
				int val = UnityEngine.Random.Range(9,13);
				Vector3 hitPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				    hitPos.z = -10;
				for(int i=0;i<val;i++){
                    Instantiate(Quad_Time, hitPos+new Vector3(UnityEngine.Random.Range(-0.25f,0.25f),UnityEngine.Random.Range(-0.15f,0.15f),0), Quaternion.identity);
				}
				m_dbFun.f_Set_Money(-20);
				f_RefreshMoneyText();
				m_contrMyMagic.f_CheckStatusMyMagic(_key,1);
			}
		}else if (_key == m_dbFun.m_keys.k_life ) {
			if(m_dbFun.f_Get_Money() >= 25){
				int val = UnityEngine.Random.Range(9,13);
				Vector3 hitPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				    hitPos.z = -10;
				for(int i=0;i<val;i++){
					Instantiate(Quad_Life, hitPos+new Vector3(UnityEngine.Random.Range(-0.25f,0.25f),UnityEngine.Random.Range(-0.15f,0.15f),0), Quaternion.identity);
				}
				m_dbFun.f_Set_Money(-25);
				f_RefreshMoneyText();
				m_contrMyMagic.f_CheckStatusMyMagic(_key,1);
			}
		}
	}

	//кнопки для возврата в меню из расхардиков
	public void ShopGoToMenu(){
		// Each menu-return pair here goes through the fader; the tutorial pair also hides the
		// fruit before showing the menu.
		m_sfio.f_ScenaFader("ShopGoToMenu_END",this.gameObject);
	}
	public void ShopGoToMenu_END(){
		GoToMenu();
	}
	public void TutorialGoToMenu(){
		m_sfio.f_ScenaFader("TutorialGoToMenu_END",this.gameObject);
	}
	public void TutorialGoToMenu_END(){
		m_controlTutorial.f_HideFruit();
		GoToMenu();
	}
	public void ClickTutorialRefresh(){
		PlaySound (Enums.KeysAudio.buttonClick);
		// Refresh replaces the current trio with three new random fruit, since f_ShowFruit hides
		// the old ones first.
		m_controlTutorial.f_ShowFruit();
	}
	public void BuyAppleGoToMenu(){
		m_sfio.f_ScenaFader("BuyAppleGoToMenu_END",this.gameObject);
	}
	public void BuyAppleGoToMenu_END(){
		GoToMenu();
	}
	//покупка яблок
	public void Buy1(){
		BuyNow(1);
	}
	public void Buy2(){
		BuyNow(2);
	}
	public void Buy3(){
		BuyNow(3);
	}
	private void BuyNow(int _count){
		PlaySound (Enums.KeysAudio.buttonBuyItem);
		// The product id is "ga" plus the count, so Buy2 passes "ga2" to ManagerMarker.f_GPurchas.
		ManagerMarker.f_GPurchas("ga" + _count);
	}
	//кнопки действия магии
	public void ClickMyBax(){
		// Needs a stored bax value above zero and active gameplay. Every fruit is cleared with the
		// skill type, and then one charge is spent.
		if (m_dbFun.f_Get_KeyValue (m_dbFun.m_keys.k_bax) > 0 && m_viewState == Enums.ViewState.startGame ) {
			m_controlFrukt.f_BaxAllFruits(Enums.TypeBaxFruits.skill);
			m_contrMyMagic.f_CheckStatusMyMagic(m_dbFun.m_keys.k_bax,-1);
		}
	}
	public void ClickMyTime(){
		// Because && short-circuits, f_timeWarp runs only when a charge exists and play is active,
		// and a charge is spent only when it returns true.
		if (m_dbFun.f_Get_KeyValue (m_dbFun.m_keys.k_time) > 0 && m_viewState == Enums.ViewState.startGame  && m_controlFrukt.f_timeWarp() ) {
			m_contrMyMagic.f_CheckStatusMyMagic(m_dbFun.m_keys.k_time,-1);
		}
	}


	public void GoToShowSite(){
		ManagerMarker.f_GShowRateSite();
	}

	public void ClickBuyAdMob(){
		ManagerMarker.f_AdMobBuy();
	}

	public void f_isBuyAdMob(){
	}


}
