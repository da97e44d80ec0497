using UnityEngine;
using System.Collections;

public static class GoogleAnalyticsBase 
{	
	//================================================
	#region Переменные
	//================================================
		
	private const string key_ID_PLAYER_ANALITICKS 	= "ID_PLAYER_ANALITICKS";
	
	private static string m_idAppAnalitics = string.Empty;					// Твой код полученный из магазина приложений
	private static string m_versionApp = string.Empty;						// __Твоя__ версия
	private static string m_bundleIndentifier = string.Empty;				// Текущий пакет приложения
	private static string m_appname = string.Empty;							//	Из m_bundleIndentifier - ninja.hero.hero
	private static string m_mainScreen = string.Empty;						//	Из m_bundleIndentifier - hero.hero
	
	private static readonly string m_googleURL = "http://www.google-analytics.com/collect";
	private static MonoBehaviour m_mono;
	
	
	//Variables Commom	
	private static string m_deviceID;										//Уникальный идентификатор устройства
	private static string m_deviceScreenResolution;  						//'sr' 	- > 	'640x480	'  
	private static string m_deviceViewportSize;      						//'vp' 	- > 	'853x1137'
	private static string m_deviceUserLanguage;      						//'ul' 	- > 	'en'
	[HideInInspector]
	public static bool m_isInit;											//Проинициализировано?
	#endregion
	//================================================
	
	#region Инициализация
	public static void f_GoogleAnalyticsBase(string _idAppAnalitics, string _bundleVersion, string _bundleIdentifier, MonoBehaviour _mono){
		if (!m_isInit) {
			
			//Номер аккаунта, установленный сгенерированным для app
			m_idAppAnalitics = _idAppAnalitics;
			//Пакет
			m_bundleIndentifier = _bundleIdentifier; 								// Ф.е. ninja.hero.hero
			//Версия для google -- skin_1_0.00.00
			
			string[] bundleIndentifierArr = m_bundleIndentifier.Split('.');
			
			m_appname = bundleIndentifierArr[2];			
			//Первые две команды для разделения категории на какой сцене
			m_mainScreen = bundleIndentifierArr[1]+"."+bundleIndentifierArr[2];
			m_versionApp = string.Concat(m_appname , "_", _bundleVersion);
			
			m_mono = _mono;
			
			//Работаем в настоящий момент с андроид
			#if UNITY_EDITOR || UNITY_ANDROID
			//Генериуем device id 		
			AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"); //Android device identifier
			AndroidJavaObject ContentResolver = currentActivity.Call<AndroidJavaObject>("getContentResolver");
			AndroidJavaClass Secure = new AndroidJavaClass("android.provider.Settings$Secure"); 
			m_deviceID = Secure.CallStatic<string>("getString", ContentResolver, "android_id") ;
			//===========================
			// создать уникальный идентификатор устройства
			if (string.IsNullOrEmpty(m_deviceID)) {							
				if (!PlayerPrefs.HasKey (key_ID_PLAYER_ANALITICKS)) {
					string _randomID = (Time.time * 1000).ToString() + new System.Random().Next();
					m_deviceID = "rnd."+_randomID.GetHashCode().ToString();
					PlayerPrefs.SetString(key_ID_PLAYER_ANALITICKS, m_deviceID);
				}else{
					m_deviceID = PlayerPrefs.GetString(key_ID_PLAYER_ANALITICKS);
				}
			}
			#endif
			//===========================
			//Сохраняем свойства устройства
			//Разрешение экрана получаем и конвертируем в строку формата: "ширина X высота"
			m_deviceScreenResolution = Screen.width + "x" + Screen.height;
			//Размер окна просмотра получаем и конвертируем в строку формата: "ширина X высота"
			m_deviceViewportSize = Screen.currentResolution.width + "x" + Screen.currentResolution.height;
			//Код языка интерфейса пользователя
			m_deviceUserLanguage = Application.systemLanguage.ToString ();
			//===========================
			//Проинициализировались
			m_isInit = true;						
		}		
	}
	#endregion
	//================================================
	#region Функции	
	//================================================
	//Добавление полей по умолчанию
	private static void AddDefaultFields(ref WWWForm _params){
		_params.AddField("v"     , 1);    				//v	֊ протокол						1
		_params.AddField("tid"   , m_idAppAnalitics);   	//tid	֊ идентификатор отслеживания
		_params.AddField("cid"   , m_deviceID);  			//cid	֊ идентификатор клиента		555
		_params.AddField("an"	   , m_appname); 			//an	֊ имя приложения				skin
		_params.AddField("av"    , m_versionApp); 		//av	֊ номер версии приложения		skin_1_0.00.00
		_params.AddField("sr"	   , m_deviceScreenResolution);  //sr	- > 	'640x480' 
		_params.AddField("vp"    , m_deviceViewportSize);       //vp	- > 	'853x1137'
		_params.AddField("ul"    , m_deviceUserLanguage);       //ul	- > 	'en'
	}
	//================================================
	//Вывод на главную сцену					Какие параметры:	sc -> start/end	-	управление сессией
	public static void f_Track_Session(bool _session){
		WWWForm _params = new WWWForm ();
		AddDefaultFields(ref _params);
		_params.AddField("t"     , "appview");      			 //t
		_params.AddField("cd"    , m_appname + "." + GAB.AppScreens.Default);    //cd
		if (_session) {
			_params.AddField("sc"		   , "start");	//sc	֊ управления сессией
		}else{
			_params.AddField("sc"		   , "end");   //sc	֊ управления сессией
		}
		MakeRequest (_params);
	}
	//================================================
	//											t -> appview	-	Тип хита, cd - Имя SplashScene
	public static void f_Track_ScreenMain(){
		WWWForm _params = new WWWForm ();
		AddDefaultFields(ref _params);
		_params.AddField("t"     , "appview");      			 //t
		_params.AddField("cd"    , m_appname + "." + GAB.AppScreens.Default);    //cd
		MakeRequest (_params);
	}
	
