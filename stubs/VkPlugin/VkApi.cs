// Stand-in for the VK plug-in's VkApi: sign-in of the one stand-in user, and API calls answered at once by the VK stand-in server (stubs/Servers/VkServer.cs).
using System;
using System.Collections.Generic;
using UnityEngine;
using com.playGenesis.VkUnityPlugin.MiniJSON;

namespace com.playGenesis.VkUnityPlugin
{
    public class VkApi : MonoBehaviour
    {
        private static VkApi instance;
        private static VKToken currentToken;

        public static readonly Downloader Downloader = new Downloader();

        public event Action LoggedIn;
        public event Action LoggedOut;

        // The scene's VkApi, or a new one when there is none.
        public static VkApi VkApiInstance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<VkApi>();
                    if (instance == null)
                        instance = new GameObject("VkApi").AddComponent<VkApi>();
                }
                return instance;
            }
        }

        // Loaded from PlayerPrefs when first asked for (set it to null to load it again).
        public static VKToken CurrentToken
        {
            get
            {
                if (currentToken == null)
                    currentToken = VKToken.LoadPersistent();
                return currentToken;
            }
            set { currentToken = value; }
        }

        public bool IsUserLoggedIn
        {
            get { return VKToken.IsValidToken(CurrentToken); }
        }

        public void Login()
        {
            VKToken token = new VKToken();
            int expiresIn;
            token.access_token = VkServer.SignIn(out token.user_id, out expiresIn);
            token.expiry = DateTime.UtcNow.AddSeconds(expiresIn);
            token.Save();
            CurrentToken = token;
            Debug.Log("VK: logged in as user " + token.user_id);
            if (LoggedIn != null)
                LoggedIn();
        }

        public void Logout()
        {
            CurrentToken = new VKToken();
            VKToken.DeletePersistent();
            Debug.Log("VK: logged out");
            if (LoggedOut != null)
                LoggedOut();
        }

        public void Call(VKRequest request)
        {
            string answer = VkServer.Answer(request.url, IsUserLoggedIn ? CurrentToken.access_token : null);
            Dictionary<string, object> parsed = Json.Deserialize(answer) as Dictionary<string, object>;
            Dictionary<string, object> error = parsed != null && parsed.ContainsKey("error") ? parsed["error"] as Dictionary<string, object> : null;
            if (error != null)
            {
                request.response = null;
                request.error = new VKError { error_code = Convert.ToString(error["error_code"]), error_msg = error["error_msg"] as string };
            }
            else
            {
                request.response = answer;
                request.error = null;
            }
            if (request.CallBackFunction != null)
                request.CallBackFunction(request);
        }
    }
}
