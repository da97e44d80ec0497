// Stand-in for the 2D Toolkit plug-in: a sprite that keeps the name of the sprite it shows, and a sprite animator.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    // The name of the sprite shown (nothing is drawn).
    public string spriteName;

    public void SetSprite(string name)
    {
        spriteName = name;
    }
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    // How many times Play was called.
    public int playCount;

    public void Play()
    {
        playCount++;
    }
}
