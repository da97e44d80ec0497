/*
 * Brings up the VK side of the main menu and keeps the player's score in sync with a game server.
 * A reachability download leads to InitVk, which runs one VK execute call returning the viewer's
 * profile and a stored needbonus value. Its callback fills the user panel and starts a coroutine
 * that reconciles the server score with the local database. The static isInitialized flag stops
 * repeated setup until a logout clears it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using UnityEngine;
using com.playGenesis.VkUnityPlugin;
using com.playGenesis.VkUnityPlugin.MiniJSON;

public class VkMainController : MonoBehaviour {
    public static bool isInitialized;

    public GameObject CurrentUserPanel;
    public GameObject GroupsPanel;
    public TextMesh Apples;
    public TextMesh Score;
    public GameObject Repost;

    /// <summary>
    /// VKScript sent to execute: it reads the needbonus storage key and the viewer's profile with a
    /// 200-pixel photo in one round trip.
    /// </summary>
    private readonly string executeParams = "var needbonus=API.storage.get({\"key\":\"needbonus\"});var myinfo = API.users.get({\"fields\":\"photo_200\"})[0];return {\"myinfo\": myinfo,\"needbonus\":needbonus};";
    private bool finishedUpdatingAchivements = true;
    /// <summary>
    /// Overwritten by the execute response. An empty or missing stored value is what triggers the
    /// one-time bonus.
    /// </summary>
    private string needbonus = "1";
    private Action<int> onNewRecord;
    private Action onNavigatedToMenu;
    public void OnlineChieck() {

        if (VkApi.VkApiInstance.IsUserLoggedIn)
        {
			Debug.Log ("Залогинен");
        }
        else
        {
			Debug.Log ("НЕ залогинен");
        }

        string googleAnalyticsUrl = "http://www.google-analytics.com/__utm.gif";
        // The download only checks that the network is reachable. If it reports no error and setup
        // has not run yet, InitVk runs.
        Action<DownloadRequest> onDataAvailable = (r =>
        {
            if (r.DownloadResult.error == null && !isInitialized)
                InitVk();
        });
        VkApi.Downloader.download(new DownloadRequest
        {
            url = googleAnalyticsUrl,
            onFinished = onDataAvailable
        });

    }


    // Use this for initialization
    void Start() {
        if (VkApi.VkApiInstance.IsUserLoggedIn) {
            Repost.SetActive(true);
        }

        // Handlers are kept in fields so that OnDestroy can unsubscribe them from these static
        // events and no calls reach a destroyed object.
        Control_Frukt.NewRecord += onNewRecord = i =>
        {
            Debug.Log("New Record " + i);
            SendScoreToServer(i);
        };
        NavigatedtoMenuEvent.NavigatedToMenu += onNavigatedToMenu = () =>
        {
            if (GroupsPanel.activeSelf)
            {
                GroupsPanel.GetComponent<ShowPanel>().Hide();
                CurrentUserPanel.GetComponent<ShowPanel>().Show();
            }
        };

        // Clearing the flag lets OnlineChieck run InitVk again after the next login.
        VkApi.VkApiInstance.LoggedOut += () =>
        {
            isInitialized = false;
        };
        VkApi.VkApiInstance.LoggedIn += () =>
        {
            Repost.SetActive(true);
            OnlineChieck();
        };
        OnlineChieck();
        CurrentUserPanel.SetActive(true);
    }

    void OnDestroy() {
        Control_Frukt.NewRecord -= onNewRecord;
        NavigatedtoMenuEvent.NavigatedToMenu -= onNavigatedToMenu;
    }


    void GetVKUserAchevements()
    {
        StartCoroutine(_GetVKUserAchevements());
    }
    public db_fun Db;

    IEnumerator _GetVKUserAchevements()
    {
        WWW www = new WWW("http://api.game.example/and/api.php?method=get"+ "&viewer_id=" + VkApi.CurrentToken.user_id);
        yield return www;
        // Example: a reply whose first entry has score "120" stores 120 as the local total and
        // shows it. A score of 0 instead pushes the local total up to the server.
        if (www.error == null)
        {
            try
            {
                Dictionary<string, object> dict = Json.Deserialize(www.text) as Dictionary<string, object>;
                List<object> resp = dict["response"] as List<object>;
                string score_string =  (resp[0] as Dictionary<string, object>)["score"] as string;
                int score = Int32.Parse(score_string);
                if (score != 0)
                {

                    Db.f_Set_Total(score);
                    Score.text = score.ToString();
                }
                else
                {
                    SendScoreToServer(Db.f_Get_Total());
                }

                // IsUserCheckRespose fills needbonus before this coroutine starts. An empty value
                // means the stored flag is not set yet.
                if (string.IsNullOrEmpty(needbonus))
                {
                    SetGotBonusVar();
                }
            }
            catch (Exception e)
            {
                Debug.Log("Bad data from server " + e.Message);
            }
        }
    }

    void SetGotBonusVar()
    {
        VKRequest r = new VKRequest();
        r.url = "storage.set?key=needbonus&value=1&global=0";
        r.CallBackFunction = OnSetGotBonusVar;
        VkApi.VkApiInstance.Call(r);
    }

    void OnSetGotBonusVar(VKRequest r)
    {
        if (r.error != null)
        {
            return;

        }
        // The money value is set to 5000 and the total resent only after storage confirms the
        // flag, so a failed write grants nothing.
        Apples.text = Db.f_Set_Money(5000).ToString();
        SendScoreToServer(Db.f_Get_Total());

    }

    void SendScoreToServer(int score)
    {

        Action<DownloadRequest> onFinished = (r =>
        {
            Debug.Log(r.DownloadResult);
        });

        VkApi.Downloader.download(new DownloadRequest
            {
                url = "http://api.game.example/and/api.php?method=put"+
                    "&viewer_id=" + VkApi.CurrentToken.user_id+
                    "&score="+score,
                onFinished = onFinished
            });
    }

    void IsUserCheckRespose(VKRequest r)
    {
        if (r.error != null)
        {
            Debug.LogError(r.error.error_msg);
            // An execute error logs the player out and skips the rest of setup.
            VkApi.VkApiInstance.Logout();
            return;
        }
        var responseDict = Json.Deserialize(r.response)as Dictionary<string, object>;
        Dictionary<string, object> parsedResponse = responseDict["response"] as Dictionary<string, object>;

        // Read before the coroutine starts, because _GetVKUserAchevements checks it to decide on
        // the bonus.
        needbonus = parsedResponse["needbonus"] as string;

        GetVKUserAchevements();
        isInitialized = true;
        VKUser viewerInfo = VKUser.Deserialize(parsedResponse["myinfo"]);
        CurrentUserPanel.GetComponent<CurrentUserPanelLogic>().SetUp(viewerInfo);
    }


    /// <summary>
    /// Инициализируем данные по пользователю в панели вконтакте
    /// </summary>
    void InitVk()
    {
        // Runs only with a valid saved token. Otherwise nothing happens and isInitialized stays
        // false, so a later OnlineChieck can retry.
        if (VKToken.IsValidToken(VKToken.LoadPersistent()))
        {
            VKRequest r = new VKRequest();
            r.url = "execute?code=" + this.executeParams;
            r.CallBackFunction = IsUserCheckRespose;
            VkApi.VkApiInstance.Call(r);
        }
    }

}
