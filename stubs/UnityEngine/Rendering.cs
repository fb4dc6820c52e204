// Stand-in for the Unity engine: cameras, renderers and render textures. They keep the state
// their callers set and read and draw nothing; a camera projects points with plain maths.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public partial class Camera : Behaviour
	{
		[SerializeField] float m_FieldOfView = 60f;
		[SerializeField] float m_NearClipPlane = 0.3f;
		[SerializeField] float m_FarClipPlane = 1000f;
		[SerializeField] bool m_Orthographic;
		[SerializeField] float m_OrthographicSize = 5f;
		[SerializeField] Rect m_PixelRect;
		[SerializeField] RenderTexture m_TargetTexture;

		/// <summary>The first enabled camera tagged "MainCamera".</summary>
		public static Camera main { get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); } }

		public float fieldOfView { get { return m_FieldOfView; } set { m_FieldOfView = value; } }
		public float nearClipPlane { get { return m_NearClipPlane; } set { m_NearClipPlane = value; } }
		public float farClipPlane { get { return m_FarClipPlane; } set { m_FarClipPlane = value; } }
		public bool orthographic { get { return m_Orthographic; } set { m_Orthographic = value; } }
		public float orthographicSize { get { return m_OrthographicSize; } set { m_OrthographicSize = value; } }
		public RenderTexture targetTexture { get { return m_TargetTexture; } set { m_TargetTexture = value; } }
		// The whole screen, or the target texture, until a rectangle is set.
		public Rect pixelRect
		{
			get
			{
				if (m_PixelRect.width > 0f && m_PixelRect.height > 0f) return m_PixelRect;
				return m_TargetTexture != null ? new Rect(0, 0, m_TargetTexture.width, m_TargetTexture.height) : new Rect(0, 0, Screen.width, Screen.height);
			}
			set { m_PixelRect = value; }
		}

		// x and y in pixels from the bottom left, z the distance in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			Rect r = pixelRect;
			float halfHeight = m_Orthographic ? m_OrthographicSize : Mathf.Tan(m_FieldOfView * Mathf.Deg2Rad / 2f) * v.z;
			float halfWidth = halfHeight * r.width / r.height;
			return new Vector3(r.x + (v.x / halfWidth + 1f) / 2f * r.width, r.y + (v.y / halfHeight + 1f) / 2f * r.height, v.z);
		}
		// The world point at distance z in front of the camera under the screen point x, y.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Rect r = pixelRect;
			float halfHeight = m_Orthographic ? m_OrthographicSize : Mathf.Tan(m_FieldOfView * Mathf.Deg2Rad / 2f) * position.z;
			float halfWidth = halfHeight * r.width / r.height;
			Vector3 v = new Vector3(((position.x - r.x) / r.width * 2f - 1f) * halfWidth, ((position.y - r.y) / r.height * 2f - 1f) * halfHeight, position.z);
			return transform.position + transform.rotation * v;
		}
	}

	public partial class Renderer : Component
	{
		[SerializeField] bool m_Enabled = true;
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
	}

	public partial class LineRenderer : Renderer
	{
		[SerializeField] Vector3[] m_Positions = new Vector3[2];
		[SerializeField] Color m_StartColor = Color.white;
		[SerializeField] Color m_EndColor = Color.white;

		public void SetPosition(int index, Vector3 position) { m_Positions[index] = position; }
		public void SetColors(Color start, Color end) { m_StartColor = start; m_EndColor = end; }
	}

	public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
	public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, ARGBHalf = 2, RGB565 = 4, ARGB4444 = 5, Default = 7 }

	public partial class RenderTexture : Texture
	{
		static readonly List<RenderTexture> _temporary = new List<RenderTexture>();

		public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
		{
			this.width = width;
			this.height = height;
			this.depth = depth;
			this.format = format;
		}
		public int depth { get; set; }
		public RenderTextureFormat format { get; set; }
		bool _created;

		// A temporary texture is taken back from the released ones of the same kind when one is free.
		public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format)
		{
			RenderTexture free = _temporary.FirstOrDefault(t => t.width == width && t.height == height && t.depth == depthBuffer && t.format == format);
			if (free != null) { _temporary.Remove(free); return free; }
			return new RenderTexture(width, height, depthBuffer, format) { _created = true };
		}
		public static void ReleaseTemporary(RenderTexture temp) { if (temp != null && !_temporary.Contains(temp)) _temporary.Add(temp); }
		public void Release() { _created = false; }
		public void DiscardContents() { }
	}

	public partial struct LayerMask
	{
		// Unity's built-in layers; any other name gets the next free user layer, from 8 up.
		static readonly List<string> _names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName)) return -1;
			if (!_names.Contains(layerName)) _names.Add(layerName);
			return _names.IndexOf(layerName);
		}
	}
}
