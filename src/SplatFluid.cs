/*
 * Moves a trail-drawing object each frame. Small splats pick a random width, trail time, speed and
 * texture in Start. They then move at 0.2 while startTime runs, blending a downward direction with
 * one pointing away from center by the curve, and afterwards move at their own slower speed. Big
 * splats use fixed widths and slide down at 0.08. Callers should set size and center before Start
 * runs, since widths scale by size.
 */
using UnityEngine;

public class SplatFluid : MonoBehaviour
{
    Vector3 vector;
    float currentSpeed;
    [HideInInspector]
    public Vector3 center;
    [HideInInspector]
    public float size;
    float startTime = 1;
    float speed = 0.05f;
    TrailRenderer trailRenderer;
    public Texture[] textures;
    public Texture bigTexture;
    public AnimationCurve curve;
    public bool big;
    
    void Start()
    {
        trailRenderer = GetComponent<TrailRenderer>();
        if (!big)
        {
            startTime = Random.Range(0.5f, 1f);
            float startWidth = Random.Range(0.007f, 0.017f);
            trailRenderer.startWidth = startWidth * size;
            trailRenderer.endWidth = 0.004f * size;
            // The integer overload returns 8 to 11 and never 12.
            trailRenderer.time = Random.Range(8, 12);
            this.speed = Random.Range(0.008f, 0.07f);
            if (center == Vector3.zero) center = transform.position;
            GetComponent<Renderer>().material.mainTexture = textures[Random.Range(0, textures.Length)];
        }
        else
        {
            trailRenderer.startWidth = 0.14f * size;
            trailRenderer.endWidth = 0.13f * size;
            trailRenderer.time = Random.Range(8, 12);
            GetComponent<Renderer>().material.mainTexture = bigTexture;
        }
    }


    // Update is called once per frame
    void Update()
    {
        if (startTime > 0)
        {
            startTime -= Time.deltaTime;
            currentSpeed = 0.2f;
        }
        else
        {
            currentSpeed = speed;
        }
        if (!big)
        {
            // At a curve value of 0 the step is straight down, and at 1 it points away from
            // center.
            vector = Vector3.Lerp(-Vector3.up, -(center - transform.position).normalized, curve.Evaluate(startTime));
            transform.Translate(vector * Time.deltaTime * currentSpeed);
        }
        else
        {
            transform.Translate(-Vector3.up * Time.deltaTime * 0.08f);
        }
    }
}
