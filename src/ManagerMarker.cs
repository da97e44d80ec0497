/*
 * Routes store purchases and ad calls: Awake finds the tagged controls object and starts the
 * payment manager, and static helpers forward ad and interstitial calls to AndroidAdMobController
 * or start purchases and consumptions. Purchase answers go to f_AnswerGooglePlayMarket, which
 * credits money or handles ad removal through the controls object's m_dbFun and consumes coin
 * products. The static m_contrView is shared by all these handlers, so Awake must run before any
 * answer is handled.
 */
using UnityEngine;

public class ManagerMarker : MonoBehaviour
{
    private const string ADMOB_ID_MIN = "YOUR_ADMOB_BANNER_ID";
    private const string ADMOB_ID_INTERSTITION = "YOUR_ADMOB_INTERSTITIAL_ID";
    private static Control_View m_contrView;
    public static string showText = string.Empty;
    private static string rateText = "This is a sample message for the rate us pop-up window"; 
	private static string rateUrl = "https://rate.example/app/app-rate";

    void Awake()
    {
        // Throws if no object has the "controls" tag; every purchase handler relies on this
        // reference.
        m_contrView = GameObject.FindGameObjectWithTag("controls").GetComponent<Control_View>();
        f_GPaymnetInit(); //подключаем магазин один раз при запуске
    }


    /// <summary>
    /// On success it records the SKU, tracks the event and the transaction, then applies the item.
    /// On failure it still tries to consume the three coin SKUs.
    /// </summary>
    public static void f_AnswerGooglePlayMarket(bool _isPurchased, GooglePurchaseTemplate _answer)
    {
        if (_isPurchased)
        {
            showText = _answer.SKU;
            //GAB
            GAB.f_Track_Event(new GAB_Event(GAB_Event.Category.Buy, _answer.SKU, _answer.orderId, 0f));
            GAB.f_Track_Transaction(new GAB_Transaction(_answer.SKU, "Google", "1.0d", "0.1d", "0.0d", "USD"));
            
            //Логика предметов
            if (_answer.SKU == "ga1")
            {
                m_contrView.m_dbFun.f_Set_Money(1000);
                m_contrView.f_RefreshMoneyText();
                // Consuming after crediting lets the product be bought again, since a product
                // stays owned until it is consumed.
                f_GConsume("ga1");
            }
            else if(_answer.SKU == "ga2")
            {
                m_contrView.m_dbFun.f_Set_Money(3000);
                m_contrView.f_RefreshMoneyText();
                f_GConsume("ga2");
            }
            else if (_answer.SKU == "ga3")
            {
                m_contrView.m_dbFun.f_Set_Money(5000);
                m_contrView.f_RefreshMoneyText();
                f_GConsume("ga3");
            }

            // This is a separate if, not part of the chain above: remove_admob is never passed to
            // f_GConsume, so it stays owned.
            if(_answer.SKU == "remove_admob")
            {
                m_contrView.m_dbFun.f_Set_IsAdMob(0);
                m_contrView.f_isBuyAdMob();
            }
            //GAB end
        }
        else
        {

            // Each branch goes through f_GConsume, which shows an error message instead of
            // consuming when the inventory does not list the product as purchased.
            if (_answer.SKU == "ga1")
            {
                f_GConsume("ga1");
            }
            else if (_answer.SKU == "ga2")
            {
                f_GConsume("ga2");
            }
            else if (_answer.SKU == "ga3")
            {
                f_GConsume("ga3");
            }
        }
    }

    #region AdMob
    public static void f_AdMobStart()
    {
        AndroidAdMobController.StartAdMob(ADMOB_ID_MIN, 80);
    }

    public static void f_AdMobBuy()
    {
        // Ad removal is bought like any other product, by its SKU.
        f_GPurchas("remove_admob");
    }

    public static void f_AdMobShow()
    {
        AndroidAdMobController.ShowAd();
    }

    public static void f_AdMobHide()
    {
        AndroidAdMobController.HideAd();
    }

    public static void f_AdMobRefresh()
    {
        AndroidAdMobController.Refresh();
    }

    public static void f_InterstitionInit()
    {
        AndroidAdMobController.f_InterInit(ADMOB_ID_INTERSTITION);
    }

    public static void f_InterstitionLoad()
    {
        AndroidAdMobController.f_InterLoad();
    }

    public static void f_InterstitionIsReady()
    {
        AndroidAdMobController.f_InterIsReady();
    }

    public static void f_InterstitionShow()
    {
        AndroidAdMobController.f_InterShow();
    }

    public static void f_InterstitionHide()
    {
        AndroidAdMobController.f_InterHide();
    }

    public static void f_InterstitionLoadAndShow()
    {
        AndroidAdMobController.f_InterLoadAndShow();
    }
    #endregion
    #region GooglePaymnet
    public static void f_GPaymnetInit()
    {
        GPaymnetManagerExample.init();
    }

    public static void f_GPurchas(string ANDROID_PURCHASED)
    {
        // Purchases are refused until the payment manager reports that it is initialised; Awake
        // starts that.
        if (GPaymnetManagerExample.isInited)
        {
            // Stores the request time on GAB_Event before the purchase begins.
            GAB_Event.m_timeInput = Time.time;
            AndroidInAppPurchaseManager.instance.purchase(ANDROID_PURCHASED);
        }
        else
        {
            AndroidMessage.Create ("Error", "PaymnetManagerExample not yet inited");
        }
    }

    public static void f_GConsume(string ANDROID_PURCHASED)
    {
        // Checks the inventory first, so only owned products are sent for consumption.
        if (AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased(ANDROID_PURCHASED))
        {
            GPaymnetManagerExample.consume(ANDROID_PURCHASED);
        }
        else
        {
            AndroidMessage.Create ("Error", "You do not own product to consume it");
        }
    }
    #endregion
    #region Rate
    public static void f_GShowRateSite()
    {
        GAB_Event.m_timeInput = Time.time;
        AndroidRateUsPopUp t_rateUsPopup = AndroidRateUsPopUp.Create(rateUrl, rateText, rateUrl);
        // OnRatePopUpClose removes this listener again, so each popup notifies once.
        t_rateUsPopup.addEventListener ("complete", OnRatePopUpClose);
    }

    static void OnRatePopUpClose (CEvent e) {
        (e.dispatcher as AndroidRateUsPopUp).removeEventListener ("complete", OnRatePopUpClose);
        string result = e.data.ToString ();   
    }
    #endregion
    /// <summary>
    /// Removes itself from the dialog before reading the result, then shows the result text in a
    /// native message.
    /// </summary>
    void OnDialogClose (CEvent e) {
        (e.dispatcher as AndroidDialog).removeEventListener ("complete", OnDialogClose);

        // e.data is cast to AndroidDialogResult. Only YES and NO are logged; any other result
        // falls through to the message below.
        switch((AndroidDialogResult)e.data) {
            case AndroidDialogResult.YES:
                Debug.Log ("Yes button pressed");
                break;

            case AndroidDialogResult.NO:
                Debug.Log ("No button pressed");
                break;
        }

        string result = e.data.ToString ();
        AndroidNative.showMessage ("Result", result + " button pressed");
    }

    /// <summary>
    /// Only detaches this listener from the closed message.
    /// </summary>
    private void OnMessageClose (CEvent e) {

        (e.dispatcher as AndroidMessage).removeEventListener ("complete", OnMessageClose);
  
    }
}
