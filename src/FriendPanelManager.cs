/*
 * Fetches the signed-in user's VK friends and rebuilds one card per friend under CardsParent.
 * Refresh sends friends.get through VkApi. OnFriendsGot then either reports an error or parses the
 * JSON into the friends list and calls PopulateCards. PopulateCards destroys the old cards and
 * instantiates CardPrefab for each friend, with its index and the unknown-user photo. Awake makes
 * the object the static Instance.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using com.playGenesis.VkUnityPlugin;
using com.playGenesis.VkUnityPlugin.MiniJSON;

/// <summary>
/// Invite dialog: asks VK for the friends and shows one card (InviteLogic) per friend.
/// </summary>
public class FriendPanelManager : MonoBehaviour
{
    public static FriendPanelManager Instance;

    public GameObject CardPrefab;   //карточка друга с InviteLogic и Image
    public Transform CardsParent;
    public Sprite uknownUserPhoto;

    private List<VKUser> friends = new List<VKUser>();
    private List<GameObject> cards = new List<GameObject>();

    void Awake()
    {
        Instance = this;
    }

    public void Refresh()
    {
        VKRequest r = new VKRequest();
        r.url = "friends.get?fields=photo_200";
        r.CallBackFunction = OnFriendsGot;
        VkApi.VkApiInstance.Call(r);
    }

    void OnFriendsGot(VKRequest r)
    {
        if (r.error != null)
        {
            GlobalErrorHandler.Instance.Notification.Notify(r);
            return;
        }
        //{"response":{"count":N,"items":[...]}}
        var dict = Json.Deserialize(r.response) as Dictionary<string, object>;
        var response = dict["response"] as Dictionary<string, object>;
        // The list is cleared only after a reply without error, so a failed request keeps the
        // previous friends and cards.
        friends.Clear();
        foreach (object item in response["items"] as List<object>)
        {
            friends.Add(VKUser.Deserialize(item));
        }
        PopulateCards();
    }

    //пересоздаем все карточки
    public void PopulateCards()
    {
        foreach (GameObject card in cards)
        {
            Destroy(card);
        }
        cards.Clear();

        for (int i = 0; i < friends.Count; i++)
        {
            GameObject card = Instantiate(CardPrefab, CardsParent.position, Quaternion.identity) as GameObject;
            card.transform.parent = CardsParent;
            InviteLogic logic = card.GetComponent<InviteLogic>();
            logic.friend = friends[i];
            // CardNumber is the friend's index in friends, so the first card is 0.
            logic.CardNumber = i;
            logic.image = card.GetComponent<Image>();
            logic.image.sprite = uknownUserPhoto;
            cards.Add(card);
        }
    }

    /// <summary>
    /// Only the friends list changes here. Existing cards stay until PopulateCards runs again.
    /// </summary>
    public void DeletUserWithId(long id)
    {
        friends.RemoveAll(f => f.id == id);
    }
}
