/*
 * Scene component that initializes GoogleAnalyticsBase from inspector values and offers static
 * wrappers that unpack GAB_Event, GAB_Timing and purchase objects into its hit calls.
 * Initialization must run before any wrapper, since the hits read the app name, version and device
 * fields it stores.
 */
using UnityEngine;

public class GAB : MonoBehaviour
{
	#region Enums

	public enum FromInstalled
	{
		Google = 0,
		Other,
	}

	public enum AppScreens
	{
		Default = 0,
		Game,
		Shop,
	}

	#endregion

	public string m_idAppAnalitics = "UA-XXXXXXXX-X";							//Id для аналитики
	public string m_version = "0.0.1";											//Текущая версия
	/// <summary>
	/// Needs at least three dot-separated parts: for free.ninja.cut.fruit, the app name is cut and
	/// the main screen is ninja.cut.
	/// </summary>
	public string m_bundleIdentifier = "free.ninja.cut.fruit";					//имя пакета

	public FromInstalled me_fromInstalled;										//Из какого магазина установка
	//=============================================
	void Awake()																//Перед первым действием
	{
	    // Initiate Google Analytics
		GoogleAnalyticsBase.f_GoogleAnalyticsBase(m_idAppAnalitics, me_fromInstalled+"_"+m_version, m_bundleIdentifier, this );
	}
	//=============================================
	void Start()																//После первого действия
	{
		// Repeats the Awake call, which GoogleAnalyticsBase skips once m_isInit is set. The
		// version passed is the store enum name plus m_version, e.g. Google_0.0.1, which becomes
		// cut_Google_0.0.1.
		GoogleAnalyticsBase.f_GoogleAnalyticsBase(m_idAppAnalitics, me_fromInstalled+"_"+m_version, m_bundleIdentifier, this );
	}
	//=============================================
	void OnGUI()																//Вывод на экран тест
	{		
	}
	//=============================================
	//Вывод главной сцены (сессии) вкл/выкл
	public static void f_Track_Session(bool _session){
		// true sends sc=start and false sends sc=end, both as an appview of the Default screen.
		GoogleAnalyticsBase.f_Track_Session(_session);
	}
	//=============================================
	//Стартовая сцена х
	public static void f_Track_ScreenMain(){
		GoogleAnalyticsBase.f_Track_ScreenMain();
	}
	//Определенная сцена х
	public static void f_Track_ScreenCur(string _appScreen){
		GoogleAnalyticsBase.f_Track_ScreenCur(_appScreen);
	}
	//С enumом
	public static void f_Track_ScreenCur(AppScreens _appScreen){
		// Sends the enum name, so Shop becomes the screen cut.Shop.
		GoogleAnalyticsBase.f_Track_ScreenCur(_appScreen.ToString());
	}
	//==============================================
	//Вывод событий
	public static void f_Track_Event(GAB_Event _gabEvent){
		// Category and action are enum or string names, and the value is whole seconds since the
		// previous event, at least 1.
		GoogleAnalyticsBase.f_Track_Event(_gabEvent.m_category, _gabEvent.m_action, _gabEvent.m_label, _gabEvent.m_value);
	}
	//=============================================
	//Вывод времени выполнения какого либо действия по таймингу
	public static void f_Track_Timing(GAB_Timing _gabTiming){		
		GoogleAnalyticsBase.f_Track_Timing(_gabTiming.m_category, _gabTiming.m_userTimingVarName, _gabTiming.m_timeInMS, _gabTiming.m_timingLabel);
	}
	//=============================================
	//Вывод покупки
	public static void f_Track_Purchase(GAB_Purchase _gabPurchase){
		// Sends two separate hits, transaction first and then item, each matched by its own
		// transactionId field.
		f_Track_Transaction(_gabPurchase.m_transaction);
		f_Track_Item(_gabPurchase.m_item);
	}

	//=============================================
	public static void f_Track_Transaction(GAB_Transaction _gabTransaction){
		GoogleAnalyticsBase.f_Track_Transaction(_gabTransaction.m_transactionId, _gabTransaction.m_affiliation,
		                                        _gabTransaction.m_revenue, _gabTransaction.m_tax, _gabTransaction.m_shipping, _gabTransaction.m_currencyCode );
	}
	//=============================================
	public static void f_Track_Item(GAB_Item _gabItem){
		GoogleAnalyticsBase.f_Track_Item(_gabItem.m_transactionId, _gabItem.m_name, _gabItem.m_sku, _gabItem.m_category, _gabItem.m_price, _gabItem.m_quantity, _gabItem.m_currencyCode);
	}
}
