using UnityEngine;
using com.playGenesis.VkUnityPlugin;

/// <summary>
/// Panel of the signed-in VK user: shows the first and last name.
/// </summary>
public class CurrentUserPanelLogic : MonoBehaviour
{
    public TextMesh UserName;

    public void SetUp(VKUser user)
    {
        //у гостя фамилии нет, лишний пробел убираем
        UserName.text = (user.first_name + " " + user.last_name).Trim();
    }
}
