using UnityEngine;
using UnityEngine.UI;
using com.playGenesis.VkUnityPlugin;

/// <summary>
/// Base of a VK friend card: the friend, the card's photo and the invite.
/// </summary>
public class FriendManager : MonoBehaviour
{
    public VKUser friend;
    public Image image;

    public virtual void Invite()
    {
    }

    //ответ на apps.sendRequest: ошибку показываем
    public virtual void OnAppSendRequest(VKRequest r)
    {
        if (r.error != null)
        {
            GlobalErrorHandler.Instance.Notification.Notify(r);
        }
    }
}
