/*
 * Holds seventeen fixed string values as public fields of one component, hidden from the Inspector
 * so they are read in code rather than edited per object.
 */
using UnityEngine;

public class MyKeys : MonoBehaviour
{
    /// <summary>
    /// Hidden public fields are still serialized, so a value saved with an existing scene or prefab
    /// instance can override a changed initializer here.
    /// </summary>
    [HideInInspector]
    public string k_total = "total";
    [HideInInspector]
    public string k_money = "money";
    [HideInInspector]
    public string k_bax = "bax";
    [HideInInspector]
    public string k_time = "time";
    [HideInInspector]
    public string k_life = "life";
    [HideInInspector]
    public string k_music = "music";
    [HideInInspector]
    public string k_sound = "sound";
    [HideInInspector]
    public string k_skin1 = "skin1";
    [HideInInspector]
    public string k_skin2 = "skin2";
    [HideInInspector]
    public string k_skin3 = "skin3";
    [HideInInspector]
    public string k_sword1 = "sword1";
    [HideInInspector]
    public string k_sword2 = "sword2";
    [HideInInspector]
    public string k_sword3 = "sword3";
    [HideInInspector]
    public string k_sword4 = "sword4";
    [HideInInspector]
    public string k_sword5 = "sword5";
    [HideInInspector]
    public string k_sword6 = "sword6";
    [HideInInspector]
    public string k_isAdMob = "AdMob";
}
