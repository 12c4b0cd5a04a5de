/*
 * Plays through the GamePlay scene past the spa: dress up, the background photo, pause, objective,
 * rate-us, level completion, failure, rewarded videos, the post-photo offer, and the brush size
 * and speed tools. Stage starts a fresh run in GamePlay on the chosen platform and calls
 * Game.NextStages that many times; 1 reaches make-up, 2 dress up and 3 the background stage. Some
 * tests call UIHelper or ad methods directly to reach states the buttons alone do not. Results are
 * read from prefs, Constants statics, Time.timeScale and counts of log lines.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SessionTests
{
    static void Stage(int next, RuntimePlatform platform = RuntimePlatform.LinuxPlayer)
    {
        Game.Start(platform, "GamePlay");
        Game.NextStages(next);
    }

    [Fact]
    public void DressUpPiecesAreChosenByNameInOneOpenCategory()
    {
        Stage(2);
        Game.Do("click HandPiece", "click Bracelet-2", "click Shoes", "click Shoes-1", "click Dress", "click Dress-2", "click Hair", "click Hair-2");
        // After four picks, exactly one of the seven categories is open, the first in the array.
        Assert.Equal(new[] { true, false, false, false, false, false, false }, DressUPManager.Instance.CatagoriesArray.Select(c => c.activeSelf));
        Assert.Equal("Bracelet-2", DressUPManager.Instance.HandPieceSpriteRenderer.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("Shoes-1", DressUPManager.Instance.ShoesSpriteRenderer.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("Dress-2", DressUPManager.Instance.DressSpriteRenderer.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("Hair-2", DressUPManager.Instance.HairQuad.GetComponent<MeshRenderer>().material.mainTexture.name);
        // Each of the four picks logs one sparkle line and one activity-done sound.
        Assert.Equal(4, Game.Count("[particles] DressUpSparkles"));
        Assert.Equal(4, Game.Count("[sound] ActivityDone"));
    }

    [Fact]
    public void APhotoOnABackgroundEndsTheGameAndThemeSelectionOpensOnce()
    {
        Stage(3);
        Game.Do("click Beach");
        // The background quad takes the shared material named after the clicked button, and the
        // chooser closes.
        Assert.Equal("Beach", Game.Get<MeshRenderer>("Background").sharedMaterial.name);
        Assert.False(Game.Shown("Backgrounds"));
        Game.Do("click TakePhoto");
        Assert.True(Game.Shown("Polaroid"));
        // TakePhoto sets isGameDone, which the later NewTheme click relies on.
        Assert.True(Constants.isGameDone);
        Assert.Contains("[sound] ScreenShot", Game.Log);
        Game.Do("wait 1", "click NewTheme");
        Assert.Equal("ThemeSelection", Game.Scene);
        Assert.False(Constants.isEnd);
    }

    [Fact]
    public void ThemeSelectionDoesNotOpenBeforeThePhoto()
    {
        Stage(3);
        Game.Do("wait 1");
        // Called before any photo, while isGameDone is still false, this must not load theme
        // selection.
        UIHelper.Instance.OnThemeSelection();
        Game.Do("wait 0.1");
        Assert.Equal("GamePlay", Game.Scene);
    }

    [Fact]
    public void PauseStopsMusicAndTimeAfterTheWaitUntilResumeOrHome()
    {
        Stage(0, RuntimePlatform.Android);
        Game.Do("click Pause");
        Assert.True(Game.Shown("PausePopup"));
        Assert.Contains("[sound] PopUp", Game.Log);
        Assert.Contains("[sound] GamePlayMusic stops", Game.Log);
        // Time stops between 0.4 and 0.6 seconds after Pause.
        Game.Do("wait 0.4");
        Assert.Equal(1f, Time.timeScale);
        Game.Do("wait 0.2");
        Assert.Equal(0f, Time.timeScale);
        Game.Do("click Resume", "wait 1.1");
        Assert.False(Game.Shown("PausePopup"));
        Assert.Contains("[sound] GamePlayMusic plays", Game.Log);
        // Resuming at once, before that wait ends, keeps time at 1 three seconds later. The pause
        // interstitial is logged once across the two pauses.
        Game.Do("click Pause", "click Resume", "wait 3");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1, Game.Count("[ads] interstitial 1 shown"));
        Game.Do("click Pause", "wait 1", "click PauseHome", "wait 1.1");
        Assert.Equal("MainMenu", Game.Scene);
    }

    [Fact]
    public void ObjectiveRateUsAndMenuButtonsWork()
    {
        Stage(0);
        Game.Do("click Objective");
        Assert.True(Game.Shown("ObjectivePopup"));
        // Opening the objective sets the tutorial flag.
        Assert.True(Constants.isTutorailShowing);
        Game.Do("click CloseObjective", "wait 1.1");
        Assert.False(Game.Shown("ObjectivePopup"));
        Game.Do("click RateUs", "click Rate");
        Assert.Contains("[url] https://play.google.com/store/apps/details?id=com.fp.facepaint", Game.Log);
        Game.Do("click Later");
        Assert.False(Game.Shown("RateUsPopup"));
        Game.Do("click Menu");
        Assert.Equal("MainMenu", Game.Scene);
    }

    [Fact]
    public void FinishingTheLevelShowsItsStarsAndNextLevelOpensLevelSelection()
    {
        Stage(3);
        Game.Do("click TakePhoto", "wait 1", "click Finish");
        Assert.True(Game.Shown("SuccessPopup"));
        Assert.True(Game.Shown("Star3"));
        // A fresh run's star count is 3, which is saved for level 1.
        Assert.Equal(3, PlayerPrefs.GetInt("Stars1"));
        Assert.Contains("[sound] Success", Game.Log);
        Game.Do("wait 1");
        // A second after the success popup, time is stopped.
        Assert.Equal(0f, Time.timeScale);
        Game.Do("click NextLevel");
        Assert.Equal("LevelSelection", Game.Scene);
        Game.Do("click Level1", "wait 3.5");
        Assert.Equal("GamePlay", Game.Scene);
    }

    [Fact]
    public void BestStarsAreKeptAndOnlyTheHighestLevelUnlocksTheNext()
    {
        Stage(0);
        PlayerPrefs.SetInt("Levels", 2);
        Constants.LevelNumber = 2;
        // Completing level 2 while Levels is 2 raises Levels to 3.
        UIHelper.Instance.levelCompleteFunction();
        Assert.Equal(3, PlayerPrefs.GetInt("Levels"));
        // Completing it again with StarCount 1 keeps the better 3 in Stars2, and Levels stays at
        // 3. Level 1 then saves its first star count of 1 without touching Levels.
        Constants.StarCount = 1;
        UIHelper.Instance.levelCompleteFunction();
        Assert.Equal(3, PlayerPrefs.GetInt("Stars2"));
        Assert.Equal(3, PlayerPrefs.GetInt("Levels"));
        Constants.LevelNumber = 1;
        UIHelper.Instance.levelCompleteFunction();
        Assert.Equal(3, PlayerPrefs.GetInt("Levels"));
        Assert.Equal(1, PlayerPrefs.GetInt("Stars1"));
    }

    [Fact]
    public void RateUsIsAskedOnEverySecondCompletionUntilRated()
    {
        Stage(0);
        // The popup skips the first completion and shows on the second.
        UIHelper.Instance.levelCompleteFunction();
        Assert.False(Game.Shown("RateUsPopup"));
        UIHelper.Instance.levelCompleteFunction();
        Assert.True(Game.Shown("RateUsPopup"));
        Game.Do("click Later");
        // With RateUs set, neither the third nor the fourth completion shows it.
        PlayerPrefs.SetInt("RateUs", 1);
        UIHelper.Instance.levelCompleteFunction();
        UIHelper.Instance.levelCompleteFunction();
        Assert.False(Game.Shown("RateUsPopup"));
    }

    [Fact]
    public void GivingUpShowsTheFailPopupAndStopsTimeUntilRetryOrHome()
    {
        Stage(0);
        Game.Do("click Pause", "click GiveUp");
        Assert.True(Game.Shown("FailPopup"));
        Assert.Contains("[sound] Fail", Game.Log);
        Game.Do("wait 1");
        Assert.Equal(0f, Time.timeScale);
        Game.Do("click Retry", "wait 1.1");
        // Retry reloads GamePlay, so its scene line appears a second time, and time runs again.
        Assert.Equal(2, Game.Count("[scene] GamePlay"));
        Assert.Equal(1f, Time.timeScale);
        Game.Do("click Pause", "click GiveUp", "wait 1", "click FailHome", "wait 1.1");
        Assert.Equal("MainMenu", Game.Scene);
    }

    [Fact]
    public void ARewardedVideoUnlocksAPlainItemOnce()
    {
        Stage(1, RuntimePlatform.Android);
        Game.Do("click Hair", "click Hair-3");
        Assert.True(Game.Shown("VideoPanel"));
        Game.Do("click Watch");
        Assert.Equal(1, PlayerPrefs.GetInt("Hair-3"));
        Assert.False(GameObject.Find("Hair-3").transform.GetChild(0).gameObject.activeSelf);
        Assert.False(Game.Shown("VideoPanel"));
        // The pref is reset and a fresh video is played straight from the ad object. Hair-3 stays
        // 0, so the reward handler from Watch was used once and not kept.
        PlayerPrefs.SetInt("Hair-3", 0);
        ConsoliAds.Instance.LoadRewarded(2);
        Game.Do("wait 1.1");
        ConsoliAds.Instance.ShowRewardedVideo(2);
        Assert.Equal(0, PlayerPrefs.GetInt("Hair-3"));
    }

    [Fact]
    public void AVideoThatDoesNotPlayLeavesNoReceiverBehind()
    {
        Stage(1, RuntimePlatform.Android);
        // The ready video is used up before Watch, so that Watch plays none to the end.
        Game.Do("click Hair", "click Hair-3");
        ConsoliAds.Instance.ShowRewardedVideo(2);
        Game.Do("click Watch", "wait 1.1", "click Watch");
        // Across both Watch clicks the simpleItemCallBack line appears exactly once.
        Assert.Equal(1, Game.Count("simpleItemCallBack"));
        Game.Do("wait 1.1", "click FastSpeed");
        ConsoliAds.Instance.ShowRewardedVideo(2);
        // After a FastSpeed video that never played, the menu's escape offer unlocks Character-2
        // with the next video, and FastSpeed gets nothing.
        Game.Do("click Watch", "click Menu", "wait 1.1", "key Escape", "click Character-2");
        Assert.Equal(1, PlayerPrefs.GetInt("Character-2"));
        Assert.Equal(0, PlayerPrefs.GetInt("FastSpeed"));
    }

    [Fact]
    public void AVideoWhileBothRoutingFlagsAreSetGrantsNothing()
    {
        Stage(1, RuntimePlatform.Android);
        Game.Do("click Hair", "click Hair-3");
        // With both isGameDone and isUsingBooster set, the watched video grants no item and
        // changes no scene.
        Constants.isGameDone = Constants.isUsingBooster = true;
        Game.Do("click Watch");
        Assert.Equal(0, PlayerPrefs.GetInt("Hair-3"));
        Assert.Equal("GamePlay", Game.Scene);
    }

    [Fact]
    public void AfterThePhotoTheOfferUnlocksTheFirstLockedItemAndOpensThemes()
    {
        Stage(3, RuntimePlatform.Android);
        Game.Do("click TakePhoto", "click PolaroidHome");
        Assert.True(Game.Shown("UnlockAndPlayMore"));
        // Cancel closes the first video panel. The second panel's Watch unlocks Character-2, then
        // theme selection opens.
        Game.Do("click Character-2", "click Cancel", "click Character-2", "click Watch");
        Assert.Equal(1, PlayerPrefs.GetInt("Character-2"));
        Assert.Equal("ThemeSelection", Game.Scene);
        // Goes on through theme selection and loading into GamePlay, where a watched video grants
        // the FastSpeed booster.
        Game.Do("wait 1", "click Unlock-Animal", "click Watch", "click Select", "wait 4", "click FastSpeed", "click Watch");
        Assert.Equal(1, PlayerPrefs.GetInt("FastSpeed"));
    }

    [Fact]
    public void AfterThePhotoWithNothingLockedTheGameGoesHome()
    {
        Stage(3);
        foreach (string item in new[] { "Character-2", "Character-3", "Animal", "Halloween", "HighSchool", "SuperHero" })
            PlayerPrefs.SetInt(item, 1);
        Game.Do("click TakePhoto", "click PolaroidHome");
        // With nothing left to offer, PolaroidHome clears isGameDone and goes home after a delay
        // between 0.9 and 1.1 seconds.
        Assert.False(Constants.isGameDone);
        Game.Do("wait 0.9");
        Assert.Equal("GamePlay", Game.Scene);
        Game.Do("wait 0.2");
        Assert.Equal("MainMenu", Game.Scene);
    }

    [Fact]
    public void BrushSizeAndSpeedActOnlyOnceTheirPrefIsSet()
    {
        Stage(1, RuntimePlatform.OSXEditor);
        PaintManager.Instance.radius = 10;
        // SmallBrush does nothing before the BigBrush pref exists, so radius keeps the 10 set
        // here.
        Game.Do("click SmallBrush");
        Assert.Equal(10, PaintManager.Instance.radius);
        // In the editor the first BigBrush click only grants its pref. The second sets radius 25,
        // and SmallBrush now sets 20.
        Game.Do("click BigBrush");
        Assert.Equal(1, PlayerPrefs.GetInt("BigBrush"));
        Game.Do("click BigBrush");
        Assert.Equal(25, PaintManager.Instance.radius);
        Game.Do("click SmallBrush");
        Assert.Equal(20, PaintManager.Instance.radius);
        // FastSpeed works the same way: the first click grants the pref, and the second sets the
        // time scale to 2.
        Game.Do("click FastSpeed", "click FastSpeed");
        Assert.Equal(2f, Time.timeScale);
        Game.Do("click NormalSpeed");
        Assert.Equal(1f, Time.timeScale);
    }
}