	//================================================
	//Определенная сцена 						t -> appview	- Тип хита cd - Имя сцены
	public static void f_Track_ScreenCur(string _localScreen){
		WWWForm _params = new WWWForm ();
		AddDefaultFields(ref _params);
		_params.AddField("t"     , "appview");     				//t
		_params.AddField("cd"    , m_appname + "." + _localScreen);    //cd
		MakeRequest (_params);
	}
	
	#region Вывод событий
	
	//================================================
	//Функция вывода событий 	t->event - Тип хита	ec	֊ категория события	ea	֊ действие события (обязательный параметр)	el	֊	ярлык события	ev	֊	значение события
	public static void f_Track_Event(string _category, string _action, string _label, int _value)
	{			
		WWWForm _params = new WWWForm ();
		AddDefaultFields(ref _params);

		_params.AddField("t"     , "event");     //t
		_params.AddField("ec"     , _category);        //ec
		_params.AddField("ea"    , _action);     		//ea
		_params.AddField("el"    , _label);    				//el
		_params.AddField("ev"    , _value);    				//ev
			   
		MakeRequest (_params);
	}
	#endregion
	
	#region Тайминг
	
	//================================================
	//Тайминг		t->timing - Тип хита	utc	֊ категория	utv	֊ имя переменной	utt	֊ время	utl	֊	ярлык
	public static void f_Track_Timing(string _category, string _userTimingVarName, int _timeInMS, string _timingLabel){
		WWWForm _params = new WWWForm ();
		AddDefaultFields(ref _params);
		
		_params.AddField("t"     , "timing");   //t
		_params.AddField("utc"    , _category);    	//utc
		_params.AddField("utv"    , _userTimingVarName);  //utv
		_params.AddField("utt"    , _timeInMS);    	 	  	//utt
		_params.AddField("utl"    , _timingLabel);    		//utl
		
		MakeRequest (_params);
	}
	#endregion
	
	#region Покупки	
	//================================================
	//Покупка
	public static void f_Track_Transaction(string _transactionId,	//	>= 1								Обязательный	
	                                       string _affiliation,		//  Название сайта						Выбрано в GA
	                                       string _revenue,			//  Доход, относящийся к транзакции		0,00, 234,34
	                                       string _tax,				//  Налог, входящий в состав транзакции	null
	                                       string _shipping,		//  Затраты на доставку в транзакции	null
	                                       string _currencyCode)	//  Сокращенное название валюты			USD, RUR, RUB
	{
		WWWForm _params = new WWWForm ();
		AddDefaultFields(ref _params);
		
		_params.AddField("t"     , "transaction");  //t	֊ тип хита			transaction
		_params.AddField("ti"    , _transactionId);       //ti	֊ идентификатор транзакции	12345
		_params.AddField("ta"  , _affiliation);     //ta	֊ партнерство		Оплата
		_params.AddField("tr"   , _revenue);       //tr	֊ доход				100
		_params.AddField("tt"    , _tax);         //tt	֊ налог				null
		_params.AddField("ts"    , _shipping);    //ts	֊ доставка			null
		_params.AddField("cu"    , _currencyCode);    //cu	֊ валюта			RUR

		MakeRequest (_params);
	}
	//================================================
	public static void f_Track_Item(string _transactionId,	//	>= 1									Обязательный	ti	где используется
	                                string _name,			//  Имя										под картинкой
	                                string _sku,			//  Артикул	Артикул 0		=> 	‘Nike+iPod Sports Kit’		ic	?
	                                string _category,		//	Категория								iv	?
	                                string _price,			//	Цена каждого товара (единицы)			ip	?
	                                string _quantity,		//	Количество каждого товара (единицы)		iq	?
	                                string _currencyCode)	//  Сокращенное название валюты			USD, RUR, RUB
	{
		WWWForm _params = new WWWForm ();
		AddDefaultFields(ref _params);

		_params.AddField("t", "item");  		//t		֊ тип хита						item
		_params.AddField("ti", _transactionId);       	//ti	֊ идентификатор транзакции		
		_params.AddField("in", _name);     				//in	֊ название товара				?
		_params.AddField("ic", _sku);       				//ic	֊ код						?
		_params.AddField("iv", _category);         		//iv	֊ категория товара				'Покупка'
		_params.AddField("ip", _price);    				//ip	֊ цена товара					'11,00'/'0,00', 100
		_params.AddField("iq", _quantity);    			//iq	֊ количество					'1'
		_params.AddField("cu", _currencyCode);    		//cu	֊ валюта						'RUR'

		MakeRequest (_params);
	}
	#endregion

	//==================================================================
	#endregion
	//================================================
	// Делаем запрос
	private static void MakeRequest(WWWForm _params){
		new WWW(m_googleURL, _params);
	}
	//================================================
	// Возможные ошибки
	static IEnumerator WaitForRequest(WWW www){
		yield return www;
		// check for errors
		MonoBehaviour.print(">>_ "+www.text);
		if (www.error != null) {
			Debug.Log ("WWW Error: "+ www.error);
		}
	}
}
