/*
 * Checks single game scripts one at a time: currency prefs and the cash label, lock and booster
 * buttons that watch a pref, the chosen character's look, scene event triggers, button press
 * tweens and activity sounds. Each test starts a fresh run through Game.Start, which resets the
 * host and the scripts' statics and loads the main menu. It then drives the scene with Game.Do
 * commands or calls the scripts directly, and reads back prefs, components and the captured log.
 * Game.Load and Game.Do also fail a test on any logged error.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

public class ComponentTests
{
    [Fact]
    public void CurrenciesAreSeededOnceAndShownOnTheMenu()
    {
        Game.Start();
        // GetInt with a default of -1 tells a missing key apart from a stored 0, so Cash is really
        // seeded at 0 and not absent.
        Assert.Equal(new[] { 100, 200, 300, 0, 500 }, new[] { "Gold", "Diamond", "Gem", "Cash", "Points" }.Select(c => PlayerPrefs.GetInt(c, -1)));
        Assert.Equal("0", Game.Get<Text>("Cash").text);
        GamePlayerPrefs.Instance.AddCash(50);
        GamePlayerPrefs.Instance.SubGem(10);
        // The label is read only after ShowCash, so the test makes no claim that AddCash refreshes
        // it by itself.
        GamePlayerPrefs.Instance.ShowCash();
        Assert.Equal("50", Game.Get<Text>("Cash").text);
        // Reloading the menu must not seed again: Gem stays at 300 - 10 = 290 and the label keeps
        // the 50 added cash.
        Game.Load("MainMenu");
        Assert.Equal(290, PlayerPrefs.GetInt("Gem"));
        Assert.Equal("50", Game.Get<Text>("Cash").text);
    }

    [Fact]
    public void ClearingDataResetsTheCashLabel()
    {
        Game.Start();
        GamePlayerPrefs.Instance.AddCash(70);
        Game.Do("click ClearData");
        Assert.Equal("0", Game.Get<Text>("Cash").text);
        // HasKey being false shows that the seeded keys are deleted, not set back to their seed
        // values.
        Assert.False(PlayerPrefs.HasKey("Gold"));
    }

    [Fact]
    public void ALockHidesOnceItsPrefTurnsOneWhileShown()
    {
        Game.Start(RuntimePlatform.LinuxPlayer, "CharacterSelection");
        Transform locked = GameObject.Find("Character-2").transform.GetChild(0);
        // After two seconds with the pref unset the lock child is still active. Setting the pref
        // while the scene is open hides it within a second, so the lock is checked while shown and
        // not only at load.
        Game.Do("wait 2");
        Assert.True(locked.gameObject.activeSelf);
        PlayerPrefs.SetInt("Character-2", 1);
        Game.Do("wait 1");
        Assert.False(locked.gameObject.activeSelf);
        Assert.True(GameObject.Find("Character-3").transform.GetChild(0).gameObject.activeSelf);
        // Character-3 has no pref of its own here; the UnlockAll pref alone hides its lock once
        // the scene loads again.
        PlayerPrefs.SetInt("UnlockAll", 1);
        Game.Load("CharacterSelection");
        Assert.False(GameObject.Find("Character-3").transform.GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void AnUnlockedBoosterButtonHidesItself()
    {
        Game.Start(RuntimePlatform.LinuxPlayer, "GamePlay");
        GameObject booster = ToolManager.Instance.BoostersBtns[1];
        booster.SetActive(true);
        // The first wait shows that an active booster button stays while its pref is unset.
        Game.Do("wait 1.1");
        Assert.True(booster.activeSelf);
        PlayerPrefs.SetInt("BoosterMaskMud", 1);
        Game.Do("wait 1");
        Assert.False(booster.activeSelf);
    }

    [Theory]
    [InlineData("Character-2", "EyeBrows-2", "Hair-Character-2")]
    [InlineData("Character-3", "EyeBrows-3", "Hair-Character-3")]
    public void TheChosenCharactersEyebrowsAndHairShowOnEveryStage(string character, string eyebrows, string hair)
    {
        Game.Start();
        Constants.FacePaintCharacter = character;
        Game.Load("GamePlay");
        SelectedCharacter look = Game.Get<SelectedCharacter>("Managers");
        // The eyebrow sprite on each of the three stages must carry the name paired with the
        // chosen character.
        Assert.All(new[] { look.EyeBrowsSPA, look.EyeBrowsMakeUp, look.EyeBrowsDressUp }, e => Assert.Equal(eyebrows, e.GetComponent<SpriteRenderer>().sprite.name));
        Assert.Equal(hair, look.Hair.mainTexture.name);
    }

    [Fact]
    public void SceneEventsFireOnActivationAndOnTheNamedTrigger()
    {
        Game.Start(RuntimePlatform.LinuxPlayer, "GamePlay");
        Game.Do("drag TowelTool Towel", "click NextTool", "click NextTool", "wait 0.5");
        // Two steps after the towel, every pimple collider is enabled; the next step disables them
        // all.
        Assert.True(SPAManager.instance.PimplesColliders.All(c => c.enabled));
        Game.Do("click NextTool");
        Assert.DoesNotContain(SPAManager.instance.PimplesColliders, c => c.enabled);
        Game.Do("click BackTool", "click BackTool", "wait 0.5", "drag WaterTool FaceZone");
        Assert.Contains("[sound] Water", Game.Log);
    }

    [Theory]
    [InlineData(false, 0)]
    [InlineData(true, 1)]
    public void AnotherColliderFiresTriggerEnterWrongOnlyWithCheckOthers(bool checkOthers, int wrong)
    {
        Game.Start();
        GameObject zone = new GameObject("Zone");
        zone.AddComponent<BoxCollider2D>().isTrigger = true;
        MyEvents events = zone.AddComponent<MyEvents>();
        events.Name = "Sponge";
        events.CheckOthers = checkOthers;
        int right = 0, wrongs = 0, exits = 0;
        events.TriggerEvent.AddListener(() => right++);
        events.TriggerEnterWrong.AddListener(() => wrongs++);
        events.TriggerExit.AddListener(() => exits++);
        GameObject other = new GameObject("Brush");
        other.AddComponent<BoxCollider2D>();
        GameObject sponge = new GameObject("Sponge");
        sponge.AddComponent<BoxCollider2D>();
        // The first frame finds both new colliders inside the zone at the origin. Moving only the
        // sponge to x = 5 makes it leave, while the Brush never leaves. Exits therefore counts
        // just the sponge: one matching entry, one exit, and one wrong entry only when CheckOthers
        // is set.
        Host.Frame();
        sponge.transform.position = new Vector3(5, 0, 0);
        Host.Frame();
        Assert.Equal((1, wrong, 1), (right, wrongs, exits));
    }

    [Fact]
    public void AButtonPressTweensAndClicksAndItsReleaseTweensBack()
    {
        Game.Start(RuntimePlatform.LinuxPlayer, "GamePlay");
        Game.Do("press Pause", "wait 1");
        // Held down for a second, the button scales to 0.9 on x and y and logs its click sound.
        Assert.Equal(new Vector3(0.9f, 0.9f, 1), GameObject.Find("Pause").transform.localScale);
        Assert.Contains("[sound] BtnClick", Game.Log);
        Game.Do("release", "wait 1");
        Assert.Equal(Vector3.one, GameObject.Find("Pause").transform.localScale);
    }

    [Fact]
    public void EachActivitySoundPlaysItsClip()
    {
        Game.Start(RuntimePlatform.LinuxPlayer, "GamePlay");
        ActivitySounds sounds = ActivitySounds.Instance;
        UnityAction[] play = { sounds.WashSound, sounds.ScreenShotSound, sounds.WaterSound, sounds.PatchRemovingSound, sounds.EyeBrowPluckingSound, sounds.ItemDoneSound, sounds.PimplePopingSound, sounds.ActivityDoneSound };
        foreach (UnityAction sound in play)
            sound();
        // EndsWith checks the eight sound lines in the same order the actions were called.
        Assert.EndsWith("[sound] Wash\n[sound] ScreenShot\n[sound] Water\n[sound] PatchRemoving\n[sound] EyeBrowPlucking\n[sound] ItemDone\n[sound] PimplePoping\n[sound] ActivityDone\n", Game.Log);
    }
}
