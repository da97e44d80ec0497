using UnityEngine;

/// <summary>
/// A clip with its volume and loop flag, set in the Inspector and played by Control_Audio.
/// </summary>
[System.Serializable]
public class AudioResourse
{
	public AudioClip m_clip;        //звук
	public float m_volume = 1f;     //громкость 0..1
	public bool m_isLoop;           //повтор
}
