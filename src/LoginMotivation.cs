/*
 * Decides at start whether to prompt a player who is not logged in to VK and whose system language
 * is Russian, or to show the menu tabs straight away. Closing the prompt with Hide or Login
 * reveals the tabs either way, and Login also starts the VK login afterwards.
 */
using UnityEngine;

using com.playGenesis.VkUnityPlugin;
using com.playGenesis.VkUnityPlugin.MiniJSON;
using UnityEngine.UI;


    public class LoginMotivation : MonoBehaviour
    {
     
        public ShowPanel VkLoginMotivationPanel;
        public GameObject[] menutab;
        public GameObject vkmain;

    // Use this for initialization
    void Start()
    {
        if (!VkApi.VkApiInstance.IsUserLoggedIn && Application.systemLanguage.ToString() == "Russian")
        {
            VkLoginMotivationPanel.GetComponent<ShowPanel>().Show();
        }
        else
        {
            ShowMenuItems();
        }
    }

    void ShowMenuItems()
    {
        foreach (GameObject item in menutab)
        {
            item.SetActive(true);
        }
        // Non-Russian systems get neither the VK block nor tabs 3 and 4, so menutab needs at least
        // five entries.
        if (Application.systemLanguage.ToString() == "Russian")
        {
            vkmain.SetActive(true);
        }
        else
        {
            menutab[3].SetActive(false);
            menutab[4].SetActive(false);
        }
    }

    public void Hide()
    {
        VkLoginMotivationPanel.GetComponent<ShowPanel>().Hide();
        ShowMenuItems();
    }

    public void Login()
    {
        VkLoginMotivationPanel.GetComponent<ShowPanel>().Hide();
        ShowMenuItems();
        VkApi.VkApiInstance.Login();
    }


    }
