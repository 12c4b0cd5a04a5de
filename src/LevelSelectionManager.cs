/*
 * Drives the level-selection screen: Start turns on the pre-gameplay music, seeds the
 * unlocked-level count, and enables, decorates and stars each unlocked level button. Buttons call
 * SelectLevel to record the chosen level, and Next or BackDelay to change scene after a click
 * sound. Next shows a loading bar before loading OnSelectLevelLoad.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelSelectionManager : MonoBehaviour {

	public AudioSource audioSource;
	public AudioClip BtnClick;
	public AudioClip PopUp;
	public GameObject levels;
	private int levelsUnlocked;
	private int levelsUnlockedFree;
	public GameObject loadingImg ;
	public int LevelsYouWantToKeepUnlocked = 1;
	public string OnBackLevelLoad;
	public string OnSelectLevelLoad;
	public Sprite sp;
	public GameObject audiosourceS;

	void Start () {

		// GameObject.Find returns null when no active object has this name, and the next line
		// would then throw.
		audiosourceS = GameObject.Find ("BeforeGamePlayMusic");
		audiosourceS.GetComponent<AudioSource> ().enabled = true ;

		// A stored 0 and a missing key both read as 0, so either case is replaced by
		// LevelsYouWantToKeepUnlocked.
		if (PlayerPrefs.GetInt (Constants.PlayerPrefsLevelsUnLocked, 0) == 0) {

			PlayerPrefs.SetInt (Constants.PlayerPrefsLevelsUnLocked, LevelsYouWantToKeepUnlocked);
			print ("UnlockPrefernce" + PlayerPrefs.GetInt (Constants.PlayerPrefsLevelsUnLocked));
		}

		levelsUnlocked = PlayerPrefs.GetInt (Constants.PlayerPrefsLevelsUnLocked);

		// With levelsUnlocked 3, children 0 to 2 become interactable and get sprite sp on their
		// child 2. For each, the "Stars"+(i+1) value lights that many star slots under child 3.
		for (int i = 0; i < levels.transform.GetChildCount(); i++) {

			if (i < levelsUnlocked) {

				Debug.Log (PlayerPrefs.GetInt ("Stars" + i));
				for (int j = 0; j < PlayerPrefs.GetInt ("Stars" + (i + 1)); j++) {

					levels.transform.GetChild (i).GetChild(3).GetChild (j).GetChild (0).gameObject.SetActive (true);
				}
				levels.transform.GetChild (i).GetComponent<Button> ().interactable = true;
				Debug.Log (levels.transform.GetChild (i).GetChild ( 1).gameObject.name);
				levels.transform.GetChild (i).GetChild (2).gameObject.GetComponent<Image> ().sprite = sp;
				levels.transform.GetChild (i).GetChild (2).gameObject.GetComponent<Image> ().SetNativeSize();
			} 	
		
		}
	}


	void Update () {

	}

	public void Back(){
		SceneManager.LoadScene (OnBackLevelLoad);
	}

	public void BackDelay(){
		ButtonClickSound ();
		Invoke ("Back", 1.0f);

	}

	public void Next(){
		ButtonClickSound ();

		// Together with the two-second delay in ShowLoading, the scene loads about three seconds
		// after the click.
		Invoke ("ShowLoading", 1f); 

	} 


	public void ShowLoading(){
		if (loadingImg != null) {
			loadingImg.SetActive (true);
			InvokeRepeating ("LoadingFill", 0, Time.deltaTime);
		} else {
			Debug.Log (" No Loading Image Found");
		}
		Invoke ("LoadLevelAfterDelay", 2f);
	}


	public void LoadingFill(){

		loadingImg.transform.GetChild (0).GetChild (0).GetComponent<Image> ().fillAmount += Time.deltaTime;
	}



public void SelectLevel(int selectedLevel){
		Constants.LevelNumber = selectedLevel;
	}
		
public void LoadLevelAfterDelay(){
		Application.LoadLevel (OnSelectLevelLoad);
	}
	
	public void ButtonClickSound(){
		if (audioSource && BtnClick != null) {
			audioSource.PlayOneShot (BtnClick);
		} else {
			Debug.Log ("No Button Click Sound Found");
		}
	}
	public void PopUpSound(){
		if (audioSource && PopUp != null) {
			audioSource.PlayOneShot (PopUp);
		} else {
			Debug.Log ("No Pop Up Sound Found");
		}
	}
}
