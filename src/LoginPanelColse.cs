using UnityEngine;
using UnityEngine.SceneManagement;
using com.playGenesis.VkUnityPlugin;

public class LoginPanelColse : MonoBehaviour 
{
    // Use this for initialization
	void Start () 
    {

	}

    // Update is called once per frame
	void Update () 
    {
        // This is polled every frame, so the panel hides itself as soon as a user is logged in.
        if (VkApi.VkApiInstance.IsUserLoggedIn)
        {
            this.gameObject.SetActive(false);
        }

	}
}
