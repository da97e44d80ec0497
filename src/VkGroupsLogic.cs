/*
 * Tracks whether the player belongs to two VK groups and drives one button per group. A member's
 * button opens the group page, and otherwise it sends a groups.join request. Membership lives in
 * static flags, so every instance shares it and it survives scene reloads. A successful join sets
 * the flag and relabels the button.
 */
using UnityEngine;
using com.playGenesis.VkUnityPlugin;

public class VkGroupsLogic : MonoBehaviour {

	public static bool isFruitMember;
	public static bool isVkGamesMember;
    public GameObject FruitBtn;
    public GameObject VkGamesBtn;
    // Use this for initialization
    void Start () {
        // Buttons keep whatever label the scene gives them and are relabeled only for groups
        // already marked as joined.
        if (isFruitMember)
        {
            FruitBtn.GetComponentInChildren<TextMesh>().text = "ОТКРЫТЬ";
        }
        if (isVkGamesMember)
        {
            VkGamesBtn.GetComponentInChildren<TextMesh>().text = "ОТКРЫТЬ";
        }
	}
	
    public void OnFrButtonClick()
    {
        if (isFruitMember)
        {
          
            Application.OpenURL("http://vk.com/public121448288");
        }
        else
        {
            VKRequest request = new VKRequest();
            request.url = "groups.join?group_id=121448288";
            request.CallBackFunction = OnFrGoupJoined;
            VkApi.VkApiInstance.Call(request);
        }
    }

    public void OnFrGoupJoined(VKRequest r)
    {
        // A failed join leaves the flag false, so the next click tries to join again.
        if (r.error != null)
        {
            return;
        }

        isFruitMember = true;
        FruitBtn.GetComponentInChildren<TextMesh>().text = "ОТКРЫТЬ";
    }
   

    /// <summary>
    /// Same relabeling as Start, for callers that change the flags after startup.
    /// </summary>
    public void Refresh()
    {
        if (isFruitMember)
        {
            FruitBtn.GetComponentInChildren<TextMesh>().text = "ОТКРЫТЬ";
        }
        if (isVkGamesMember)
        {
            VkGamesBtn.GetComponentInChildren<TextMesh>().text = "ОТКРЫТЬ";
        }

    }
    public void OnVkGamesButtonClick()
    {
        if (isVkGamesMember)
        {
            Application.OpenURL("https://vk.com/vkgames");
        }
        else
        {
            VKRequest request = new VKRequest();
            request.url = "groups.join?group_id=78616012";
            request.CallBackFunction = OnVkGamesGoupJoined;
            VkApi.VkApiInstance.Call(request);
        }
    }

    public void OnVkGamesGoupJoined(VKRequest r)
    {
        if (r.error != null)
        {
            return;
        }
        isVkGamesMember = true;
        VkGamesBtn.GetComponentInChildren<TextMesh>().text = "ОТКРЫТЬ";
    }
}
