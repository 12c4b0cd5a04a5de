/*
 * Applies dress-up choices to the character: each category has an array of textures or sprites and
 * a renderer, and a button swaps the renderer's image to the chosen entry and logs it. The int
 * setters index the array directly, while the GameObject setters find the entry whose name equals
 * the pressed button object's name. OnClickOpenCatagory shows one category panel and remembers it,
 * and the name-based setters put that category's name in their analytics event, so a category must
 * be opened before any item in it is chosen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using GameAnalyticsSDK;

public class DressUPManager : MonoBehaviour
{
    public ParticleSystem StarsParticles;
    public AudioSource audiosource;
    public AudioClip ActivityDoneSound;
    public static DressUPManager Instance;
    public GameObject[] CatagoriesArray;
    /// <summary>
    /// Each of these objects must carry the renderer its setter fetches: HairQuad a MeshRenderer,
    /// and the rest SpriteRenderers.
    /// </summary>
    public GameObject HairQuad, HeadPieceSpriteRenderer, EarPieceSpriteRenderer, NeckPieceSpriteRenderer, HandPieceSpriteRenderer, DressSpriteRenderer, ShoesSpriteRenderer, EyeBallSpriteRenderer1, EyeBallSpriteRenderer2, LipsSpriteRenderer;
    public Sprite[] LipsSprite, EyeBallSprite;
    public Texture[] HairTexture;
    public Sprite[] HeadPieceSprite, EarPieceSprite, NeckPieceSprite, HandPieceSprite, ShoesSprite, DressSprite;
    // For Analytics
    GameObject CatagoryObj;



    // Use this for initialization
    void Start()
    {
        Instance = this;
    }
    // Update is called once per frame
    void Update()
    {

    }

    public void OnClickChangeHairF(int i)
    {
        // The index comes from the button, and a value outside HairTexture throws
        // IndexOutOfRangeException before anything changes. Reading material gives this renderer
        // its own material copy, so only this quad's texture changes.
        HairQuad.GetComponent<MeshRenderer>().material.mainTexture = HairTexture[i];

        GameAnalytics.NewDesignEvent("DressUpSceneHairChanged " + HairTexture[i].name);
    }
    public void OnClickChangeHeadPieceF(int i)
    {
        HeadPieceSpriteRenderer.GetComponent<SpriteRenderer>().sprite = HeadPieceSprite[i];

        GameAnalytics.NewDesignEvent("DressUpSceneHeadPieceChanged  " + HeadPieceSprite[i].name);
    }
    public void OnClickChangeEarPieceF(int i)
    {
        EarPieceSpriteRenderer.GetComponent<SpriteRenderer>().sprite = EarPieceSprite[i];

        GameAnalytics.NewDesignEvent("DressUpSceneEarPieceChanged  " + EarPieceSprite[i].name);
    }
    public void OnClickChangeNeckPieceF(int i)
    {
        NeckPieceSpriteRenderer.GetComponent<SpriteRenderer>().sprite = NeckPieceSprite[i];

        GameAnalytics.NewDesignEvent("DressUpSceneNeckPieceChanged  " + NeckPieceSprite[i].name);
    }
    public void OnClickChangeHandPieceF(int i)
    {
        HandPieceSpriteRenderer.GetComponent<SpriteRenderer>().sprite = HandPieceSprite[i];
        GameAnalytics.NewDesignEvent("DressUpSceneHandPieceChanged  " + HandPieceSprite[i].name);
    }
    public void OnClickChangeLipsF(int i)
    {
        LipsSpriteRenderer.GetComponent<SpriteRenderer>().sprite = LipsSprite[i];

        GameAnalytics.NewDesignEvent("DressUpSceneLipsChanged  " + LipsSprite[i].name);
    }
    public void OnClickChangeEyesF(int i)
    {
        EyeBallSpriteRenderer1.GetComponent<SpriteRenderer>().sprite = EyeBallSprite[i];
        // Both eyes get the same sprite, so they always match.
        EyeBallSpriteRenderer2.GetComponent<SpriteRenderer>().sprite = EyeBallSprite[i];
        GameAnalytics.NewDesignEvent("DressUpSceneEyeBallChanged  " + EyeBallSprite[i].name);
    }

    public void PlayStarParticles()
    {
        // Runs after every name-based selection, even when no entry matched the button's name.
        StarsParticles.Play();
        audiosource.PlayOneShot(ActivityDoneSound);
        
    }

    public void OnClickOpenCatagory(GameObject Catagory)
    {
        UIHelper.Instance.ResetAllBools();
        for (int i = 0; i < CatagoriesArray.Length; i++)
        {

            // Categories are matched by name, and every panel that doesn't match is hidden,
            // leaving at most one open. If no name matches, all panels are hidden and CatagoryObj
            // keeps the previous category.
            if (CatagoriesArray[i].name == Catagory.name)
            {
                CatagoriesArray[i].SetActive(true);
                GameAnalytics.NewDesignEvent("UI_Navigation : DressUp_Screen : " + Catagory.name + "_BtnClick");
                CatagoryObj = Catagory;

            }
            else
                CatagoriesArray[i].SetActive(false);

        }
    }



    public void OnClickChangeHair(GameObject Style)
    {
        for (int i = 0; i < HairTexture.Length; i++)
        {

            // The button object's name must equal the texture's name exactly. With no match the
            // hair stays as it was; if two entries share the name, each is applied in turn and the
            // later one stays.
            if (HairTexture[i].name == Style.name)
            {
                HairQuad.GetComponent<MeshRenderer>().material.mainTexture = HairTexture[i];
                // Example: with category Hair open and style Hair3 chosen, the event reads
                // "UI_Navigation : DressUp_Screen : Hair_BtnClick : Item_Selected :(Hair3)".
                GameAnalytics.NewDesignEvent("UI_Navigation : DressUp_Screen : " + CatagoryObj.name + "_BtnClick : Item_Selected :(" + HairTexture[i].name + ")");

            }

        }
        PlayStarParticles();
    }


    public void OnClickChangeHeadPiece(GameObject Style)
    {

        // Uses the same name-matching rule as hair, applied to the head piece sprite, and the
        // other piece setters below follow it too.
        for (int i = 0; i < HeadPieceSprite.Length; i++)
        {

            if (HeadPieceSprite[i].name == Style.name)
            {
                HeadPieceSpriteRenderer.GetComponent<SpriteRenderer>().sprite = HeadPieceSprite[i];
                GameAnalytics.NewDesignEvent("UI_Navigation : DressUp_Screen : " + CatagoryObj.name + "_BtnClick : Item_Selected :(" + HeadPieceSprite[i].name + ")");

            }

        }
        PlayStarParticles();
    }
    public void OnClickChangeEarPiece(GameObject Style)
    {
        for (int i = 0; i < EarPieceSprite.Length; i++)
        {

            if (EarPieceSprite[i].name == Style.name)
            {
                
                EarPieceSpriteRenderer.GetComponent<SpriteRenderer>().sprite = EarPieceSprite[i];
                GameAnalytics.NewDesignEvent("UI_Navigation : DressUp_Screen : " + CatagoryObj.name + "_BtnClick : Item_Selected :(" + EarPieceSprite[i].name + ")");
            }

        }
        PlayStarParticles();
    }
    public void OnClickChangeNeckPiece(GameObject Style)
    {
        for (int i = 0; i < NeckPieceSprite.Length; i++)
        {

            if (NeckPieceSprite[i].name == Style.name)
            {
                NeckPieceSpriteRenderer.GetComponent<SpriteRenderer>().sprite = NeckPieceSprite[i];
                GameAnalytics.NewDesignEvent("UI_Navigation : DressUp_Screen : " + CatagoryObj.name + "_BtnClick : Item_Selected :(" + NeckPieceSprite[i].name + ")");

            }

        }
        PlayStarParticles();
    }
    public void OnClickChangeHandPiece(GameObject Style)
    {

        for (int i = 0; i < HandPieceSprite.Length; i++)
        {

            if (HandPieceSprite[i].name == Style.name)
            {
                HandPieceSpriteRenderer.GetComponent<SpriteRenderer>().sprite = HandPieceSprite[i];
                GameAnalytics.NewDesignEvent("UI_Navigation : DressUp_Screen : " + CatagoryObj.name + "_BtnClick : Item_Selected :(" + HandPieceSprite[i].name + ")");

            }

        }
        PlayStarParticles();
    }
    public void OnClickChangeShoesPiece(GameObject Style)
    {

        for (int i = 0; i < ShoesSprite.Length; i++)
        {

            if (ShoesSprite[i].name == Style.name)
            {
                ShoesSpriteRenderer.GetComponent<SpriteRenderer>().sprite = ShoesSprite[i];
                GameAnalytics.NewDesignEvent("UI_Navigation : DressUp_Screen : " + CatagoryObj.name + "_BtnClick : Item_Selected :(" + ShoesSprite[i].name + ")");

            }

        }
        PlayStarParticles();
    }
    public void OnClickChangeDressPiece(GameObject Style)
    {

        for (int i = 0; i < DressSprite.Length; i++)
        {

            if (DressSprite[i].name == Style.name)
            {
                DressSpriteRenderer.GetComponent<SpriteRenderer>().sprite = DressSprite[i];
                GameAnalytics.NewDesignEvent("UI_Navigation : DressUp_Screen : " + CatagoryObj.name + "_BtnClick : Item_Selected :(" + DressSprite[i].name + ")");

            }

        }
        PlayStarParticles();
    }


}
