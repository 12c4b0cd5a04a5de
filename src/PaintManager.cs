/*
 * Paints the face while the left mouse button is held: a ray from the brush tip hits the paintable
 * mesh, and pixels around the hit are copied from sourceTexture into the mesh's texture. Awake
 * gives the face a copy of its texture to edit. MakeUPManager chooses the source through
 * AssignSourceTexture, where null stops painting, and reads allPixels and the slider to track
 * progress.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PaintManager : MonoBehaviour {


	public static PaintManager Instance;

	public GameObject Paintable;
	public LayerMask mask;
	public Camera cam;
	public MeshRenderer rendererMainTex;
	public Texture2D texture;
	public Texture2D sourceTexture;
	public Texture2D destinationTexture;
	public Transform brushTip;
	public Slider progressManager;
	public int radius = 10;
	int totalAppliedPixels;
	List<int> pointX = new List<int>();
	List<int> pointY = new List<int>();
	/// <summary>
	/// Holds distinct x coordinates only, and progress is its count divided by 200.
	/// </summary>
	public List<int> allPixels = new List<int>();

	void Awake()
	{
		Instance = this;
		Paintable = GameObject.FindGameObjectWithTag("Paintable");
		rendererMainTex = Paintable.GetComponent<MeshRenderer>();
		// Instantiate copies the texture, so painting changes this copy and leaves the shared
		// asset untouched.
		texture = Instantiate(rendererMainTex.material.mainTexture) as Texture2D;
		rendererMainTex.material.mainTexture = texture;
	}
	public void ResetPaintable()
	{
		Paintable = GameObject.FindGameObjectWithTag("Paintable");
		rendererMainTex = Paintable.GetComponent<MeshRenderer>();
		texture = Instantiate(rendererMainTex.material.mainTexture) as Texture2D;
		rendererMainTex.material.mainTexture = texture;
	}
	public void AssignDressUpdatedFaceToDressUpMat()
	{
		Paintable = GameObject.FindGameObjectWithTag("Paintable");
		rendererMainTex = Paintable.GetComponent<MeshRenderer>();
		rendererMainTex.material.mainTexture = texture;
	}

	// Use this for initialization
	void Start () 
	{
		destinationTexture = texture;	
	}

	public void AssignSourceTexture(Texture2D _tex)
	{
		sourceTexture = _tex;
		// Finds the brush tip again on every assignment, so a tagged BrushTip object must exist
		// whenever a source is set.
		brushTip = GameObject.FindGameObjectWithTag("BrushTip").transform;
	}

	void FixedUpdate ()
	{
		// Cleared before the early return so points from an earlier step are never painted again.
		pointX.Clear();
		pointY.Clear();
		if (!Input.GetMouseButton(0))
		{
			return;
		}
		if (sourceTexture)
		{
			RaycastHit Hit;

			if (!Physics.Raycast (brushTip.position, brushTip.forward, out Hit, 1000, mask))
			{
				return;
			}
			if (!Hit.collider.gameObject.CompareTag("Paintable"))
			{
				return;
			}
			MeshRenderer tmpMeshRenderer = Hit.transform.GetComponent<MeshRenderer>();
			MeshCollider meshCollider = Hit.collider as MeshCollider;
			if (tmpMeshRenderer == null || meshCollider == null)
			{
				return;
			}

			destinationTexture = tmpMeshRenderer.material.mainTexture as Texture2D;
			Vector2 pixelUV = Hit.textureCoord;
			pixelUV.x *= destinationTexture.width;
			pixelUV.y *= destinationTexture.height;
			int centerV =(int) pixelUV.y;
			int centerU = (int)pixelUV.x;
			 // Fills a disc row by row, walking left from centerU and then right from centerU+1
			 // while inside the radius. Example: radius 10 gives 11 + 10 = 21 pixels on the centre
			 // row. The loop stops before centerV+radius, so the top row is skipped.
			 for (int y = centerV - radius; y < centerV+radius; y++)
                {
                    for (int x = centerU; (x - centerU) * (x - centerU) + (y - centerV) * (y - centerV) <= radius * radius; x--)
                    {
						pointX.Add(x);
						pointY.Add(y);
                    }
                    for (int x = centerU + 1; (x - centerU) * (x - centerU) + (y - centerV) * (y - centerV) <= radius * radius; x++)
                    {
						 pointX.Add(x);
						pointY.Add(y);
                    }
                }
				for(int j=0;j<pointX.Count;j++)
				{
                     // Copies the source pixel at the same coordinates, so source and destination
                     // must share the same layout.
                     destinationTexture.SetPixel(pointX[j],pointY[j],sourceTexture.GetPixel(pointX[j],pointY[j]));
					 totalAppliedPixels++;
					 if(!allPixels.Contains (pointX [j]))
					 {
						allPixels.Add (pointX [j]);
					 }
				}
            // Apply uploads all the SetPixel changes to the GPU in one call per step.
            destinationTexture.Apply();
		}
		// Example: one dab of radius 10 covers 21 distinct columns, giving 21/200 = 0.105. The
		// value is written on every step while the button is held, even when no source is set.
		if (Constants.isPaintingMask)
			progressManager.value = (float)allPixels.Count/200;
	}
}
