// A stand-in for the engine: renderers, materials, placeholder assets, sound, lights, GUI textures and cameras.
using System;

namespace UnityEngine
{
	// Placeholder art and sound carry only a name.
	public class Texture : Object { protected Texture(string name) { this.name = name; } }
	public class Texture2D : Texture { public Texture2D(string name) : base(name) { } }

	public class AudioClip : Object
	{
		internal float length = 1;
		public AudioClip(string name) { this.name = name; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public Material(string name) { this.name = name; }
		internal Material(Material source) : this(source.name) { color = source.color; mainTexture = source.mainTexture; mainTextureOffset = source.mainTextureOffset; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		bool instanced;

		// The renderer's own copy of sharedMaterial, made on first read.
		public Material material
		{
			get
			{
				if (!instanced) { sharedMaterial = new Material(sharedMaterial); instanced = true; }
				return sharedMaterial;
			}
		}

		internal override Component Copy() { var c = (Renderer)base.Copy(); c.instanced = false; return c; }
	}

	public class MeshRenderer : Renderer { }

	public class Light : Behaviour
	{
		public float intensity = 1;
		public Color color = Color.white;
	}

	public class GUITexture : Behaviour
	{
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
		public Texture texture;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool playOnAwake = true, mute;
		internal bool awoken;
		public float pitch = 1, volume = 1;
		double endTime = double.NegativeInfinity;

		// Plays for the clip's length, counted in real time, or until Stop.
		public bool isPlaying => Host.realTime < endTime;
		public void Play() { if (clip != null) endTime = Host.realTime + clip.length; }
		public void Stop() => endTime = double.NegativeInfinity;
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		// The enabled camera tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (GameObject g in Host.Live())
				{
					var c = g.GetComponent<Camera>();
					if (g.tag == "MainCamera" && c != null && c.enabled) return c;
				}
				return null;
			}
		}

		// A perspective projection onto Screen.width by Screen.height; z is the depth.
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float f = Screen.height / 2f / (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			return new Vector3(Screen.width / 2f + v.x / v.z * f, Screen.height / 2f + v.y / v.z * f, v.z);
		}
	}
}
