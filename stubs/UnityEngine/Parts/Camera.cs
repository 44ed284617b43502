// Stand-in for UnityEngine's Camera and Screen (Unity engine is absent): a perspective camera looking along +Z of its
// transform; screen points are pixels from the bottom-left corner of a Screen.width x Screen.height screen.
using System;

namespace UnityEngine
{
	[Flags] public enum DepthTextureMode { None = 0, Depth = 1, DepthNormals = 2, MotionVectors = 4 }

	public sealed class Camera : Behaviour
	{
		float m_FieldOfView = 60f, m_NearClipPlane = 0.3f;
		DepthTextureMode m_DepthTextureMode;
		public float fieldOfView { get => m_FieldOfView; set => m_FieldOfView = value; }
		public float nearClipPlane { get => m_NearClipPlane; set => m_NearClipPlane = value; }
		public DepthTextureMode depthTextureMode { get => m_DepthTextureMode; set => m_DepthTextureMode = value; }
		public float aspect => (float)Screen.width / Screen.height;

		/// <summary>
		/// Unity returns null here when no enabled camera is tagged MainCamera; this stub falls
		/// back to the first enabled camera it finds.
		/// </summary>
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (Camera c in FindObjectsOfType<Camera>())
				{
					if (!c.enabled) continue;
					if (c.gameObject.tag == "MainCamera") return c;
					if (first == null) first = c;
				}
				return first;
			}
		}

		float TanHalf => (float)Math.Tan(m_FieldOfView * 0.5f * Math.PI / 180.0);

		public Vector3 WorldToScreenPoint(Vector3 _Position)
		{
			Quaternion r = transform.rotation;
			Vector3 d = _Position - transform.position;
			float x = Vector3.Dot(d, r * Vector3.right), y = Vector3.Dot(d, r * Vector3.up), z = Vector3.Dot(d, r * Vector3.forward);
			float h = z * TanHalf, w = h * aspect;
			return new Vector3((x / w + 1f) * 0.5f * Screen.width, (y / h + 1f) * 0.5f * Screen.height, z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 _Position)
		{
			float z = _Position.z, h = z * TanHalf, w = h * aspect;
			var local = new Vector3((_Position.x / Screen.width * 2f - 1f) * w, (_Position.y / Screen.height * 2f - 1f) * h, z);
			return transform.position + transform.rotation * local;
		}
	}

	public static class Screen
	{
		public static int width { get; set; } = 1080;
		public static int height { get; set; } = 1920;
	}
}
