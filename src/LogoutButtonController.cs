/*
 * Toggles the button between logging out and logging in on each click, starting in logout mode.
 */
using UnityEngine;
using UnityEngine.UI;
using com.playGenesis.VkUnityPlugin;
using UnityEngine.SceneManagement;
public class LogoutButtonController : MonoBehaviour {

    Button loginbtn;
    VkApi vkapi;
    private bool doLogout = true;
  
    
    

    void Start() {

        vkapi = VkApi.VkApiInstance;
        loginbtn = GetComponent<Button>();
    }
    public void onClick() {
      
        if (doLogout)
        {
            doLogout = false;
            
            // The current-user panel is reset to a guest card before logout, so it stops showing
            // the previous user.
            FindObjectOfType<CurrentUserPanelLogic>().SetUp(new VKUser
            {
                photo_200 = string.Empty,
                first_name = "Гость",
                last_name = string.Empty
            });
            VkApi.VkApiInstance.Logout();
        }
        else {
            
            doLogout = true;
            VkApi.VkApiInstance.Login();
        }
    }
}
