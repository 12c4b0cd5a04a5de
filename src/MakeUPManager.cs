/*
 * Runs the makeup screen, where category buttons show one panel at a time and item buttons apply
 * hair, lips, eyes, jewellery or face paint to the character. Each item handler finds the clicked
 * button's name in a sprite or texture array, applies the entry at that index, and passes the same
 * index to DressUPManager. Face paint runs in three stages: OnClickBringBrush resets PaintManager,
 * OnSelectionBrush1 to 3 hand it a stencil texture, and OnProgressValueChange moves to the next
 * stage when the PaintManager slider reaches 1. State is shared through Constants.FacePaintTheme,
 * Constants.isPaintingMask and the static isBrush flags.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class MakeUPManager : MonoBehaviour {

	/// <summary>
	/// Assigned in Start rather than Awake, so other scripts that read it in their own Awake get
	/// null.
	/// </summary>
	public static MakeUPManager Instance;

	public GameObject[] CatagoriesArray;

	public GameObject LipsSpriteRenderer,HairQuad,LipstickImage,EyeBallSpriteRenderer1,EyeBallSpriteRenderer2,HeadPieceSpriteRenderer,EarPieceSpriteRenderer,NeckPieceSpriteRenderer;

	public Texture [] HairMat;
	public Sprite [] LipStickSprite;
	public Sprite [] LipsSprite;
	public Texture2D [] LipstickFaceTextures;
	public Sprite [] EyeBallSprite;
	public Sprite [] HeadPieceSprite;
	public Sprite [] EarPieceSprite;
	public Sprite [] NeckPieceSprite;

	public GameObject ToolsPanelLips,ToolsPanelEraser,ToolsPanelBrushes;
	public GameObject [] FacePaintMasks;
	public Texture2D [] AnimalMasksBrush1,AnimalMasksBrush2,AnimalMasksBrush3;
	public Texture2D [] SuperHeroMasksBrush1,SuperHeroMasksBrush2 ,SuperHeroMasksBrush3;
	public Texture2D [] HalloweenMasksBrush1,HalloweenMasksBrush2,HalloweenMasksBrush3;
	public Texture2D [] HighSchoolMasksBrush1,HighSchoolMasksBrush2,HighSchoolMasksBrush3;
	public Texture2D DefaultFace;
	public Sprite [] AnimalHints,SuperHeroHints,HalloweenHints,HighSchoolHints;

	/// <summary>
	/// Set by OnClickBringBrush; its name is the key the brush-selection methods look up in the
	/// Brush1 arrays.
	/// </summary>
	public GameObject SelectedMask;

	/// <summary>
	/// Each flag is set when its brush is picked and cleared when that brush's progress reaches
	/// full. Being static, they outlive this component.
	/// </summary>
	public static bool isBrush1,isBrush2,isBrush3;

	public GameObject Hint;
	public GameObject EyesAnimation,FaceBlockers,LipsBlockers,MaskProgressBar;
	/// <summary>
	/// Null until a category is opened, and every item handler's analytics string reads its name,
	/// so OnClickOpenCatagory must run before any item click.
	/// </summary>
	private GameObject CatagoryObj;

	public AudioSource audiosSource;
	public AudioClip activityDoneClip;

	public ParticleSystem StarParticles_Hair,StarParticles_Eyes, StarParticles_NeckLace,
	StarParticles_Earings,
	StarParticles_HeadPiece,
	StarParticles_Mask;
	
	// Use this for initialization
	void Start () 
	{
		Instance = this;
		SelectedThemeMasksOpen ();
	}
	void Update()
	{
	}
	public void SelectedThemeMasksOpen()
	{
		// Only the panel at index FacePaintTheme stays active; if the theme is out of range, every
		// panel is hidden.
		for(int i=0;i<FacePaintMasks.Length;i++)
		{
			if(i == Constants.FacePaintTheme)
			{
				FacePaintMasks[Constants.FacePaintTheme].SetActive(true);
			}
			else
			{
				FacePaintMasks[i].SetActive(false);
			}
		}
	}
	public void OnClickOpenCatagory(GameObject Catagory)
	{
		UIHelper.Instance.ResetAllBools();
		// Hides the progress bar and all three tool panels so nothing from the previous category
		// stays on screen.
		MaskProgressBar.SetActive(false);
		ToolsPanelLips.SetActive(false);
		ToolsPanelEraser.SetActive(false);
		ToolsPanelBrushes.SetActive(false);
		for(int i=0;i<CatagoriesArray.Length;i++)
		{
			// Panels are matched by GameObject name. If no name matches, every panel is hidden and
			// CatagoryObj keeps its old value.
			if(CatagoriesArray[i].name == Catagory.name)
			{
				CatagoriesArray[i].SetActive(true);
				CatagoryObj = Catagory;
				GameAnalyticsSDK.GameAnalytics.NewDesignEvent("UI_Navigation : MakeUp_Screen : "+Catagory.name+"_BtnClick");
			}
			else
			{
				CatagoriesArray[i].SetActive(false);
			}
		}
	}
	public void OnClickChangeHair(GameObject Style)
	{
		// If no texture name matches, nothing is applied, but the sparkle effect still plays.
		for(int i = 0 ; i < HairMat.Length ; i++)
		{
			if(HairMat[i].name == Style.name)
			{
				// Reading .material gives this renderer its own material instance, so the texture
				// change does not reach other renderers that share the asset.
				HairQuad.GetComponent<MeshRenderer>().material.mainTexture = HairMat[i];
				DressUPManager.Instance.OnClickChangeHairF(i);
				GameAnalyticsSDK.GameAnalytics.NewDesignEvent("UI_Navigation : MakeUp_Screen : "+CatagoryObj.name+"_BtnClick : Item_Selected :("+HairMat[i].name+")"); 
			}
		}
		StarParticles_Hair.Play ();
	}
	public void OnClickChangeLips(GameObject Color)
	{
		// Hides the lips sprite and switches the paint setup to lip mode: LipsBlockers on,
		// FaceBlockers off, and isPaintingMask off so PaintManager stops updating the progress
		// slider.
		LipsSpriteRenderer.SetActive(false);
		LipsBlockers.SetActive(true);
		FaceBlockers.SetActive(false);
		Constants.isPaintingMask = false;
		ToolsPanelLips.SetActive(true);
		// Resetting before PlayForward makes the panel slide in again on every click, even if it
		// is already showing.
		ToolsPanelLips.GetComponent<TweenPosition>().ResetToBeginning();
		ToolsPanelLips.GetComponent<TweenPosition>().PlayForward();
		for(int i = 0 ; i < LipStickSprite.Length ; i++)
		{
			// The matched index is also used in LipsSprite and LipstickFaceTextures, so all three
			// arrays must list the same colours in the same order.
			if(LipStickSprite[i].name == Color.name)
			{
				LipstickImage.GetComponent<Image>().sprite = LipStickSprite[i];
				LipstickImage.GetComponent<Image>().SetNativeSize();
				LipsSpriteRenderer.GetComponent<SpriteRenderer>().sprite = LipsSprite[i];
				PaintManager.Instance.AssignSourceTexture(LipstickFaceTextures[i]);
				DressUPManager.Instance.OnClickChangeLipsF(i);
				GameAnalyticsSDK.GameAnalytics.NewDesignEvent("UI_Navigation : MakeUp_Screen : "+CatagoryObj.name+"_BtnClick : Item_Selected :("+LipsSprite[i].name+")"); 
			}

		}
	}
	public void OnClickChangeEyeBall1(GameObject Color)
	{
		for(int i = 0 ; i < EyeBallSprite.Length ; i++)
		{
			if(EyeBallSprite[i].name == Color.name)
			{
				EyeBallSpriteRenderer1.GetComponent<SpriteRenderer>().sprite = EyeBallSprite[i];
				DressUPManager.Instance.OnClickChangeEyesF(i);
				GameAnalyticsSDK.GameAnalytics.NewDesignEvent("UI_Navigation : MakeUp_Screen : "+CatagoryObj.name+"_BtnClick : Item_Selected :("+EyeBallSprite[i].name+")"); 
			}
		}
		StarParticles_Eyes.Play ();
		audiosSource.PlayOneShot(activityDoneClip);
	}
	/// <summary>
	/// Only swaps the second eye sprite: no DressUPManager call, analytics, particles or sound.
	/// </summary>
	public void OnClickChangeEyeBall2(GameObject Color)
	{
		for(int i = 0 ; i < EyeBallSprite.Length ; i++)
		{
			if(EyeBallSprite[i].name == Color.name)
			{
				EyeBallSpriteRenderer2.GetComponent<SpriteRenderer>().sprite = EyeBallSprite[i];

			}
		}
	}
	public void OnClickChangeHeadPiece(GameObject Style)
	{
		for(int i = 0 ; i < HeadPieceSprite.Length ; i++)
		{
			if(HeadPieceSprite[i].name == Style.name)
			{
				HeadPieceSpriteRenderer.GetComponent<SpriteRenderer>().sprite = HeadPieceSprite[i];
				DressUPManager.Instance.OnClickChangeHeadPieceF(i);
				GameAnalyticsSDK.GameAnalytics.NewDesignEvent("UI_Navigation : MakeUp_Screen : "+CatagoryObj.name+"_BtnClick : Item_Selected :("+HeadPieceSprite[i].name+")"); 
			}
		}
		StarParticles_HeadPiece.Play ();
		audiosSource.PlayOneShot(activityDoneClip);
	}
	public void OnClickChangeEarPiece(GameObject Style)
	{
		for(int i = 0 ; i < EarPieceSprite.Length ; i++)
		{
			if(EarPieceSprite[i].name == Style.name)
			{
				EarPieceSpriteRenderer.GetComponent<SpriteRenderer>().sprite = EarPieceSprite[i];
				DressUPManager.Instance.OnClickChangeEarPieceF(i);
				GameAnalyticsSDK.GameAnalytics.NewDesignEvent("UI_Navigation : MakeUp_Screen : "+CatagoryObj.name+"_BtnClick : Item_Selected :("+EarPieceSprite[i].name+")"); 
			}
		}
		StarParticles_Earings.Play ();
		audiosSource.PlayOneShot(activityDoneClip);
	}
	public void OnClickChangeNeckPiece(GameObject Style)
	{
		for(int i = 0 ; i < NeckPieceSprite.Length ; i++)
		{
			if(NeckPieceSprite[i].name == Style.name)
			{
				NeckPieceSpriteRenderer.GetComponent<SpriteRenderer>().sprite = NeckPieceSprite[i];
				DressUPManager.Instance.OnClickChangeNeckPieceF(i);
				GameAnalyticsSDK.GameAnalytics.NewDesignEvent("UI_Navigation : MakeUp_Screen : "+CatagoryObj.name+"_BtnClick : Item_Selected :("+NeckPieceSprite[i].name+")"); 
			}
		}
		StarParticles_NeckLace.Play ();
		audiosSource.PlayOneShot(activityDoneClip);
	}
	// FACE PAINT
	public void OnClickBringEraser()
	{
		LipsBlockers.SetActive(false);
		// Setting DefaultFace as the source means painting copies the default face's pixels back
		// onto the face, which erases earlier paint.
		FaceBlockers.SetActive(true);
		Constants.isPaintingMask = false;
		ToolsPanelEraser.SetActive(true);
		ToolsPanelEraser.GetComponent<TweenPosition>().ResetToBeginning();
		ToolsPanelEraser.GetComponent<TweenPosition>().PlayForward();
		PaintManager.Instance.AssignSourceTexture (DefaultFace);
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Eraser Selected "); 
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("UI_Navigation : MakeUp_Screen : "+CatagoryObj.name+"_BtnClick : Item_Selected :(Eraser Selected )"); 
	}
	public void OnClickBringBrush(GameObject Mask)
	{
		LipsSpriteRenderer.SetActive(true);
		MaskProgressBar.SetActive(true);
		LipsBlockers.SetActive(false);
		FaceBlockers.SetActive(true);	
		// Remembered so the later brush choice can look up this mask's stencils by name.
		SelectedMask = Mask;
		// ToolsPanelBrushes must have at least three children, one per brush stage. All are
		// hidden, then the first is shown.
		for(int i = 0;i < 3;i++)
		{
			ToolsPanelBrushes.transform.GetChild(i).gameObject.SetActive(false);
		}
		PaintManager.Instance.progressManager.value = 0;
		ToolsPanelBrushes.SetActive(true);
		ToolsPanelBrushes.GetComponent<TweenPosition>().ResetToBeginning();
		ToolsPanelBrushes.GetComponent<TweenPosition>().PlayForward();
		ToolsPanelBrushes.transform.GetChild(0).gameObject.SetActive(true);
		Constants.isPaintingMask = true;
		isBrush1 = false;
		PaintManager.Instance.allPixels.Clear ();
		PaintManager.Instance.progressManager.value = 0;
		// A null source stops PaintManager from painting until a brush is picked from the panel.
		PaintManager.Instance.AssignSourceTexture(null);
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("UI_Navigation : MakeUp_Screen : "+CatagoryObj.name+"_BtnClick : Item_Selected :"+SelectedMask.name); 
	}
	public void OnSelectionBrush1()
	{
		Debug.Log(SelectedMask.name);
		Debug.Log(AnimalMasksBrush1[0].name);
		isBrush1 = true;
		// Themes map as 0 Animal, 1 Halloween, 2 HighSchool, 3 SuperHero. The loop always reads
		// seven entries, so every mask, brush and hint array must hold at least seven.
		for(int i=0;i<7;i++)
		{
			if(Constants.FacePaintTheme == 0 && AnimalMasksBrush1[i].name == SelectedMask.name)
			{
				PaintManager.Instance.AssignSourceTexture(AnimalMasksBrush1[i]);
				Hint.GetComponent<Image>().sprite = AnimalHints[i];
			}
			if(Constants.FacePaintTheme == 1 && HalloweenMasksBrush1[i].name == SelectedMask.name)
			{
				PaintManager.Instance.AssignSourceTexture(HalloweenMasksBrush1[i]);
				Hint.GetComponent<Image>().sprite = HalloweenHints[i];
			}
			if(Constants.FacePaintTheme == 2 && HighSchoolMasksBrush1[i].name == SelectedMask.name)
			{
				PaintManager.Instance.AssignSourceTexture(HighSchoolMasksBrush1[i]);
				Hint.GetComponent<Image>().sprite = HighSchoolHints[i];
			}
			if(Constants.FacePaintTheme == 3 && SuperHeroMasksBrush1[i].name == SelectedMask.name)
			{
				PaintManager.Instance.AssignSourceTexture(SuperHeroMasksBrush1[i]);
				Hint.GetComponent<Image>().sprite = SuperHeroHints[i];
			}
		}
	}
	public void OnSelectionBrush2()
	{
		isBrush2 = true;
		for(int i=0;i<7;i++)
		{
			// The lookup matches names in the Brush1 arrays and then takes the Brush2 texture at
			// the same index, so all brush arrays of a theme must list masks in the same order.
			if(Constants.FacePaintTheme == 0 && AnimalMasksBrush1[i].name == SelectedMask.name)
			{
				PaintManager.Instance.AssignSourceTexture(AnimalMasksBrush2[i]);
				Hint.GetComponent<Image>().sprite = AnimalHints[i];
			}
			if(Constants.FacePaintTheme == 1 && HalloweenMasksBrush1[i].name == SelectedMask.name)
			{
				PaintManager.Instance.AssignSourceTexture(HalloweenMasksBrush2[i]);
				Hint.GetComponent<Image>().sprite = HalloweenHints[i];
			}
			if(Constants.FacePaintTheme == 2 && HighSchoolMasksBrush1[i].name == SelectedMask.name)
			{
				PaintManager.Instance.AssignSourceTexture(HighSchoolMasksBrush2[i]);
				Hint.GetComponent<Image>().sprite = HighSchoolHints[i];
			}
			if(Constants.FacePaintTheme == 3 && SuperHeroMasksBrush1[i].name == SelectedMask.name)
			{
				PaintManager.Instance.AssignSourceTexture(SuperHeroMasksBrush2[i]);
				Hint.GetComponent<Image>().sprite = SuperHeroHints[i];
			}
		}
	}
	public void OnSelectionBrush3()
	{
		isBrush3 = true;
		for(int i=0;i<7;i++)
		{
			// Same index lookup as brush 2, through the Brush1 names, to pick the Brush3 texture.
			if(Constants.FacePaintTheme == 0 && AnimalMasksBrush1[i].name == SelectedMask.name)
			{
				PaintManager.Instance.AssignSourceTexture(AnimalMasksBrush3[i]);
				Hint.GetComponent<Image>().sprite = AnimalHints[i];
			}
			if(Constants.FacePaintTheme == 1 && HalloweenMasksBrush1[i].name == SelectedMask.name)
			{
				PaintManager.Instance.AssignSourceTexture(HalloweenMasksBrush3[i]);
				Hint.GetComponent<Image>().sprite = HalloweenHints[i];
			}
			if(Constants.FacePaintTheme == 2 && HighSchoolMasksBrush1[i].name == SelectedMask.name)
			{
				PaintManager.Instance.AssignSourceTexture(HighSchoolMasksBrush3[i]);
				Hint.GetComponent<Image>().sprite = HighSchoolHints[i];
			}
			if(Constants.FacePaintTheme == 3 && SuperHeroMasksBrush1[i].name == SelectedMask.name)
			{
				PaintManager.Instance.AssignSourceTexture(SuperHeroMasksBrush3[i]);
				Hint.GetComponent<Image>().sprite = SuperHeroHints[i];
			}
		}
	}
	public void OnProgressValueChange()
	{
		// Example: while isBrush1 is true and the slider reaches 1, the panel moves to child 1,
		// the flag clears, and the slider and allPixels reset. The slider is now 0, so the brush 2
		// and 3 checks below fail in the same call and only one stage advances at a time.
		if(isBrush1 && PaintManager.Instance.progressManager.value >= 1f)
		{
			ToolsPanelBrushes.transform.GetChild(0).gameObject.SetActive(false);
			ToolsPanelBrushes.transform.GetChild(1).gameObject.SetActive(true);
			ToolsPanelBrushes.GetComponent<TweenPosition>().ResetToBeginning();
			ToolsPanelBrushes.GetComponent<TweenPosition>().PlayForward();
			isBrush1 = false;
			PaintManager.Instance.allPixels.Clear ();
			PaintManager.Instance.progressManager.value = 0;
			// Painting stops until the player picks the next brush.
			PaintManager.Instance.AssignSourceTexture(null);
			StarParticles_Mask.Play();
			audiosSource.PlayOneShot(activityDoneClip);
		}
		if(isBrush2 && PaintManager.Instance.progressManager.value >= 1f)
		{
			ToolsPanelBrushes.transform.GetChild(1).gameObject.SetActive(false);
			ToolsPanelBrushes.transform.GetChild(2).gameObject.SetActive(true);
			ToolsPanelBrushes.GetComponent<TweenPosition>().ResetToBeginning();
			ToolsPanelBrushes.GetComponent<TweenPosition>().PlayForward();
			isBrush2 = false;
			PaintManager.Instance.allPixels.Clear ();
			PaintManager.Instance.progressManager.value = 0;
			PaintManager.Instance.AssignSourceTexture(null);
			StarParticles_Mask.Play();
			audiosSource.PlayOneShot(activityDoneClip);
		}
		if(isBrush3 && PaintManager.Instance.progressManager.value >= 1f)
		{
			// The last stage hides the brush panel and the progress bar but leaves the current
			// source texture assigned.
			ToolsPanelBrushes.transform.GetChild(2).gameObject.SetActive(false);
			ToolsPanelBrushes.GetComponent<TweenPosition>().ResetToBeginning();
			ToolsPanelBrushes.GetComponent<TweenPosition>().PlayForward();
			isBrush3 = false;
			PaintManager.Instance.allPixels.Clear ();
			PaintManager.Instance.progressManager.value = 0;
			MaskProgressBar.SetActive(false);
			StarParticles_Mask.Play();
			audiosSource.PlayOneShot(activityDoneClip);
		}

	}
	public void OnSelectToolCloseEyes()
	{
		EyesAnimation.GetComponent<SpriteAnimation>().enabled = false;
		// Stops the eye animation and shows frame index 29 as a still image, so frames must hold
		// at least thirty entries.
		EyesAnimation.GetComponent<SpriteRenderer>().sprite = EyesAnimation.GetComponent<SpriteAnimation>().frames[29];
		ShowHint ();
	}
	public void OnDeselectToolPlayEyesAnimation()
	{
		EyesAnimation.GetComponent<SpriteAnimation>().enabled = true;
		HideHint ();
	}
	void ShowHint()
	{
		// Calling ResetToBeginning between the PlayForward calls restarts the scale tween from its
		// start even if it was mid-play.
		Hint.GetComponent<TweenScale>().PlayForward();
		Hint.GetComponent<TweenScale>().ResetToBeginning();
		Hint.GetComponent<TweenScale>().PlayForward();
	}
	void HideHint()
	{
		// Plays the scale tween backwards, from wherever it is, to shrink the hint away.
		Hint.GetComponent<TweenScale>().PlayReverse();
	}
}
