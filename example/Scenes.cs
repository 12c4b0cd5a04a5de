using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Unity's part: builds the objects of each scene the scripts load by name, with blank placeholder
/// art, and wires them to the scripts as the scenes would.
/// </summary>
public static partial class Scenes
{
    /// <summary>
    /// Pointer-down and pointer-up handlers, as the scenes' event triggers hold them.
    /// </summary>
    public static readonly Dictionary<GameObject, UnityAction[]> Pointer = new Dictionary<GameObject, UnityAction[]>();
    public static readonly List<Button> Buttons = new List<Button>();

    /// <summary>
    /// Items that unlock by rewarded video, offered by CheckForAnyLockedItem in this order.
    /// </summary>
    static readonly string[] Lockable = { "Character-2", "Character-3", "Animal", "Halloween", "HighSchool", "SuperHero" };
    static readonly string[] Themes = { "Animal", "Halloween", "HighSchool", "SuperHero" };

    public static void Register()
    {
        // Cleared so a repeated Register starts from empty lists.
        Pointer.Clear();
        Buttons.Clear();
        Host.Register("MainMenu", MainMenu);
        Host.Register("CharacterSelection", CharacterSelection);
        Host.Register("ThemeSelection", ThemeSelection);
        Host.Register("Loading", Loading);
        Host.Register("LevelSelection", LevelSelection);
        Host.Register("GamePlay", GamePlay);
    }

