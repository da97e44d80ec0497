/*
 * Holds the material's _TintColor alpha at fadeout while lifeTime counts down, then fades that
 * alpha over fadeout seconds and destroys the object.
 */
using UnityEngine;

public class Splat : MonoBehaviour
{
    public bool dontDestroyOnScoreShow;
    Color color;
    public float lifeTime = 4f;
    public float fadeout = 1;
    void Start()
    {
        color = GetComponent<Renderer>().material.GetColor("_TintColor");
    }
    void Update()
    {
        if (lifeTime > 0)
        {
            lifeTime -= Time.deltaTime;
        }
        else if (fadeout > 0)
        {
            fadeout -= Time.deltaTime;
        }
        else
        {
            Destroy(gameObject);
        }
        // Alpha tracks the remaining fadeout, so the default of 1 fades from opaque to zero.
        color.a = fadeout;
        GetComponent<Renderer>().material.SetColor("_TintColor", color);

    }
}
