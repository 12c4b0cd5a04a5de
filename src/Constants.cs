/*
 * Holds game-wide values in static fields, which survive scene loads for the rest of the run but
 * are not saved between runs; the other scripts keep lasting state in PlayerPrefs. ActivityPrefs
 * carries the name of the last item unlocked by video, and FacePaintCharacter holds the name of
 * the selected character.
 */
using UnityEngine;

public class Constants : MonoBehaviour
{
    public static string Gold = "Gold", Diamond = "Diamond", Cash = "Cash", Gem = "Gem", Points = "Points", UnLockAll = "UnlockAll";
    public static int LevelCompleteCounter;
    public static int LevelNumber = 1;
    public static string PlayerPrefsLevelsUnLocked = "Levels";
    public static string RateUsPref = "RateUs";
    public static string ActivityPrefs = "0";
    public static int StarCount = 3;
    public static string FacePaintCharacter = "Character-1";
    public static bool isUsingBooster = false;
    public static bool BoosterAeloVera = false;
    public static bool BoosterMud = false;
    public static bool BoosterSteam = false;
    public static int BeforeGpSound = 0;
    public static bool isRewardedVideoShown;
    public static string PageHint = "PageHint";
    public static bool isGameEnd = false,isLevelFailed = false, isLevelFailedTime = false, isLevelFailedHealth = false, isLevelCompleted = false, isLevelPaused= false, isLevelRevivePanel = false;
    public static bool isTutorailShowing = false;
    public static int FacePaintTheme;

    public static bool isGameDone = false;

    public static bool isPaintingMask = false;

    public static bool isEnd = false;  

    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
