/*
 * Drives the GamePlay scene with scripted input commands sent to Game.Do, then checks the spa tool
 * steps, the makeup, dress-up and photo stages, and the boosters. The checks read shown objects,
 * component state, static manager fields and the lines collected in Game.Log. Every test begins
 * with Game.Start, most of them through Spa, which calls Tools to lay the towel and click NextTool
 * up to the requested step. Dragging the towel alone reaches toolNo 1, and each later click adds
 * one, so Spa(15) stops on the steamer step.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SpaTests
{
    /// <summary>
    /// Starts on the spa stage, puts the towel on and steps on to the given tool step.
    /// </summary>
    static void Spa(int step, RuntimePlatform platform = RuntimePlatform.LinuxPlayer)
    {
        Game.Start(platform, "GamePlay");
        Tools(step);
    }

    /// <summary>
    /// Kept apart from Spa so a test can reload GamePlay with Game.Load and walk back to the same
    /// step without calling Game.Start again. The loop makes step minus one clicks, so Tools(1)
    /// clicks nothing and Tools(3) clicks twice.
    /// </summary>
    static void Tools(int step)
    {
        // The towel drag must come before the clicks, since the towel test shows NextTool stays
        // hidden until the towel is on.
        Game.Do("wait 1", "drag TowelTool Towel");
        for (int i = 1; i < step; i++)
            Game.Do("click NextTool");
        Game.Do("wait 0.5");
    }

    [Fact]
    public void StagesGoForwardToThePhotoAndBack()
    {
        // Holding the steamer for 17 seconds fills the bar, at about 6% per second held as the
        // steam test shows, so Next appears and leads on to makeup.
        Spa(15, RuntimePlatform.Android);
        Game.Do("press Steamer", "wait 17", "release", "click Next");
        Assert.False(Game.Shown("SpaCharacter"));
        Assert.True(Game.Shown("MakeupCharacter"));
        // Just after the stage switch the makeup panel sits between -10 and -9 on y, and one
        // second later it is at the origin.
        Assert.InRange(GameObject.Find("MakeupUI").transform.localPosition.y, -10f, -9f);
        Assert.Contains("[analytics] UI_Navigation : MakeUp_Screen : Screen_Opened", Game.Log);
        Assert.Contains("[ads] interstitial 1 shown", Game.Log);
        Game.Do("wait 1");
        Assert.Equal(Vector3.zero, GameObject.Find("MakeupUI").transform.localPosition);
        Game.Do("click Next");
        Assert.True(Game.Shown("DressUpUI") && !Game.Shown("MakeupUI"));
        // Assert.Same needs the face material to hold the very texture object from PaintManager,
        // so paint from the makeup stage carries into dress-up.
        Assert.Same(PaintManager.Instance.texture, Game.Get<MeshRenderer>("Face").material.mainTexture);
        Game.Do("click Next");
        Assert.True(Game.Shown("ShootCharacter") && !Game.Shown("DressUpCharacter"));
        Assert.InRange(GameObject.Find("ShootUI").transform.localPosition.y, -10f, -9f);
        Game.Do("wait 1");
        Assert.Equal(Vector3.zero, GameObject.Find("ShootUI").transform.localPosition);
        // Next is hidden on the photo stage, the last stage going forward.
        Assert.False(Game.Shown("Next"));
        Game.Do("click Previous");
        Assert.True(Game.Shown("DressUpUI") && Game.Shown("Next"));
        Game.Do("click Next");
        Assert.InRange(GameObject.Find("ShootUI").transform.localPosition.y, -10f, -9f);
        Assert.False(Game.Shown("Next"));
        // Each entry to the photo stage logs the screen event once, so coming back through
        // Previous and Next makes the count 2.
        Assert.Equal(2, Game.Count("[analytics] UI_Navigation : Shoot_Screen : Screen_Opened"));
        Game.Do("click Previous", "click Previous");
        Assert.True(Game.Shown("MakeupCharacter") && Game.Shown("Next"));
        // Previous from makeup leaves the stage flow for the Loading scene. After GamePlay is
        // loaded again, Previous there goes to CharacterSelection.
        Game.Do("click Previous");
        Assert.Equal("Loading", Game.Scene);
        Game.Load("GamePlay");
        Game.Do("click Previous");
        Assert.Equal("CharacterSelection", Game.Scene);
    }

    [Fact]
    public void ToolStepsShowOneToolAndStopAtBothEnds()
    {
        Spa(1);
        // BackTool on step 1 lowers toolNo to 0, the towel step. Twenty NextTool clicks from there
        // stop at 15, so both ends are capped.
        Game.Do("click BackTool");
        Assert.Equal(0, SPAManager.toolNo);
        Assert.True(Game.Shown("Step-Towel"));
        for (int i = 0; i < 20; i++)
            Game.Do("click NextTool");
        Assert.Equal(15, SPAManager.toolNo);
        Assert.True(Game.Shown("Step-Steam"));
        Game.Do("click BackTool");
        Assert.Equal(14, SPAManager.toolNo);
        // Exactly one of the 16 brush tools is active, and it is index 14, matching toolNo.
        Assert.Single(Enumerable.Range(0, 16), i => ToolManager.Instance.toolsBrush[i].activeSelf);
        Assert.True(ToolManager.Instance.toolsBrush[14].activeSelf);
        // With toolNo 14, Dot15 is green and Dot16 is white, so each dot's number runs one above
        // the toolNo it marks.
        Assert.Equal(Color.green, Game.Get<Image>("Dot15").color);
        Assert.Equal(Color.white, Game.Get<Image>("Dot16").color);
    }

    [Fact]
    public void UsingAToolClosesTheEyesAndPopsItsHint()
    {
        Spa(1);
        // Picking the green variant swaps the sprite on the CleanserTool image.
        Game.Do("click CleanserTool-Green");
        Assert.Equal("CleanserTool-Green", Game.Get<Image>("CleanserTool").sprite.name);
        // While the tool is held, the eyes show the Eyes-29 sprite and the hint is at full scale.
        // After release and a second's wait, the eyes change back and the hint scale is zero.
        Game.Do("press CleanserTool", "wait 1");
        Assert.Equal("Eyes-29", Game.Get<SpriteRenderer>("Eyes").sprite.name);
        Assert.Equal("CleanserHint", Game.Get<Image>("ToolHint").sprite.name);
        Assert.Equal(Vector3.one, GameObject.Find("ToolHint").transform.localScale);
        Game.Do("release", "wait 1");
        Assert.NotEqual("Eyes-29", Game.Get<SpriteRenderer>("Eyes").sprite.name);
        Assert.Equal(Vector3.zero, GameObject.Find("ToolHint").transform.localScale);
    }

    [Fact]
    public void TheTowelCoversTheHairAndOpensTheToolSteps()
    {
        // Starts without Spa so the state before the towel can be checked: NextTool is hidden and
        // toolNo moves to 1 only on the drag.
        Game.Start(RuntimePlatform.LinuxPlayer, "GamePlay");
        Assert.False(Game.Shown("NextTool"));
        Game.Do("drag TowelTool Towel");
        Assert.True(Game.Get<MeshRenderer>("Towel").enabled);
        Assert.False(Game.Shown("HairQuad"));
        Assert.True(Game.Shown("NextTool") && Game.Shown("BackTool") && Game.Shown("ToolBar"));
        Assert.Equal(1, SPAManager.toolNo);
        Assert.Contains("[analytics] UI_Navigamtion : SPA_Screen : Activity_Completed : (TowelOnHead)", Game.Log);
        Assert.Contains("[particles] SpaSparkles", Game.Log);
    }

    [Fact]
    public void SixteenPimplesPopAndOnlyHitTargetsCount()
    {
        Spa(3);
        // PimpleCol(false) makes a drag onto Pimple1 play no pop sound. Once it is turned back on,
        // each of the 15 hits plays one.
        SPAManager.instance.PimpleCol(false);
        Game.Do("drag PimpleTool Pimple1");
        Assert.DoesNotContain("[sound] PimplePoping", Game.Log);
        SPAManager.instance.PimpleCol(true);
        for (int i = 1; i <= 15; i++)
            Game.Do("drag PimpleTool Pimple" + i);
        Assert.Equal(15, Game.Count("[sound] PimplePoping"));
        Assert.DoesNotContain("(PimplesOnCheecks)", Game.Log);
        // The activity is logged only on the 16th pimple. The wait gives time for Pimple16 to be
        // hidden.
        Game.Do("drag PimpleTool Pimple16", "wait 1");
        Assert.Contains("[analytics] UI_Navigamtion : SPA_Screen : Activity_Completed : (PimplesOnCheecks)", Game.Log);
        Assert.False(Game.Shown("Pimple16"));
    }

    [Fact]
    public void TheBlackheadPatchCompletesInOneHit()
    {
        Spa(5);
        // On step 5 a single patch drag hides the blackhead, swaps the tool for PatchBtn and
        // completes the activity.
        Game.Do("drag PatchTool BlackHead");
        Assert.False(Game.Get<SpriteRenderer>("BlackHead").enabled);
        Assert.False(Game.Shown("PatchTool"));
        Assert.True(Game.Shown("PatchBtn"));
        Assert.Contains("[sound] PatchRemoving", Game.Log);
        Assert.Contains("(BlackHeadOnNose)", Game.Log);
    }

    [Fact]
    public void CucumbersOnBothEyesCountAcrossBothTools()
    {
        Spa(7);
        // One cucumber alone does not complete the activity; it only swaps its tool for the left
        // button.
        Game.Do("drag CucumberTool-Left Cucumber-Left");
        Assert.DoesNotContain("(CucumbersOnEye)", Game.Log);
        Assert.True(Game.Shown("CucumberBtn-Left"));
        Game.Do("drag CucumberTool-Right Cucumber-Right");
        Assert.Contains("[analytics] UI_Navigamtion : SPA_Screen : Activity_Completed : (CucumbersOnEye)", Game.Log);
        // The towel's and the two cucumbers'
        Assert.Equal(3, Game.Count("[sound] ItemDone"));
    }

    [Fact]
    public void TwoDarkCirclesFade()
    {
        Spa(8);
        // The first circle is fully transparent straight after the drag, but the activity waits
        // for the second one. After 2.1 seconds the second is hidden.
        Game.Do("drag DarkCircleTool DarkCircle-Left");
        Assert.Equal(0f, Game.Get<SpriteRenderer>("DarkCircle-Left").color.a);
        Assert.DoesNotContain("(DarkCirclesUnderEyes)", Game.Log);
        Game.Do("drag DarkCircleTool DarkCircle-Right", "wait 2.1");
        Assert.Contains("(DarkCirclesUnderEyes)", Game.Log);
        Assert.False(Game.Shown("DarkCircle-Right"));
    }

    [Fact]
    public void TwelveEyebrowHairsArePluckedWithTheTwoFrameTweezer()
    {
        Spa(10);
        // The tweezer shows its open frame right after the drag and its closed frame 0.3 seconds
        // later.
        Game.Do("drag Tweezer EyebrowHair1");
        Assert.Equal("Tweezer-Open", Game.Get<Image>("Tweezer").sprite.name);
        Game.Do("wait 0.3");
        Assert.Equal("Tweezer-Closed", Game.Get<Image>("Tweezer").sprite.name);
        // Hairs 2 to 11 give 11 plucked, one short of completing, so the 12th drag brings both the
        // log line and a sound count of 12.
        for (int i = 2; i <= 11; i++)
            Game.Do("drag Tweezer EyebrowHair" + i);
        Assert.DoesNotContain("(EyeBrowsPlucking)", Game.Log);
        Game.Do("drag Tweezer EyebrowHair12");
        Assert.Equal(12, Game.Count("[sound] EyeBrowPlucking"));
        Assert.Contains("(EyeBrowsPlucking)", Game.Log);
    }

    [Fact]
    public void SteamFillsOnlyWhileHeldAndShowsNextWhenFull()
    {
        Spa(15);
        // One second held gives about 0.06 of fill, shown as "6%".
        Game.Do("press Steamer", "wait 1", "release");
        float held = Game.Get<Image>("SteamBar").fillAmount;
        Assert.InRange(held, 0.055f, 0.065f);
        Assert.Equal("6%", Game.Get<Text>("SteamPercent").text);
        Game.Do("wait 1");
        // An exact match after a second without pressing shows the bar neither fills nor drains
        // while released.
        Assert.Equal(held, Game.Get<Image>("SteamBar").fillAmount);
        Assert.False(Game.Shown("Next"));
        Game.Do("press Steamer", "wait 16", "release");
        Assert.Equal("100%", Game.Get<Text>("SteamPercent").text);
        Assert.True(Game.Shown("Next"));
        Assert.Contains("(Steam)", Game.Log);
    }

    [Theory]
    [InlineData(6, "BoosterMaskAeloVera", "AloeVeraProduct", "AloeVeraBooster")]
    [InlineData(9, "BoosterMaskMud", "MudProduct", "MudBooster")]
    [InlineData(15, "BoosterSteam", "Steamer", "SteamBooster")]
    public void AWonBoosterKeepsItsToolImageAndTheNextVideoUnlocksAPlainItem(int step, string booster, string tool, string sprite)
    {
        Spa(step, RuntimePlatform.Android);
        Assert.True(Game.Shown(booster));
        // On each of the three booster steps the booster sits at (8, -3, 0) once the step is
        // reached.
        Assert.Equal(new Vector3(8, -3, 0), GameObject.Find(booster).transform.localPosition);
        // Watching a video for the booster puts the booster sprite on the tool, plays sparkles and
        // sound, and hides both the booster and the video panel.
        Game.Do("click " + booster, "click Watch");
        Assert.Equal(sprite, Game.Get<Image>(tool).sprite.name);
        Assert.Contains("[particles] BoosterSparkles", Game.Log);
        Assert.Contains("[sound] Sparkle", Game.Log);
        Assert.False(Game.Shown(booster));
        Assert.False(Game.Shown("VideoPanel"));
        // After 1.1 seconds another video unlocks FastSpeed, stored in PlayerPrefs as 1.
        Game.Do("wait 1.1", "click FastSpeed", "click Watch");
        Assert.Equal(1, PlayerPrefs.GetInt("FastSpeed"));
        Game.Do("click BackTool", "wait 1", "click NextTool");
        Assert.Equal(sprite, Game.Get<Image>(tool).sprite.name);
        Assert.False(Game.Shown(booster));
        // Uses Tools rather than Spa, so there is no Game.Start. The won sprite and the hidden
        // booster still hold after GamePlay is reloaded.
        Game.Load("GamePlay");
        Tools(step);
        Assert.Equal(sprite, Game.Get<Image>(tool).sprite.name);
        Assert.False(Game.Shown(booster));
    }

    [Fact]
    public void BoostersShowOnlyOnTheirStepAndWithAVideoReady()
    {
        Game.Start(RuntimePlatform.Android, "GamePlay");
        // Five clicks after the towel reach toolNo 6, the aloe vera step.
        Game.Do("drag TowelTool Towel", "click NextTool", "click NextTool", "click NextTool", "click NextTool", "click NextTool");
        Assert.Equal(6, SPAManager.toolNo);
        // The booster is hidden on the first arrival and again after a second back on step 5. It
        // is shown on returning to step 6 and hidden again on step 7.
        Assert.False(Game.Shown("BoosterMaskAeloVera"));
        Game.Do("click BackTool", "wait 1");
        Assert.False(Game.Shown("BoosterMaskAeloVera"));
        Game.Do("click NextTool");
        Assert.True(Game.Shown("BoosterMaskAeloVera"));
        Game.Do("click NextTool");
        Assert.False(Game.Shown("BoosterMaskAeloVera"));
    }
}
