// Stand-in for UnityEngine's cameras, lights, renderers, materials, textures and particles; they keep the values set on them (the engine is not available here).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, farClipPlane = 1000f, orthographicSize = 5f;
		public bool orthographic;
		public Color backgroundColor;
		public float[] layerCullDistances = new float[32];

		public static Camera main
		{
			get
			{
				foreach (var c in FindObjectsOfType<Camera>())
					if (c != null && c.enabled && c.gameObject.activeInHierarchy && c.gameObject.tag == "MainCamera") return c;
				return null;
			}
		}

		// Half height of the view at the given depth, and the width/height ratio of the screen.
		float HalfHeight(float depth) => orthographic ? orthographicSize : depth * (float)Math.Tan(fieldOfView * Math.PI / 360.0);
		static float Aspect => Screen.height > 0 ? (float)Screen.width / Screen.height : 1f;

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 p = transform.InverseTransformPoint(position);
			float h = HalfHeight(p.z);
			return h == 0f ? new Vector3(0.5f, 0.5f, p.z) : new Vector3(0.5f + p.x / (2f * h * Aspect), 0.5f + p.y / (2f * h), p.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float h = HalfHeight(position.z);
			return transform.TransformPoint(new Vector3((position.x - 0.5f) * 2f * h * Aspect, (position.y - 0.5f) * 2f * h, position.z));
		}
	}

	public enum LightShadows { None = 0, Hard = 1 }

	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1f, shadowStrength = 1f;
		public LightShadows shadows;
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object>();
		internal Renderer owner;

		public Material()
		{
		}

		public Material(Material source)
		{
			name = source.name;
			foreach (var p in source.values) values[p.Key] = p.Value;
		}

		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public Color GetColor(string name) => values.TryGetValue(name, out object v) ? (Color)v : default;
		public void SetColor(string name, Color value) => values[name] = value;
		public float GetFloat(string name) => values.TryGetValue(name, out object v) ? (float)v : 0f;
		public void SetFloat(string name, float value) => values[name] = value;
		public void SetTexture(string name, Texture value) => values[name] = value;
	}

	public class Renderer : Component
	{
		public Material sharedMaterial { get; set; }

		// Like Unity, the first read of material gives this renderer its own copy of the shared material.
		public Material material
		{
			get
			{
				if (sharedMaterial == null || sharedMaterial.owner != this)
					sharedMaterial = new Material(sharedMaterial ?? new Material()) { owner = this };
				return sharedMaterial;
			}
			set => sharedMaterial = value;
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public enum TextureFormat { ETC_RGB4 = 34 }

	public class Texture2D : Texture
	{
		/// <summary>
		/// Only the size is kept; format and mipChain are ignored and the texture holds no pixels.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipChain)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Cubemap : Texture
	{
	}

	// Nothing is emitted here, so a particle system is never alive.
	public class ParticleSystem : Component
	{
		public bool IsAlive(bool withChildren) => false;
	}

	public static class Gizmos
	{
		public static Color color { get; set; }

		public static void DrawLine(Vector3 from, Vector3 to)
		{
		}

		public static void DrawWireSphere(Vector3 center, float radius)
		{
		}
	}

	public static class GL
	{
		/// <summary>
		/// Nothing is cleared in this stub, unlike Unity, which clears the active render target.
		/// </summary>
		public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor)
		{
		}
	}
}
