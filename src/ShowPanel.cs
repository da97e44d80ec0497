using UnityEngine;

/// <summary>
/// A VK panel that shows and hides itself.
/// </summary>
public class ShowPanel : MonoBehaviour
{
    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
