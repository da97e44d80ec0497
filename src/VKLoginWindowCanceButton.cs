/*
 * Hides the object two levels above this button, closing its window.
 */
using UnityEngine;

public class VKLoginWindowCanceButton : MonoBehaviour {

    public void CloseWindow()
    {
        transform.parent.parent.gameObject.SetActive(false);
    }
}