    static GameObject Obj(string name, Transform parent, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        // The parent is set before the position, so x, y and z are offsets from the parent; a null
        // parent leaves a root object.
        go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static GameObject Panel(string name, Transform parent)
    {
        GameObject panel = Obj(name, parent);
        panel.SetActive(false);
        return panel;
    }

    static Sprite Art(string name)
    {
        return new Sprite { name = name };
    }

    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    static AudioSource Sound(GameObject go, string clip = null)
    {
        AudioSource source = go.AddComponent<AudioSource>();
        // No clip name leaves the source without a clip.
        source.clip = clip == null ? null : Clip(clip);
        return source;
    }

    static Image Img(string name, Transform parent, string sprite = null, float x = 0, float y = 0, float z = 0)
    {
        Image image = Obj(name, parent, x, y, z).AddComponent<Image>();
        // With no sprite name the object's own name is used, so Img("Lock", ...) gets a sprite
        // named Lock.
        image.sprite = Art(sprite ?? name);
        return image;
    }

    static Text Label(string name, Transform parent)
    {
        return Obj(name, parent).AddComponent<Text>();
    }

    static Button Btn(string name, Transform parent, params UnityAction[] onClick)
    {
        Button button = Img(name, parent).gameObject.AddComponent<Button>();
        foreach (UnityAction call in onClick)
            button.onClick.AddListener(call);
        // Only Register clears this list, never a scene load, so buttons of earlier scenes stay
        // listed.
        Buttons.Add(button);
        return button;
    }

    static UnityAction Close(GameObject go)
    {
        return () => go.SetActive(false);
    }

    /// <summary>
    /// A lock over an item: child 0 of the item, a button that starts the rewarded unlock, hidden
    /// by UnlockPlayerPref once the item's pref is 1.
    /// </summary>
    static void Lock(GameObject item, params UnityAction[] unlock)
    {
        // Made before any other child of the item, so it is child 0 as the summary requires.
        Btn("Lock", item.transform, unlock);
        item.AddComponent<UnlockPlayerPref>();
    }

    static GameObject VideoPanel(Transform parent, UnityAction watch)
    {
        GameObject panel = Panel("VideoPanel", parent);
        Btn("Watch", panel.transform, watch);
        Btn("Cancel", panel.transform, Close(panel));
        return panel;
    }

    static GameObject NoVideoPanel(Transform parent)
    {
        GameObject panel = Panel("NoVideoPanel", parent);
        Btn("OK", panel.transform, Close(panel));
        return panel;
    }

    /// <summary>
    /// The unlock-and-play-more panel: one button per lockable item, shown by AnyLockedItem.
    /// </summary>
    static GameObject Offer(CheckForAnyLockedItem offer, Transform parent, UnityAction check)
    {
        GameObject panel = Panel("UnlockAndPlayMore", parent);
        offer.UnlockAndPlaymorePanel = panel;
        // Slot i holds Lockable[i], keeping the offer order of that array.
        offer.items = new GameObject[Lockable.Length];
        for (int i = 0; i < Lockable.Length; i++)
        {
            // item is declared inside the loop, so each listener below keeps its own item.
            GameObject item = Btn(Lockable[i], panel.transform).gameObject;
            item.GetComponent<Button>().onClick.AddListener(() => offer.GameObjectToUnLock(item));
            // Listeners run in order: the item is chosen first, then the video check runs.
            item.GetComponent<Button>().onClick.AddListener(check);
            item.SetActive(false);
            offer.items[i] = item;
        }
        Btn("Close", panel.transform, Close(panel));
        return panel;
    }

    static void MainMenu()
    {
        // Keep this name: LevelSelectionManager.Start looks the object up with GameObject.Find and
        // turns on its AudioSource.
        GameObject music = Obj("BeforeGamePlayMusic", null);
        Sound(music, "BeforeGamePlayMusic");
        music.AddComponent<CheckBgMusic>();
        Obj("ConsoliAds", null).AddComponent<ConsoliAds>();
        Obj("InAppConsoli", null).AddComponent<InAppConsoli>();

        Transform canvas = Obj("Canvas", null).transform;
        GamePlayerPrefs prefs = canvas.gameObject.AddComponent<GamePlayerPrefs>();
        prefs.isUsingGem = prefs.isUsingCash = prefs.isUsingGold = prefs.isUsingDiamond = prefs.isUsingPoints = true;
        prefs.m_Cash = Label("Cash", canvas);
        MainMenuManager menu = canvas.gameObject.AddComponent<MainMenuManager>();
        menu.OnPlayLevelLoad = "CharacterSelection";
        menu.packageID = "com.fp.facepaint";
        menu.audioSource = Sound(canvas.gameObject);
        menu.BeforeGpMusic = music;

        Btn("Play", canvas, menu.PlayDelay);
        Btn("MoreGames", canvas, menu.MoreGamesDelay);
        Btn("RateUs", canvas, menu.RateUsDelay);
        // Both purchases go through the same call; only the product id differs.
        Btn("RemoveAds", canvas, () => menu.RemoveAdsFunction("com.fp.removeads"));
        Btn("UnlockAll", canvas, () => menu.RemoveAdsFunction("com.fp.unlockall"));
        Btn("Restore", canvas, menu.RestoreFunction);
        Btn("ClearData", canvas, prefs.ClearData);

        GameObject exit = Panel("ExitPanel", canvas);
        Btn("Yes", exit.transform, menu.QuitDelay);
        Btn("No", exit.transform, menu.StayDelay);
        menu.ExitPanel = exit;

        CheckForAnyLockedItem offer = canvas.gameObject.AddComponent<CheckForAnyLockedItem>();
        offer.MainMenu = true;
        offer.RewaredVideoAvailablePanel = VideoPanel(canvas, offer.RewaredVideo);
        offer.NoRewaredVideoAvailablePanel = NoVideoPanel(canvas);
        GameObject more = Offer(offer, canvas, offer.RewardedVideoBtnPressedAndCheckAvailibility);
        // In order: the exit ad, then the offer panel closes, then the exit panel opens.
        Btn("Exit", more.transform, menu.ExitAd, Close(more), () => exit.SetActive(true));
        menu.UnLockAndPlayMore = more;
    }

    static void CharacterSelection()
    {
        Transform canvas = Obj("Canvas", null).transform;
        CharacterManager characters = canvas.gameObject.AddComponent<CharacterManager>();
        characters.NextScene = "ThemeSelection";
        characters.PreviousScene = "MainMenu";
        foreach (string name in new[] { "Character-1", "Character-2", "Character-3" })
        {
            GameObject character = Btn(name, canvas).gameObject;
            character.GetComponent<Button>().onClick.AddListener(() => characters.CharacterSelect(character));
            // Character-1 gets no lock, so one character is always open.
            if (name != "Character-1")
                Lock(character, () => characters.GameObjectToUnLock(character), characters.RewardedVideoBtnPressedAndCheckAvailibility);
        }
        Btn("Back", canvas, characters.Back);
        characters.RewaredVideoAvailablePanel = VideoPanel(canvas, characters.RewaredVideo);
        characters.NoRewaredVideoAvailablePanel = NoVideoPanel(canvas);
    }

    static void ThemeSelection()
    {
        Transform canvas = Obj("Canvas", null).transform;
        ThemeManager themes = canvas.gameObject.AddComponent<ThemeManager>();
        themes.NextScene = "Loading";
        themes.PreviousScene = "CharacterSelection";
        themes.audiosource = Sound(canvas.gameObject);
        themes.pageTrunSound = Clip("PageTurn");
        // The three arrays are filled in step, so index i of each refers to the same theme.
        themes.Pages = new GameObject[Themes.Length];
        themes.RewardedVideoBtns = new GameObject[Themes.Length];
        themes.TurnPages = new GameObject[Themes.Length];
        for (int i = 0; i < Themes.Length; i++)
        {
            GameObject page = Img(Themes[i], canvas).gameObject;
            Button video = Btn("Unlock-" + Themes[i], canvas, () => themes.GameObjectToUnLock(page), themes.RewardedVideoBtnPressedAndCheckAvailibility);
            Img("Lock", video.transform);
            GameObject turn = Img("PageTurn-" + Themes[i], canvas, "PageTurn").gameObject;
            // Grows x from 0 to the default of 1 while y and z stay 1.
            turn.AddComponent<TweenScale>().from = new Vector3(0, 1, 1);
            turn.SetActive(false);
            themes.Pages[i] = page;
            themes.RewardedVideoBtns[i] = video.gameObject;
            themes.TurnPages[i] = turn;
        }
        themes.SelectButton = Btn("Select", canvas, themes.SelectTheme).gameObject;
        Btn("NextPage", canvas, themes.NextPage);
        Btn("Back", canvas, themes.Back);
        // The hint sits under an object named after its pref, so it stays hidden once dismissed.
        GameObject hint = Obj("PageHint", canvas);
        themes.PageHint = Btn("Hint", hint.transform, themes.HideHint).gameObject;
        hint.AddComponent<UnlockPlayerPref>();
        themes.RewaredVideoAvailablePanel = VideoPanel(canvas, themes.RewaredVideo);
        themes.NoRewaredVideoAvailablePanel = NoVideoPanel(canvas);
    }

    static void Loading()
    {
        Transform canvas = Obj("Canvas", null).transform;
        LoadingManager loading = canvas.gameObject.AddComponent<LoadingManager>();
        loading.loadLevel = "GamePlay";
        Image bar = Img("StatusBar", canvas);
        bar.fillAmount = 0f;
        loading.StatusBar = bar.gameObject;
    }

    static void LevelSelection()
    {
        Transform canvas = Obj("Canvas", null).transform;
        LevelSelectionManager levels = canvas.gameObject.AddComponent<LevelSelectionManager>();
        levels.audioSource = Sound(canvas.gameObject);
        levels.BtnClick = Clip("BtnClick");
        levels.PopUp = Clip("PopUp");
        // Two levels are open on a fresh start, since LevelSelectionManager writes this count when
        // the saved one is 0.
        levels.LevelsYouWantToKeepUnlocked = 2;
        levels.OnBackLevelLoad = "MainMenu";
        levels.OnSelectLevelLoad = "GamePlay";
        levels.sp = Art("LevelUnlocked");
        levels.levels = Obj("Levels", canvas);
        for (int n = 1; n <= 4; n++)
        {
            // A copy per pass, since every closure would otherwise see the loop variable's final
            // value, 5.
            int level = n;
            // SelectLevel runs before Next, so the level number, counted from 1, is stored before
            // loading starts.
            Button button = Btn("Level" + n, levels.levels.transform, () => levels.SelectLevel(level), levels.Next);
            // Starts locked; LevelSelectionManager.Start makes only the saved number of unlocked
            // levels interactable.
            button.interactable = false;
            // Children must stay in this order (Number, Frame, Icon, Stars). LevelSelectionManager
            // swaps the sprite of child 2 and lights stars under child 3.
            Label("Number", button.transform).text = n.ToString();
            Img("Frame", button.transform);
            Img("Icon", button.transform, "LevelLocked");
            Transform stars = Obj("Stars", button.transform).transform;
            for (int s = 1; s <= 3; s++)
                Img("Star", Img("Slot" + s, stars, "StarSlot").transform).gameObject.SetActive(false);
        }
        levels.loadingImg = Panel("LoadingImage", canvas);
        // Bar is child 0 of the panel and Fill is child 0 of Bar, the path LoadingFill walks.
        Img("Fill", Img("Bar", levels.loadingImg.transform).transform).fillAmount = 0f;
        Btn("Back", canvas, levels.BackDelay);
    }
}
