using UnityEngine;

[ExecuteInEditMode]
[RequireComponent (typeof(Camera))]
public class TCP2_CameraDepth : MonoBehaviour
{
	public bool RenderDepth = true;

	void OnEnable ()
	{
		SetCameraDepth ();
	}

	void OnValidate ()
	{
		SetCameraDepth ();
	}

	void SetCameraDepth ()
	{
		var cam = GetComponent<Camera> ();

		#if UNITY_5_4
			if (RenderDepth)
				cam.depthTextureMode |= DepthTextureMode.Depth;
			else
			cam.depthTextureMode &= ~DepthTextureMode.Depth;
		#else
			if (RenderDepth)
				cam.depthTextureMode |= DepthTextureMode.Depth;
			else
				cam.depthTextureMode &= ~DepthTextureMode.Depth;
		#endif
	}
}
