// Stand-in for the Unity engine's Camera: the main-camera lookup, its settings and plain pinhole projection; it renders nothing.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public Color backgroundColor { get; set; }
		public float fieldOfView { get; set; } = 60f;
		public RenderTexture targetTexture { get; set; }

		// The first enabled camera on an active object tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.Objects)
				{
					if (!go || !go.activeInHierarchy || !go.CompareTag("MainCamera"))
						continue;
					foreach (Component c in go.m_Components)
					{
						if (c is Camera cam && cam && cam.m_Enabled)
							return cam;
					}
				}
				return null;
			}
		}

		int pixelWidth
		{
			get { return targetTexture != null ? targetTexture.width : Screen.width; }
		}

		int pixelHeight
		{
			get { return targetTexture != null ? targetTexture.height : Screen.height; }
		}

		// Pixels from the bottom-left corner; z is the distance in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float tanHalf = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float aspect = (float)pixelWidth / pixelHeight;
			float x = p.x / (p.z * tanHalf * aspect);
			float y = p.y / (p.z * tanHalf);
			return new Vector3((x + 1f) * 0.5f * pixelWidth, (y + 1f) * 0.5f * pixelHeight, p.z);
		}

		public void Render()
		{
		}
	}
}
