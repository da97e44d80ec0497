using System;

using com.playGenesis.VkUnityPlugin;
using com.playGenesis.VkUnityPlugin.MiniJSON;
using UnityEngine.UI;
using UnityEngine;
public class InviteLogic : FriendManager
{

    public int CardNumber;
 

    public InviteLogic()
        : base()
    {
     
    }



  
    public void Start() {
        //если данных о пользователе нет(они заносятся в конечном скрипте при создании карточек вконтакт друзей – то скрываем объект (кнопка)
        if (friend == null)
        {
            gameObject.SetActive(false);
        }



    }

    public void SendNotificationToAdmin()
    {

#if UNITY_EDITOR
        Debug.LogWarning("IN EDITOR!");
#else

        VKRequest r = new VKRequest();
        r.url = "apps.sendRequest?user_id=" + friend.id +
            "&text=hello_from_vk_plugin2" +
            "&type=request&name=sayhello1";
        // https://dev.vk.com/ru/method/apps.sendRequest
        r.CallBackFunction = OnAppSendRequest2;
        VkApi.VkApiInstance.Call(r);

#endif
    }


    public override void Invite()
    {
        
        if (friend != null)
        {
            VKRequest r = new VKRequest();
            r.url = "apps.sendRequest?user_id=" + friend.id +
                "&text=Новая викторина Вконтакте бросает тебе вызов! Установи игру прямо сейчас!"+
                "&type=invite&name=maininvite";
            // https://dev.vk.com/ru/method/apps.sendRequest
            r.CallBackFunction = OnAppSendRequest;
            VkApi.VkApiInstance.Call(r);
        }
    }

    public override void OnAppSendRequest(VKRequest r)
    {
#if UNITY_EDITOR
        Debug.LogWarning("IN EDITOR!");
        return;
#else
    //пересоздаем все карточки

        base.OnAppSendRequest(r);
        var panel = FriendPanelManager.Instance;
        panel.DeletUserWithId(friend.id);
        panel.PopulateCards();
#endif
    }


    private void OnAppSendRequest2(VKRequest r)
    {
        string errorMessage = string.Empty;
        try
        {
            errorMessage = r.error.error_code;
        }
        catch { errorMessage = string.Empty; }
        if (!string.IsNullOrEmpty(errorMessage))
        {
            GlobalErrorHandler.Instance.Notification.Notify(r);//показывает номер и сообщение ошибки
        }
        else
        {
            GlobalErrorHandler.Instance.Notification.Notify(r.response);
        }
    }

    public void StopGear()
    {
    }
    public void ResetTexture()
    {
        Sprite unkown = UnityEngine.Object.FindObjectOfType<FriendPanelManager>().uknownUserPhoto;
        if (image.sprite != null && image.sprite != unkown)
        {
            UnityEngine.Object.Destroy(image.sprite.texture);
        }
        image.sprite = unkown;
    }
}
