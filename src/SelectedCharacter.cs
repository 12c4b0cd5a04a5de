/*
 * Dresses the character chosen earlier. It puts the same eyebrow sprite on three eyebrow objects
 * and a hair texture on a shared material.
 */
using UnityEngine;
public class SelectedCharacter : MonoBehaviour
{
    public GameObject EyeBrowsSPA;
    public GameObject EyeBrowsMakeUp;
	public GameObject EyeBrowsDressUp;
    public Material Hair;   
    public Sprite[] EyeBrowsSp;   
    public Texture[] HairTex;

	void Start ()
    {		
        // Character-1, -2 and -3 map to index 0, 1 and 2 of EyeBrowsSp and HairTex. Any other
        // value leaves the assigned sprites and texture as they are.
        if(Constants.FacePaintCharacter== "Character-1")
        {
            EyeBrowsSPA.GetComponent<SpriteRenderer>().sprite = EyeBrowsSp[0];
            EyeBrowsMakeUp.GetComponent<SpriteRenderer>().sprite = EyeBrowsSp[0];
			EyeBrowsDressUp.GetComponent<SpriteRenderer>().sprite = EyeBrowsSp[0];
            // Hair is a Material reference, so every renderer using it shows the new texture.
            Hair.mainTexture = HairTex[0];
        }
        if (Constants.FacePaintCharacter == "Character-2")
        {
            EyeBrowsSPA.GetComponent<SpriteRenderer>().sprite = EyeBrowsSp[1];
            EyeBrowsMakeUp.GetComponent<SpriteRenderer>().sprite = EyeBrowsSp[1];
			EyeBrowsDressUp.GetComponent<SpriteRenderer>().sprite = EyeBrowsSp[1];
            Hair.mainTexture = HairTex[1];
        }
        if (Constants.FacePaintCharacter == "Character-3")
        {
            EyeBrowsSPA.GetComponent<SpriteRenderer>().sprite = EyeBrowsSp[2];
            EyeBrowsMakeUp.GetComponent<SpriteRenderer>().sprite = EyeBrowsSp[2];
			EyeBrowsDressUp.GetComponent<SpriteRenderer>().sprite = EyeBrowsSp[2];
            Hair.mainTexture = HairTex[2];
        }
    }	
	void Update ()
    {		
	}
}
