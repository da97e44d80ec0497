using UnityEngine;
using UnityEngine.UI;
using com.playGenesis.VkUnityPlugin;

public class LoginButtonController : MonoBehaviour {

    Button loginbtn;
	
	// Update is called once per frame
	void Update () {
	    
	}

    /// <summary>
    /// Button handler that starts the VK login flow through the shared VkApi instance.
    /// </summary>
    public void onLogin()
    {
        VkApi.VkApiInstance.Login();
        
    }
}
