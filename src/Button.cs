/*
 * Draws a centered button every GUI pass and, when it is clicked, dispatches a "click" event with
 * a string payload.
 */
using UnityEngine;
using UnionAssets.FLE;

public class Button : EventDispatcher {

    public static Button instance = null;

    public float w = 150;
    public float h = 50;

    void Awake() {
        instance = this;
    }

    //called by Unity
    void OnGUI() {
        // Centering example: w=150 on an 800-pixel-wide screen gives x=325.
        Rect buttonRect = new Rect((Screen.width-w)/2, (Screen.height-h)/2, w, h);
        if (GUI.Button(buttonRect, "click me")) {
            dispatch("click","hello");
        }
    }
}
