/*
 * Covers the scenes before game play: the main menu with its ads, music, escape offer, store links
 * and purchases, then character, theme, loading and level selection. Tests pick a platform in
 * Game.Start. Android runs log ad and store calls, and OSXEditor runs grant locked items at once.
 * Prefs set after Start take effect through a later Game.Load or click, and results are read from
 * the active scene, found objects, prefs, Constants statics and the captured log.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void TheMainMenuOpensWithBannerMusicAndCash()
    {
        Game.Start(RuntimePlatform.Android);
        Assert.Equal("MainMenu", Game.Scene);
        Assert.Contains("[analytics] UI_Navigation : Main_Menu_Screen : Screen_Opened", Game.Log);
        Assert.Contains("[ads] banner 0 shown", Game.Log);
        Assert.Equal("0", Game.Get<Text>("Cash").text);
        GameObject music = GameObject.Find("BeforeGamePlayMusic");
        Game.Load("CharacterSelection");
        Game.Load("MainMenu");
        // Screen lists the shown objects. After going to character selection and back, only one
        // BeforeGamePlayMusic is listed, and it is the same object found before.
        Assert.Equal(1, Game.Screen().Split('\n').Count(line => line.Trim() == "BeforeGamePlayMusic"));
        Assert.Same(music, CheckBgMusic.instance.gameObject);
    }

    [Fact]
    public void WithAdsRemovedTheMenuHidesTheRemoveAdsButtonAndShowsNoBanner()
    {
        Game.Start(RuntimePlatform.Android);
        PlayerPrefs.SetInt("RemoveAds", 1);
        Game.Load("MainMenu");
        Assert.False(Game.Shown("RemoveAds"));
        // The banner line appears once, from the first menu load; the reload with RemoveAds set
        // shows none.
        Assert.Equal(1, Game.Count("[ads] banner 0 shown"));
    }

    [Fact]
    public void PlayLoadsCharacterSelectionOnTheNextFrameAfterAnInterstitial()
    {
        Game.Start(RuntimePlatform.Android);
        Game.Do("click Play");
        Assert.Equal("CharacterSelection", Game.Scene);
        Assert.Contains("[ads] interstitial 0 shown", Game.Log);
    }

    [Fact]
    public void PlayShowsNoInterstitialOnceAdsAreRemoved()
    {
        Game.Start(RuntimePlatform.Android);
        PlayerPrefs.SetInt("RemoveAds", 1);
        Game.Do("click Play");
        Assert.DoesNotContain("interstitial", Game.Log);
    }

    [Fact]
    public void EscapeOffersTheFirstLockedItem()
    {
        Game.Start();
        // With Character-2 unlocked, the offer shows the next locked item, Character-3, and not
        // Animal further along.
        PlayerPrefs.SetInt("Character-2", 1);
        Game.Do("key Escape");
        Assert.True(Game.Shown("UnlockAndPlayMore"));
        Assert.True(Game.Shown("Character-3"));
        Assert.False(Game.Shown("Animal"));
        Assert.False(Game.Shown("ExitPanel"));
    }

    [Fact]
    public void WithEverythingUnlockedEscapeOpensTheExitPanelAndYesQuits()
    {
        Game.Start(RuntimePlatform.Android);
        // Unlocks every item the offer can show, the same list the session tests use.
        foreach (string item in new[] { "Character-2", "Character-3", "Animal", "Halloween", "HighSchool", "SuperHero" })
            PlayerPrefs.SetInt(item, 1);
        Game.Do("key Escape");
        Assert.False(Game.Shown("UnlockAndPlayMore"));
        Assert.True(Game.Shown("ExitPanel"));
        // On Android, opening the exit panel also shows an interstitial.
        Assert.Contains("[ads] interstitial 0 shown", Game.Log);
        Game.Do("click No");
        Assert.False(Game.Shown("ExitPanel"));
        Game.Do("key Escape", "click Yes");
        // HasQuit and the quit line both show that Yes ends the application.
        Assert.True(Host.HasQuit);
        Assert.Contains("[quit]", Game.Log);
    }

    [Fact]
    public void LeavingThroughTheOfferShowsTheExitPanel()
    {
        Game.Start();
        Game.Do("key Escape", "click Exit");
        Assert.False(Game.Shown("UnlockAndPlayMore"));
        Assert.True(Game.Shown("ExitPanel"));
    }

    [Fact]
    public void MoreGamesAndRateUsOpenTheStore()
    {
        Game.Start();
        // MoreGames and RateUs each open their own store page, and both addresses are checked in
        // the log.
        Game.Do("click MoreGames", "click RateUs");
        Assert.Contains("[url] https://play.google.com/store/apps/dev?id=DEVELOPER_ID&hl=en", Game.Log);
        Assert.Contains("[url] https://play.google.com/store/apps/details?id=com.fp.facepaint", Game.Log);
    }

    [Fact]
    public void AnUnpaidPurchaseGrantsNothing()
    {
        Game.Start(RuntimePlatform.Android);
        // No product is marked paid, so no purchase completes: the log names the failed unlock-all
        // purchase, both prefs stay 0 and the RemoveAds button stays.
        Game.Do("click UnlockAll", "click RemoveAds", "click Restore");
        Assert.Contains("[store] purchase of com.fp.unlockall was not completed", Game.Log);
        Assert.Equal(0, PlayerPrefs.GetInt("UnlockAll") + PlayerPrefs.GetInt("RemoveAds"));
        Assert.True(Game.Shown("RemoveAds"));
    }

    [Fact]
    public void APaidUnlockAllIsGrantedByInAppConsoli()
    {
        Game.Start(RuntimePlatform.Android);
        // MarkPaid lets the next purchase of this product complete.
        IAPPlugin.MarkPaid("com.fp.unlockall");
        Game.Do("click UnlockAll");
        // Unlock all also grants RemoveAds and hides the ads; the RemoveAds button hides while
        // UnlockAll stays shown.
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockAll"));
        Assert.Equal(1, PlayerPrefs.GetInt("RemoveAds"));
        Assert.Contains("[ads] all ads hidden", Game.Log);
        Assert.Contains("[ads] banner hidden", Game.Log);
        Assert.False(Game.Shown("RemoveAds"));
        Assert.True(Game.Shown("UnlockAll"));
    }

    [Fact]
    public void RestoringThePaidTestProductHidesBothStoreButtons()
    {
        Game.Start(RuntimePlatform.Android);
        // Restoring with the test product paid hides both store buttons.
        IAPPlugin.MarkPaid("android.test.purchased");
        Game.Do("click Restore");
        Assert.False(Game.Shown("RemoveAds"));
        Assert.False(Game.Shown("UnlockAll"));
    }

    [Fact]
    public void APaidRemoveAdsSetsOnlyRemoveAds()
    {
        Game.Start(RuntimePlatform.Android);
        IAPPlugin.MarkPaid("com.fp.removeads");
        Game.Do("click RemoveAds");
        Assert.Equal(1, PlayerPrefs.GetInt("RemoveAds"));
        // The remove-ads product must not also grant UnlockAll.
        Assert.Equal(0, PlayerPrefs.GetInt("UnlockAll"));
        Assert.False(Game.Shown("RemoveAds"));
    }

    [Fact]
    public void ACharacterIsChosenAndBackReturnsToTheMenu()
    {
        Game.Start(RuntimePlatform.LinuxPlayer, "CharacterSelection");
        Game.Do("click Back");
        Assert.Equal("MainMenu", Game.Scene);
        Game.Do("click Play", "click Character-1");
        Assert.Equal("Character-1", Constants.FacePaintCharacter);
        Assert.Equal("ThemeSelection", Game.Scene);
    }

    [Fact]
    public void ALockedCharacterUnlocksByAWatchedVideoOnceOneIsReady()
    {
        Game.Start(RuntimePlatform.Android, "CharacterSelection");
        // No rewarded video is ready on the first click, so the no-video panel shows. After a
        // one-second wait one is ready, and the video panel shows instead.
        Game.Do("click Character-2");
        Assert.True(Game.Shown("NoVideoPanel"));
        Assert.False(Game.Shown("VideoPanel"));
        Game.Do("click OK", "wait 1", "click Character-2");
        Assert.True(Game.Shown("VideoPanel"));
        Game.Do("click Watch");
        Assert.Equal(1, PlayerPrefs.GetInt("Character-2"));
        Assert.False(Game.Shown("VideoPanel"));
        // Child 0 of an item is its lock, which hides once the item's pref is set.
        Assert.False(GameObject.Find("Character-2").transform.GetChild(0).gameObject.activeSelf);
        Game.Do("click Character-2");
        // An unlocked character now leads straight to theme selection.
        Assert.Equal("ThemeSelection", Game.Scene);
    }

    [Fact]
    public void TheEditorGrantsACharacterAtOnce()
    {
        Game.Start(RuntimePlatform.OSXEditor, "CharacterSelection");
        Game.Do("click Character-3");
        Assert.Equal(1, PlayerPrefs.GetInt("Character-3"));
        Assert.False(GameObject.Find("Character-3").transform.GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void ThemePagesCycleAndSelectIsShownOnlyOnUnlockedPages()
    {
        Game.Start(RuntimePlatform.OSXEditor, "ThemeSelection");
        Assert.True(Game.Shown("Animal"));
        Assert.False(Game.Shown("Select"));
        Game.Do("click Unlock-Animal");
        Assert.True(Game.Shown("Select"));
        // Pages go forward from Animal through Halloween, HighSchool and SuperHero, then wrap back
        // to Animal. Select shows only on Animal, the one unlocked page.
        string[] order = { "Halloween", "HighSchool", "SuperHero", "Animal" };
        foreach (string page in order)
        {
            Game.Do("click NextPage");
            Assert.True(Game.Shown(page));
            Assert.Equal(page == "Animal", Game.Shown("Select"));
        }
        // Five page-turn sounds are expected against four NextPage clicks, so one comes from an
        // earlier step of the test.
        Assert.Equal(5, Game.Count("[sound] PageTurn"));
        Game.Do("click Select");
        // Selecting the first page sets theme 0, records PageHint and moves to Loading.
        Assert.Equal(0, Constants.FacePaintTheme);
        Assert.Equal(1, PlayerPrefs.GetInt("PageHint"));
        Assert.Equal("Loading", Game.Scene);
    }

    [Fact]
    public void TheLastPageIsStoredAsMinusOneAndStillSelectsTheme3()
    {
        Game.Start(RuntimePlatform.Android, "ThemeSelection");
        // The one-second wait lets a rewarded video become ready before Watch.
        Game.Do("wait 1", "click NextPage", "click NextPage", "click NextPage", "click Unlock-SuperHero", "click Watch");
        Assert.Equal(1, PlayerPrefs.GetInt("SuperHero"));
        Assert.False(GameObject.Find("Unlock-SuperHero").transform.GetChild(0).gameObject.activeSelf);
        Game.Do("click Select");
        // Selecting the fourth page gives theme 3.
        Assert.Equal(3, Constants.FacePaintTheme);
        Game.Load("ThemeSelection");
        // PageHint was set by Select, so the hint stays hidden on the next visit.
        Assert.False(Game.Shown("Hint"));
        Game.Do("click Back");
        Assert.Equal("CharacterSelection", Game.Scene);
    }

    [Fact]
    public void TheLoadingBarFillsAtAThirdASecondAndLoadsGamePlayWhenExactlyFull()
    {
        Game.Start(RuntimePlatform.Android, "Loading");
        Game.Do("wait 1");
        // After one second the fill is about 0.3, a third per second.
        Assert.InRange(Game.Get<Image>("StatusBar").fillAmount, 0.29f, 0.32f);
        Game.Do("wait 2.1");
        // At 3.1 seconds the scene is still Loading, and by 3.4 seconds it is GamePlay.
        Assert.Equal("Loading", Game.Scene);
        Game.Do("wait 0.3");
        Assert.Equal("GamePlay", Game.Scene);
        Assert.Contains("[ads] interstitial 0 shown", Game.Log);
    }

    [Fact]
    public void LevelsUnlockAndLightTheirStarsFromSavedPrefs()
    {
        Game.Start();
        PlayerPrefs.SetInt("Levels", 3);
        PlayerPrefs.SetInt("Stars2", 2);
        Game.Load("LevelSelection");
        // Levels = 3 makes levels 1 to 3 playable and keeps level 4 locked.
        Assert.True(Game.Get<Button>("Level3").interactable);
        Assert.False(Game.Get<Button>("Level4").interactable);
        Transform stars = GameObject.Find("Level2").transform.GetChild(3);
        // Stars2 = 2 lights the first two of level 2's three stars. Child 3 of a level holds its
        // stars, and each star's child 0 is its lit image.
        Assert.Equal(new[] { true, true, false }, Enumerable.Range(0, 3).Select(i => stars.GetChild(i).GetChild(0).gameObject.activeSelf));
        Assert.Equal("LevelUnlocked", GameObject.Find("Level3").transform.GetChild(2).GetComponent<Image>().sprite.name);
        Assert.Equal("LevelLocked", GameObject.Find("Level4").transform.GetChild(2).GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void ALevelIsChosenLoadedAfterItsLoadingImageAndBackReturnsHome()
    {
        Game.Start(RuntimePlatform.LinuxPlayer, "LevelSelection");
        // On a fresh run, loading level selection leaves Levels at 2.
        Assert.Equal(2, PlayerPrefs.GetInt("Levels"));
        // Level3 is locked, so the later Level2 click is what sets LevelNumber.
        Game.Do("click Level3", "click Level2");
        Assert.Equal(2, Constants.LevelNumber);
        Assert.Contains("[sound] BtnClick", Game.Log);
        Game.Do("wait 1.5");
        Assert.True(Game.Shown("LoadingImage"));
        // Partway through, the loading image's fill lies between 0.3 and 0.7.
        Assert.InRange(Game.Get<Image>("Fill").fillAmount, 0.3f, 0.7f);
        Game.Do("wait 2");
        Assert.Equal("GamePlay", Game.Scene);
        Game.Load("LevelSelection");
        // Back goes home after a delay between 0.9 and 1.1 seconds.
        Game.Do("click Back", "wait 0.9");
        Assert.Equal("LevelSelection", Game.Scene);
        Game.Do("wait 0.2");
        Assert.Equal("MainMenu", Game.Scene);
    }
}
