// Stand-in for the VK plug-in's data types: token (kept in PlayerPrefs), request, error, user, downloads and the error notifier.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.playGenesis.VkUnityPlugin
{
    public class VKToken
    {
        private const string KeyAccessToken = "vk_access_token";
        private const string KeyUserId = "vk_user_id";
        private const string KeyExpiry = "vk_expiry";

        public string access_token = "";
        public string user_id = "";
        public DateTime expiry = DateTime.MinValue;

        public static VKToken LoadPersistent()
        {
            VKToken token = new VKToken();
            token.access_token = Load(KeyAccessToken);
            token.user_id = Load(KeyUserId);
            long ticks;
            if (long.TryParse(Load(KeyExpiry), out ticks))
                token.expiry = new DateTime(ticks, DateTimeKind.Utc);
            return token;
        }

        private static string Load(string key)
        {
            return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetString(key) : "";
        }

        public void Save()
        {
            PlayerPrefs.SetString(KeyAccessToken, access_token);
            PlayerPrefs.SetString(KeyUserId, user_id);
            PlayerPrefs.SetString(KeyExpiry, expiry.Ticks.ToString());
        }

        public static void DeletePersistent()
        {
            PlayerPrefs.DeleteKey(KeyAccessToken);
            PlayerPrefs.DeleteKey(KeyUserId);
            PlayerPrefs.DeleteKey(KeyExpiry);
        }

        public static bool IsValidToken(VKToken token)
        {
            return token != null && !string.IsNullOrEmpty(token.access_token) && token.expiry > DateTime.UtcNow;
        }
    }

    public class VKError
    {
        public string error_code;
        public string error_msg;
    }

    public class VKRequest
    {
        // "method?param=value&..."
        public string url;
        public Action<VKRequest> CallBackFunction;
        // The answer's JSON text; null when the answer is an error.
        public string response;
        public VKError error;
    }

    public class VKUser
    {
        public long id;
        public string first_name;
        public string last_name;
        public string photo_200;

        // From a user object as MiniJSON gives it.
        public static VKUser Deserialize(object data)
        {
            Dictionary<string, object> dict = data as Dictionary<string, object>;
            VKUser user = new VKUser();
            if (dict == null)
                return user;
            object value;
            if (dict.TryGetValue("id", out value) && value != null)
                user.id = Convert.ToInt64(value);
            if (dict.TryGetValue("first_name", out value))
                user.first_name = value as string;
            if (dict.TryGetValue("last_name", out value))
                user.last_name = value as string;
            if (dict.TryGetValue("photo_200", out value))
                user.photo_200 = value as string;
            return user;
        }
    }

    public class DownloadResult
    {
        public string text;
        public string error;

        public override string ToString()
        {
            return error != null ? "download error: " + error : "downloaded: " + text;
        }
    }

    public class DownloadRequest
    {
        public string url;
        public Action<DownloadRequest> onFinished;
        public DownloadResult DownloadResult;
    }

    public class Downloader
    {
        // The WWW answers at once, so onFinished is called before download returns.
        public void download(DownloadRequest request)
        {
            WWW www = new WWW(request.url);
            request.DownloadResult = new DownloadResult { text = www.text, error = www.error };
            if (request.onFinished != null)
                request.onFinished(request);
        }
    }

    public class GlobalErrorHandler
    {
        public static readonly GlobalErrorHandler Instance = new GlobalErrorHandler();
        public readonly ErrorNotification Notification = new ErrorNotification();
    }

    public class ErrorNotification
    {
        public void Notify(VKRequest request)
        {
            if (request.error != null)
                Debug.Log("VK error " + request.error.error_code + ": " + request.error.error_msg);
        }

        public void Notify(string text)
        {
            Debug.Log("VK: " + text);
        }
    }
}
