using UnityEngine;

namespace solnerex.core.ui.camera
{
	/// <summary>
	/// Covers the camera view with a solid colour. On mobile platforms this is a curtain quad in
	/// front of the near plane; elsewhere it is a material built from shader.
	/// </summary>
	[RequireComponent(typeof(Camera))]
	public class FadableCamera : MonoBehaviour
	{
		// color to cover the screen with when the percent is 1:
		public Color CoverColor = Color.black;
		
		// percent that the camera is covered, between 0 and 1:
		public float CoverPercent;
		
		// prefab of a mesh object containing a Quad with a texture, for mobile platforms
		[SerializeField]
		private MeshRenderer curtainPrefab;
		
		// shader to use for the FadableCamera material, for desktop platforms.
		[SerializeField]
		private Shader shader;
		
		private const float XY_PAD = 0.01f;
		
		private const float Z_PAD = 0.001f;
		
		// material instance for both desktop and mobile use:
		private Material material;
		
		// curtain on mobile devices:
		private MeshRenderer curtain;
		
		private void Awake()
		{
			if (Application.isMobilePlatform)
			{
				if (curtainPrefab != null)
				{
					curtain = GameObjectUtil.Instantiate(curtainPrefab, transform);
					material = curtain.material;
				}
			}
			else
			{
				// The material is created once here; a shader assigned after Awake is applied to it
				// by Assign.
				material = new Material(shader);
			}
		}

		private void OnDestroy()
		{
			if (material != null)
			{
				// The material is an instance owned by this component, so it is destroyed along
				// with it.
				Destroy(material);
				material = null;
			}
			if (Application.isMobilePlatform && curtain != null)
			{
				Destroy(curtain);
				curtain = null;
			}
		}

		private void LateUpdate()
		{
			if (Application.isMobilePlatform)
			{
				updateCurtainForMobile();
			}
		}

		private void updateCurtainForMobile()
		{
			if (curtain != null)
			{
				if (CoverPercent > 0)
				{
					if (!curtain.gameObject.activeSelf)
					{
						curtain.gameObject.SetActive(true);
					}
					Color c = CoverColor;
					// The alpha is the colour's alpha scaled by coverage. An alpha of 1 at 25%
					// gives 0.25.
					c.a = Mathf.Clamp01(CoverColor.a * Mathf.Clamp01(CoverPercent));
					material.color = c;

					// These are the viewport corners just past the near clip plane. Z_PAD keeps
					// the curtain from being clipped.
					var fpos = GetComponent<Camera>().ViewportToWorldPoint(new Vector3(1, 1, GetComponent<Camera>().nearClipPlane + Z_PAD));
					var upos = GetComponent<Camera>().ViewportToWorldPoint(new Vector3(0, 0, GetComponent<Camera>().nearClipPlane + Z_PAD));

					fpos = transform.InverseTransformPoint(fpos);
					upos = transform.InverseTransformPoint(upos);

					// Twice the local top-right corner spans the centred view edge to edge. XY_PAD
					// adds a little overlap so no seam shows at the borders.
					var cs = Vector3.Scale(fpos, new Vector3(2,2,0) + new Vector3(XY_PAD, XY_PAD, 0));
					cs.z = 1;
					curtain.transform.localScale = cs;
					
					// in local space, will position the curtain a little in front of the camera's near clip plane:
					curtain.transform.localPosition = new Vector3(0f, 0f, fpos.z);
					curtain.enabled = true;
				}
				else if (curtain.gameObject.activeInHierarchy)
				{
					curtain.gameObject.SetActive(false);
				}
			}
		}

		/// <summary>
		/// This has no effect on mobile platforms, which use the curtain prefab instead.
		/// </summary>
		public void Assign(Shader newShader)
		{
			if (!Application.isMobilePlatform)
			{
				shader = newShader;
				if (material != null)
				{
					material.shader = newShader;
				}
			}
		}
	}
}
