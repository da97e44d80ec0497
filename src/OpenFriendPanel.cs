/*
 * Activates the friend-invite dialog before refreshing its FriendPanelManager, because inactive
 * children are not found.
 */
using UnityEngine;

public class OpenFriendPanel : MonoBehaviour {
    public GameObject friendInviteDialog;

    public void OpenPanel() {

        friendInviteDialog.SetActive(true);
      friendInviteDialog.GetComponentInChildren<FriendPanelManager>().Refresh();

    }


}
