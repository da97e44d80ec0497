// Stand-in for what the Unity engine's renderer and audio would draw or play: these components only
// keep their values (no picture, no sound), so the host can print what the screen shows.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		private Material m_material;
		public Material sharedMaterial = new Material();
		// As in Unity, each renderer gets its own copy of the material on first use.
		public Material material
		{
			get { return m_material ?? (m_material = new Material(sharedMaterial)); }
			set { m_material = value; }
		}
	}

	public sealed class Material : Object
	{
		private Dictionary<string, Color> m_colors = new Dictionary<string, Color>();
		public Texture mainTexture;
		public Material() { }
		public Material(Material source)
		{
			m_colors = new Dictionary<string, Color>(source.m_colors);
			mainTexture = source.mainTexture;
		}
		public void SetColor(string name, Color color) { m_colors[name] = color; }
		public Color GetColor(string name)
		{
			Color c;
			return m_colors.TryGetValue(name, out c) ? c : Color.white;
		}
	}

	public class Texture : Object { }
	public sealed class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
	}
	public sealed class Sprite : Object
	{
		public Texture2D texture;
	}

	public sealed class TrailRenderer : Renderer
	{
		public float startWidth, endWidth, time;
	}

	public sealed class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public float lineSpacing = 1f;
	}

	public sealed class GUITexture : Behaviour
	{
		public Color color = Color.clear;
		public Rect pixelInset;
	}

	public struct Keyframe
	{
		public float time, value;
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	// Straight lines between the keys, held flat beyond them.
	public sealed class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
		public float Evaluate(float time)
		{
			if (keys == null || keys.Length == 0) return 0f;
			if (time <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
				if (time <= keys[i].time)
				{
					Keyframe a = keys[i - 1], b = keys[i];
					return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
				}
			return keys[keys.Length - 1].value;
		}
	}

	public sealed class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	// Nothing is heard: the source only knows what it plays.
	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool isPlaying { get; private set; }
		public AudioClip lastOneShot { get; private set; }

		public override bool enabled
		{
			get { return base.enabled; }
			set { base.enabled = value; if (!value) Stop(); }
		}
		public void Play() { if (enabled) isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { if (enabled) lastOneShot = clip; }
	}
}

namespace UnityEngine.UI
{
	public sealed class Image : Behaviour
	{
		public Sprite sprite;
	}
}

namespace UnityEngine.SceneManagement { }
namespace UnityEngine.SocialPlatforms { }
