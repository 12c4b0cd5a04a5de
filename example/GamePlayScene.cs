/*
 * Builds the whole GamePlay scene in code. It creates a camera and root objects for the world,
 * canvas and effects, plus one Managers object that carries every manager component. It then
 * builds four character-and-UI pairs, for the spa, make-up, dress-up and photo stages, along with
 * the session screen. Small helpers make faces, sprites, collider targets, draggable tools,
 * category panels and item buttons; they register press and release handlers in the shared Pointer
 * table or add click listeners that call the managers. Assets made once are reused by several
 * stages, and at the end only the spa pair is left active.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The GamePlay scene: the spa, make-up, dress-up and photo stages with the session screen.
/// </summary>
public static partial class Scenes
{
    /// <summary>
    /// FaceSize is the side, in pixels, of the face and face-paint textures. PaintLayer is the
    /// layer each face is put on, and the paint manager's mask is built from it: 1 &lt;&lt; 8 gives
    /// 256.
    /// </summary>
    const int FaceSize = 256, PaintLayer = 8;
    /// <summary>
    /// Runs parallel to SpaTools: step i is worked with tool i, so both arrays keep the same 16
    /// entries in the same order. GamePlay reaches steps by index (0 towel, 2 water, 3 pimples, 5
    /// black head, 7 cucumbers, 8 dark circles, 10 eyebrows, 12 wash, 15 steam), so reordering
    /// entries shifts those wirings. Each name also forms its step object, product image and hint
    /// sprite names.
    /// </summary>
    static readonly string[] SpaSteps = { "Towel", "Cleanser", "Water", "Pimples", "Scrub", "BlackHead", "AloeVera", "Cucumbers", "DarkCircles", "Mud", "Eyebrows", "Cream", "Wash", "Toner", "Serum", "Steam" };
    /// <summary>
    /// Tool object names, one per SpaSteps entry. Entry 7 is only the left cucumber tool; its right
    /// twin is made separately in GamePlay.
    /// </summary>
    static readonly string[] SpaTools = { "TowelTool", "CleanserTool", "WaterTool", "PimpleTool", "ScrubTool", "PatchTool", "AloeVeraTool", "CucumberTool-Left", "DarkCircleTool", "MudTool", "Tweezer", "CreamTool", "SpongeTool", "TonerTool", "SerumTool", "Steamer" };
    /// <summary>
    /// Colour of the face texture that all four characters share.
    /// </summary>
    static readonly Color Skin = new Color(1f, 0.8f, 0.6f);

    /// <summary>
    /// Looks up each name with Art and keeps the input order, so an index into the result matches
    /// the name at that index.
    /// </summary>
    static Sprite[] Arts(params string[] names)
    {
        return names.Select(Art).ToArray();
    }

    /// <summary>
    /// Makes a size-by-size texture from the given colour. Its name is used as the button name when
    /// the texture is passed to Items.
    /// </summary>
    static Texture2D Tex(string name, Color colour, int size = 8)
    {
        return new Texture2D(size, size, colour) { name = name };
    }

    /// <summary>
    /// A bare ParticleSystem on a new object, used as the sparkle effect for one stage or item
    /// group.
    /// </summary>
    static ParticleSystem Sparkles(string name, Transform parent)
    {
        return Obj(name, parent).AddComponent<ParticleSystem>();
    }

    /// <summary>
    /// UI root whose TweenPosition starts ten units below. The make-up, dress-up and photo UIs pass
    /// active false, so only the spa UI starts shown.
    /// </summary>
    static GameObject Tweened(string name, Transform parent, bool active = true)
    {
        GameObject go = Obj(name, parent);
        go.AddComponent<TweenPosition>().from = new Vector3(0, -10, 0);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Unity's Quad tagged Paintable, with a mesh collider on the paint layer.
    /// </summary>
    static void Face(Transform parent, Texture2D texture)
    {
        GameObject face = Obj("Face", parent);
        face.tag = "Paintable";
        face.layer = PaintLayer;
        // Four by four units, the same width as the towel and the FaceZone in the spa.
        face.transform.localScale = new Vector3(4, 4, 1);
        // Each face gets a new material, but every one of them points at the texture passed in, so
        // a change to that texture shows on every face built with it.
        face.AddComponent<MeshRenderer>().sharedMaterial = new Material { name = "Face", mainTexture = texture };
        face.AddComponent<MeshCollider>();
    }

    /// <summary>
    /// Every character's quad is given this same material object, which is also stored in
    /// look.Hair. A texture change on that material therefore shows on all the hair quads.
    /// </summary>
    static GameObject HairQuad(Transform parent, Material hair)
    {
        GameObject quad = Obj("HairQuad", parent, 0, 1.5f, -0.2f);
        quad.AddComponent<MeshRenderer>().sharedMaterial = hair;
        return quad;
    }

    static GameObject Spr(string name, Transform parent, float x, float y, string sprite = null)
    {
        // Sits at z -0.1, slightly toward the camera placed at z -10.
        GameObject go = Obj(name, parent, x, y, -0.1f);
        // The art name defaults to the object name, so Spr("EyeBrows", ...) loads the "EyeBrows"
        // art.
        go.AddComponent<SpriteRenderer>().sprite = Art(sprite ?? name);
        return go;
    }

    static GameObject Target(string name, string tag, Transform parent, float x, float y, float width, float height)
    {
        // The art is named by the tag, so all sixteen pimples share the one "Pimple" art.
        GameObject target = Spr(name, parent, x, y, tag);
        // Moved to z -0.5, in front of the plain sprites at -0.1, then scaled to width by height.
        target.transform.localPosition = new Vector3(x, y, -0.5f);
        target.transform.localScale = new Vector3(width, height, 1);
        target.tag = tag;
        // The collider starts off. The step panels wired through Colliders in GamePlay turn it on
        // and off.
        target.AddComponent<BoxCollider>().enabled = false;
        return target;
    }

    /// <summary>
    /// A tool the player drags, at its home beside the face, with its brush tip below it.
    /// </summary>
    static GameObject Tool(string name, Transform parent, float y, UnityAction down, UnityAction up)
    {
        // Placed at x 10 and z -5, beside the face; the caller picks y.
        GameObject tool = Img(name, parent, null, 10, y, -5).gameObject;
        TweenPosition home = tool.AddComponent<TweenPosition>();
        // From and to both hold the home position, so running this tween ends with the tool back
        // where it started.
        home.from = home.to = tool.transform.localPosition;
        // Clean in GamePlay reads child 0 of a tool as its brush tip, and Player's drag looks the
        // tip up by the name BrushTip.
        Obj("BrushTip", tool.transform, 0, -0.5f).tag = "BrushTip";
        // Index 0 runs on press and index 1 on release. Because the array itself is stored, later
        // code can add handlers by writing into its slots.
        Pointer[tool] = new[] { down, up };
        return tool;
    }

    static GameObject[] Categories(Transform parent, string[] names, UnityAction<GameObject> open)
    {
        // Holds one button per category name. The matching panels go under parent, not under this
        // bar.
        Transform bar = Obj("Categories", parent).transform;
        GameObject[] panels = new GameObject[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            GameObject button = Btn(names[i], bar).gameObject;
            // Each button passes itself to open, so one shared handler can tell which category was
            // tapped. The button variable is declared inside the loop, so each lambda keeps its
            // own button.
            button.GetComponent<Button>().onClick.AddListener(() => open(button));
            panels[i] = Panel(names[i], parent);
        }
        // Panel i matches names[i]. GamePlay indexes the result by that order.
        return panels;
    }

    /// <summary>
    /// One button per asset, named after it, as the scripts match items by name.
    /// </summary>
    static void Items(GameObject panel, Object[] assets, params UnityAction<GameObject>[] choose)
    {
        foreach (Object asset in assets)
        {
            GameObject item = Btn(asset.name, panel.transform).gameObject;
            // Each action in choose becomes its own listener, run in the order given, and each
            // receives the item button. The eye items, for example, set both eyeballs with one
            // tap. The foreach variables are fresh on every pass, so each listener keeps its own
            // item.
            foreach (UnityAction<GameObject> call in choose)
                item.GetComponent<Button>().onClick.AddListener(() => call(item));
        }
    }

    static void HudButton(Button button, AudioClip click)
    {
        // The click sound plays through the AudioSource that Sound puts on the button itself.
        ButtonClick feedback = button.gameObject.AddComponent<ButtonClick>();
        feedback.audioSource = Sound(button.gameObject);
        feedback.btnClick = click;
        TweenScale press = button.gameObject.AddComponent<TweenScale>(), release = button.gameObject.AddComponent<TweenScale>();
        // Press shrinks the button from full size to 0.9; release grows it from 0.9 back to 1.
        press.from = release.to = Vector3.one;
        press.to = release.from = new Vector3(0.9f, 0.9f, 1);
        // Overwrites any earlier Pointer entry for this button. Pressing starts the click feedback
        // and releasing finishes it, and Player's click runs both around onClick.
        Pointer[button.gameObject] = new UnityAction[] { feedback.Click, feedback.ClickFinished };
    }

    static Texture2D[] Masks(string theme, int brush)
    {
        // Brush 1 paints red, brush 2 green and brush 3 blue; any other brush number gives black.
        Color colour = new Color(brush == 1 ? 1 : 0, brush == 2 ? 1 : 0, brush == 3 ? 1 : 0);
        // Makes seven textures numbered 1 to 7. Brush 1 names have no suffix and other brushes add
        // one, so Masks("Animal", 2) yields "Animal-1-Brush2" to "Animal-7-Brush2". Each call
        // creates new texture objects.
        return Enumerable.Range(1, 7).Select(m => Tex(theme + "-" + m + (brush == 1 ? "" : "-Brush" + brush), colour, FaceSize)).ToArray();
    }

    static Sprite[] MaskHints(string theme)
    {
        // Seven hint sprites per theme, named "theme-m-Hint", with the same 1 to 7 numbering as
        // the masks.
        return Enumerable.Range(1, 7).Select(m => Art(theme + "-" + m + "-Hint")).ToArray();
    }

    static void GamePlay()
    {
        // Camera ten units back on negative z, facing the characters built under World.
        GameObject cam = Obj("Main Camera", null, 0, 0, -10);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        // Three roots: World holds the characters, Canvas the UI and Effects the particle systems.
        Transform world = Obj("World", null).transform, canvas = Obj("Canvas", null).transform, effects = Obj("Effects", null).transform;
        // Every manager goes on this one object, and several of them get an AudioSource through
        // Sound(managers).
        GameObject managers = Obj("Managers", null);
        Obj("InAppConsoli", null).AddComponent<InAppConsoli>();

        // Created once and given to all four faces, and to make-up as its default face.
        Texture2D face = Tex("Face", Skin, FaceSize);
        Material hair = new Material { name = "Hair" };
        Texture[] hairStyles = { Tex("Hair-1", Color.black), Tex("Hair-2", Color.red), Tex("Hair-3", Color.yellow) };
        // Thirty frames, Eyes-0 to Eyes-29, shared by the spa and make-up eye animations.
        Sprite[] eyeFrames = Enumerable.Range(0, 30).Select(i => Art("Eyes-" + i)).ToArray();
        Sprite[] eyeBalls = Arts("Eye-Blue", "Eye-Green", "Eye-Brown"), lips = Arts("Lips-Red", "Lips-Pink");
        Sprite[] headPieces = Arts("Crown", "Tiara"), earPieces = Arts("Earring-1", "Earring-2"), neckPieces = Arts("Necklace-1", "Necklace-2");
        // One clip shared by the activity sounds and the make-up, dress-up and photo managers.
        AudioClip activityDone = Clip("ActivityDone");

        ActivityMaanger stages = managers.AddComponent<ActivityMaanger>();
        UIHelper ui = managers.AddComponent<UIHelper>();
        ActivitySounds sounds = managers.AddComponent<ActivitySounds>();
        SPAManager spaManager = managers.AddComponent<SPAManager>();
        ToolManager tools = managers.AddComponent<ToolManager>();
        TimerOnSteam steam = managers.AddComponent<TimerOnSteam>();
        MakeUPManager makeUp = managers.AddComponent<MakeUPManager>();
        PaintManager paint = managers.AddComponent<PaintManager>();
        DressUPManager dressUp = managers.AddComponent<DressUPManager>();
        ShootManager shoot = managers.AddComponent<ShootManager>();
        SelectedCharacter look = managers.AddComponent<SelectedCharacter>();
        CheckForAnyLockedItem offer = managers.AddComponent<CheckForAnyLockedItem>();

        sounds.audioSource = Sound(managers);
        sounds.WashS = Clip("Wash");
        sounds.ScreenShotS = Clip("ScreenShot");
        sounds.WaterS = Clip("Water");
        sounds.PatchRemovingS = Clip("PatchRemoving");
        sounds.EyeBrowPluckingS = Clip("EyeBrowPlucking");
        sounds.ItemDoneS = Clip("ItemDone");
        sounds.PimplePopingS = Clip("PimplePoping");
        sounds.ActivityDoneS = activityDone;

        // Session screen
        ui.waitToTimeScaleZero = 0.5f;
        ui.audioSource = Sound(managers);
        ui.btnClick = Clip("BtnClick");
        ui.popUp = Clip("PopUp");
        ui.fail = Clip("Fail");
        ui.success = Clip("Success");
        ui.gamePlay = Sound(Obj("GamePlayMusic", null), "GamePlayMusic");
        ui.packageID = "com.fp.facepaint";
        Transform hud = Obj("HUD", canvas).transform;
        // Next starts hidden. The activity manager and the steam timer both hold this same object.
        Button next = Btn("Next", hud, stages.NextActivity);
        next.gameObject.SetActive(false);
        stages.NextBtn = next.gameObject;
        HudButton(next, ui.btnClick);
        HudButton(Btn("Previous", hud, stages.PreviousActivity), ui.btnClick);
        HudButton(Btn("Pause", hud, ui.Pause), ui.btnClick);
        HudButton(Btn("Objective", hud, ui.Objective), ui.btnClick);
        HudButton(Btn("RateUs", hud, ui.RateUs), ui.btnClick);
        // The FastSpeed button gets a lock from Lock, along with two actions: marking the button
        // for unlock and the rewarded-video check.
        GameObject fast = Btn("FastSpeed", hud, () => ui.TimeScaleIncrease("FastSpeed")).gameObject;
        Lock(fast, () => ui.GameObjectToUnLock(fast), ui.RewardedVideoBtnPressedAndCheckAvailibility);
        // NormalSpeed also passes the FastSpeed name.
        Btn("NormalSpeed", hud, () => ui.TimeScaleDecrease("FastSpeed"));
        Btn("Menu", hud, () => ui.LoadLevel("MainMenu"));

        ui.pausePopup = Panel("PausePopup", canvas);
        Btn("Resume", ui.pausePopup.transform, ui.ResumeDelay);
        Btn("PauseHome", ui.pausePopup.transform, ui.PauseHomeDelay);
        Btn("PauseRestart", ui.pausePopup.transform, ui.RestartDelay);
        // GiveUp closes the pause popup first, then reports the level failed.
        Btn("GiveUp", ui.pausePopup.transform, Close(ui.pausePopup), ui.levelFailFunction);
        Btn("UnlockAll", ui.pausePopup.transform, () => ui.UnLockAllDelay("com.fp.unlockall"));
        Btn("RemoveAds", ui.pausePopup.transform, () => ui.RemoveAdsFunction("com.fp.removeads"));
        ui.failPopUp = Panel("FailPopup", canvas);
        Btn("Retry", ui.failPopUp.transform, ui.RestartDelay);
        Btn("FailHome", ui.failPopUp.transform, ui.HomeDelay);
        ui.successPopUp = Panel("SuccessPopup", canvas);
        // Three star images on the success popup, all hidden at first.
        ui.Stars = Enumerable.Range(1, 3).Select(i => Img("Star" + i, ui.successPopUp.transform, "Star").gameObject).ToArray();
        foreach (GameObject star in ui.Stars)
            star.SetActive(false);
        ui.CashEarned = Label("CashEarned", ui.successPopUp.transform);
        ui.TotalCash = Label("TotalCash", ui.successPopUp.transform);
        Btn("NextLevel", ui.successPopUp.transform, ui.NextDelay);
        Btn("SuccessHome", ui.successPopUp.transform, ui.HomeDelay);
        ui.rateUsPopup = Panel("RateUsPopup", canvas);
        Btn("Rate", ui.rateUsPopup.transform, ui.RatePressedDelay);
        Btn("Later", ui.rateUsPopup.transform, ui.RateLaterPressedDelay);
        ui.objectivePopup = Panel("ObjectivePopup", canvas);
        Btn("CloseObjective", ui.objectivePopup.transform, ui.CloseObjectivePressedDelay);
        // The reward panels are made once and shared by the UI helper and the locked-item check.
        ui.RewaredVideoAvailablePanel = VideoPanel(canvas, ui.RewaredVideo);
        ui.NoRewaredVideoAvailablePanel = NoVideoPanel(canvas);
        offer.RewaredVideoAvailablePanel = ui.RewaredVideoAvailablePanel;
        offer.NoRewaredVideoAvailablePanel = ui.NoRewaredVideoAvailablePanel;
        Offer(offer, canvas, ui.RewardedVideoBtnPressedAndCheckAvailibility);

        // Spa: the face with its targets, and the tool steps
        Transform spa = Obj("SpaCharacter", world).transform;
        Face(spa, face);
        GameObject spaHair = HairQuad(spa, hair);
        // Towel quad as wide as the face, placed above it at y 2.2 and in front at z -0.5.
        GameObject towel = Obj("Towel", spa, 0, 2.2f, -0.5f);
        towel.tag = "Towel";
        towel.transform.localScale = new Vector3(4, 1, 1);
        towel.AddComponent<MeshRenderer>().sharedMaterial = new Material { name = "Towel" };
        // Both the renderer and the collider start off. Step 0's Colliders wiring toggles the
        // collider.
        towel.GetComponent<MeshRenderer>().enabled = false;
        towel.AddComponent<BoxCollider>().enabled = false;
        // Starts on frame Eyes-0 and is given to the tool manager as its eye animation.
        GameObject spaEyes = Spr("Eyes", spa, 0, 0.6f, "Eyes-0");
        spaEyes.AddComponent<SpriteAnimation>().frames = eyeFrames;
        look.EyeBrowsSPA = Spr("EyeBrows", spa, 0, 1.1f);
        // Twelve eyebrow hairs, six per brow. For i 0 to 5, x runs from -1.5 to -0.5; for i 6 to
        // 11, it runs from 0.5 to 1.5. All sit at y 1 and are 0.1 square.
        GameObject[] hairs = Enumerable.Range(0, 12).Select(i => Target("EyebrowHair" + (i + 1), "EyebrowsHair", spa, i < 6 ? -1.5f + 0.2f * i : 0.5f + 0.2f * (i - 6), 1f, 0.1f, 0.1f)).ToArray();
        foreach (GameObject eyebrowHair in hairs)
            eyebrowHair.AddComponent<Rigidbody>().isKinematic = true;
        // Sixteen pimples, eight per side. x is ±(1.1 + 0.2·(i mod 4)) and y is -0.2 or -0.5,
        // chosen by the integer division (i mod 8) / 4. For example, i = 5 gives x -1.3 and y
        // -0.5, while i = 9 gives x 1.3 and y -0.2.
        GameObject[] pimples = Enumerable.Range(0, 16).Select(i => Target("Pimple" + (i + 1), "Pimple", spa, (i < 8 ? -1 : 1) * (1.1f + 0.2f * (i % 4)), -0.2f - 0.3f * (i % 8 / 4), 0.15f, 0.15f)).ToArray();
        GameObject[] circles = { Target("DarkCircle-Left", "DarkCircle", spa, -0.8f, 0.2f, 0.6f, 0.2f), Target("DarkCircle-Right", "DarkCircle", spa, 0.8f, 0.2f, 0.6f, 0.2f) };
        GameObject[] cucumbers = { Target("Cucumber-Left", "Cucumber", spa, -0.8f, 0.6f, 0.6f, 0.4f), Target("Cucumber-Right", "Cucumber", spa, 0.8f, 0.6f, 0.6f, 0.4f) };
        // The cucumber slices over the eyes start hidden.
        foreach (GameObject cucumber in cucumbers)
            cucumber.GetComponent<SpriteRenderer>().enabled = false;
        GameObject blackHead = Target("BlackHead", "BlackHead", spa, 0, 0, 0.4f, 0.4f);
        // A 4 by 4 2D zone over the face. Its MyEvents carries the water tool's name and plays the
        // water sound on its trigger event.
        GameObject faceZone = Obj("FaceZone", spa);
        faceZone.transform.localScale = new Vector3(4, 4, 1);
        faceZone.AddComponent<BoxCollider2D>();
        MyEvents water = faceZone.AddComponent<MyEvents>();
        water.Name = "WaterTool";
        water.TriggerEvent.AddListener(sounds.WaterSound);

        GameObject spaUI = Tweened("SpaUI", canvas);
        GameObject toolsPanel = Obj("ToolsPanel", spaUI.transform);
        // The tools panel slides in from two units below.
        toolsPanel.AddComponent<TweenPosition>().from = new Vector3(0, -2, 0);
        tools.ToolsPanel = toolsPanel;
        tools.toolsBrush = new GameObject[SpaSteps.Length];
        tools.arrayOfTools = new GameObject[SpaSteps.Length];
        for (int i = 0; i < SpaSteps.Length; i++)
        {
            // A per-pass copy of i for the closure. Capturing the loop variable itself would leave
            // every press handler seeing the final value, 16.
            int index = i;
            tools.toolsBrush[i] = Obj("Step-" + SpaSteps[i], toolsPanel.transform);
            // Press switches to this step's tool sprite and closes the eyes; release plays the
            // eyes animation again.
            tools.arrayOfTools[i] = Tool(SpaTools[i], tools.toolsBrush[i].transform, 0, () =>
            {
                tools.OnSelectChangeToolSprite(index);
                tools.OnSelectToolCloseEyes();
            }, tools.OnDeselectToolPlayEyesAnimation);
            Img(SpaSteps[i] + "Product", tools.toolsBrush[i].transform, SpaSteps[i], 12);
            // Only the first step's object is active at the start.
            tools.toolsBrush[i].SetActive(i == 0);
        }
        tools.EyesAnimation = spaEyes;
        // Hint sprite i is named after step i, for example TowelHint.
        tools.Hints = Arts(SpaSteps.Select(s => s + "Hint").ToArray());
        tools.Hint = Img("ToolHint", spaUI.transform).gameObject;
        tools.Hint.AddComponent<TweenScale>();
        // The hint is hidden by zero scale rather than by deactivation.
        tools.Hint.transform.localScale = Vector3.zero;
        tools.audioSource = Sound(managers);
        tools.sparkleSound = Clip("Sparkle");
        tools.Particles = Sparkles("BoosterSparkles", effects);
        foreach (Sprite variant in Arts("CleanserTool-Pink", "CleanserTool-Green"))
            Btn(variant.name, tools.toolsBrush[1].transform, () => tools.OnSelectChangeToolSprite(1), () => tools.OnSelectChangeToolSprite(variant));
        // The water tool, step 2, gets a 2D trigger so it can meet the FaceZone's 2D collider; 2D
        // triggers only meet 2D colliders.
        tools.arrayOfTools[2].AddComponent<BoxCollider2D>().isTrigger = true;
        // Adds the wash sound to the sponge's press handler by combining delegates inside the
        // stored array. This has to run after the Tool call that created the entry.
        Pointer[tools.arrayOfTools[12]][0] += sounds.WashSound;

        ParticleSystem spaSparkles = Sparkles("SpaSparkles", effects);
        // Local helper: adds RayCastClean to a tool, takes the tool's child 0 as the brush tip and
        // shares the spa sparkles.
        RayCastClean Clean(GameObject tool)
        {
            RayCastClean clean = tool.AddComponent<RayCastClean>();
            clean.brushTip = tool.transform.GetChild(0);
            clean.StarParticles = spaSparkles;
            return clean;
        }
        Clean(tools.arrayOfTools[0]).isApplyingTowel = true;
        // The towel cleaner is also given the spa hair quad.
        tools.arrayOfTools[0].GetComponent<RayCastClean>().Hair = spaHair;
        Clean(tools.arrayOfTools[3]).isRemovingPimples = true;
        RayCastClean patch = Clean(tools.arrayOfTools[5]);
        patch.isRemovingBlackHeads = true;
        patch.BlackHeadOnNose = blackHead;
        patch.BlackHeadBtn = Btn("PatchBtn", tools.toolsBrush[5].transform, patch.OnClickBlackHeadMoveTween).gameObject;
        patch.BlackHeadBtn.AddComponent<TweenPosition>();
        Clean(tools.arrayOfTools[8]).isRemovingDarkCircle = true;
        RayCastClean tweezer = Clean(tools.arrayOfTools[10]);
        tweezer.isRemovingEyebrowsHair = true;
        tweezer.EyebrowTool = tools.arrayOfTools[10];
        // The tweezer gets a two-frame open and closed animation that starts disabled.
        SpriteAnimation pluck = tweezer.EyebrowTool.AddComponent<SpriteAnimation>();
        pluck.frames = Arts("Tweezer-Open", "Tweezer-Closed");
        pluck.enabled = false;
        // The right cucumber is an extra Tool in step 7's panel at y -1.5. It reuses the left
        // tool's press handler, so both run the step-7 sprite change and close the eyes.
        GameObject[] cucumberTools = { tools.arrayOfTools[7], Tool("CucumberTool-Right", tools.toolsBrush[7].transform, -1.5f, Pointer[tools.arrayOfTools[7]][0], tools.OnDeselectToolPlayEyesAnimation) };
        GameObject[] cucumberButtons = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            RayCastClean cucumber = Clean(cucumberTools[i]);
            cucumber.isApplyingCucumber = true;
            // Each cucumber tool gets its own drop button, hidden at the start. The same two
            // arrays are handed to the spa manager below.
            cucumber.CucumberBtn = cucumberButtons[i] = Btn("CucumberBtn-" + (i == 0 ? "Left" : "Right"), tools.toolsBrush[7].transform, cucumber.OnClickCucumberDropTween).gameObject;
            cucumber.CucumberBtn.AddComponent<TweenPosition>();
            cucumber.CucumberBtn.SetActive(false);
        }
        // Hidden only now, after the button was created active above.
        patch.BlackHeadBtn.SetActive(false);

        // Steam progress bar in the last step's panel, starting empty at fill 0.
        steam.ProgressBar = Img("SteamBar", tools.toolsBrush[15].transform, null, 12, 1).gameObject;
        steam.ProgressBar.GetComponent<Image>().fillAmount = 0f;
        steam.ProgressPercentage = Label("SteamPercent", tools.toolsBrush[15].transform);
        steam.NextButton = next.gameObject;
        // Pressing the steamer starts the steam action and releasing it ends the action. Both are
        // added to the handlers Tool stored.
        Pointer[tools.arrayOfTools[15]][0] += steam.StartMyAction;
        Pointer[tools.arrayOfTools[15]][1] += steam.EndMyAction;

        // Spa back and next buttons and the progress bar, all hidden below until the spa manager
        // shows them.
        spaManager.NextBtn = Btn("NextTool", spaUI.transform, tools.NextSelectedTool).gameObject;
        spaManager.BackButton = Btn("BackTool", spaUI.transform, tools.BackSelectedTool).gameObject;
        spaManager.ToolBarProgress = Obj("ToolBar", spaUI.transform);
        // Sixteen dots, one per spa step.
        tools.ToolsBarDots = Enumerable.Range(1, SpaSteps.Length).Select(i => Img("Dot" + i, spaManager.ToolBarProgress.transform, "Dot").gameObject).ToArray();
        spaManager.NextBtn.SetActive(false);
        spaManager.BackButton.SetActive(false);
        spaManager.ToolBarProgress.SetActive(false);
        spaManager.Cucumber = cucumbers;
        spaManager.CucumberTool = cucumberTools;
        spaManager.CucumberBtn = cucumberButtons;
        spaManager.BlackHead = blackHead;
        spaManager.BlackHeadTool = tools.arrayOfTools[5];
        spaManager.BlackHeadBtn = patch.BlackHeadBtn;
        spaManager.TowelCollider = towel.GetComponent<BoxCollider>();
        spaManager.BlackHeadCollider = blackHead.GetComponent<BoxCollider>();
        // Each collider array keeps the order in which its targets were created.
        spaManager.EyeBrowsCollider = hairs.Select(h => h.GetComponent<BoxCollider>()).ToArray();
        spaManager.PimplesColliders = pimples.Select(p => p.GetComponent<BoxCollider>()).ToArray();
        spaManager.CucumberColliders = cucumbers.Select(c => c.GetComponent<BoxCollider>()).ToArray();
        spaManager.DarkCircleColliders = circles.Select(c => c.GetComponent<BoxCollider>()).ToArray();
        // Each step's panel turns its targets' colliders on while it is shown.
        void Colliders(int step, UnityAction<bool> toggle)
        {
            MyEvents events = tools.toolsBrush[step].AddComponent<MyEvents>();
            events.Enable.AddListener(() => toggle(true));
            events.Disable.AddListener(() => toggle(false));
        }
        // Only these six steps have targets; the other steps get no MyEvents.
        Colliders(0, spaManager.TowelCol);
        Colliders(3, spaManager.PimpleCol);
        Colliders(5, spaManager.BlackHeadCol);
        Colliders(7, spaManager.CucumberCol);
        Colliders(8, spaManager.DrakCircleCol);
        Colliders(10, spaManager.EyebrowCol);

        // Three parallel arrays by booster index: button name, handler, booster sprite, and the
        // step sprite kept as the original.
        string[] boosters = { "BoosterMaskAeloVera", "BoosterMaskMud", "BoosterSteam" };
        UnityAction[] pending = { tools.BoosterAeloVera, tools.BoosterMud, tools.BoosterSteam };
        tools.Boosters = Arts("AloeVeraBooster", "MudBooster", "SteamBooster");
        tools.BoostersOriginal = Arts("AloeVera", "Mud", "Steamer");
        tools.BoostersBtns = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // Listeners run in the order added: the handler passed to Btn, then the unlock
            // marking, then the rewarded-video check.
            GameObject booster = tools.BoostersBtns[i] = Btn(boosters[i], spaUI.transform, pending[i]).gameObject;
            booster.GetComponent<Button>().onClick.AddListener(() => tools.GameObjectToUnLock(booster));
            booster.GetComponent<Button>().onClick.AddListener(ui.RewardedVideoBtnPressedAndCheckAvailibility);
            TweenPosition slide = booster.AddComponent<TweenPosition>();
            // Slides in from x 14 to x 8 at y -3. Each booster starts hidden.
            slide.from = new Vector3(14, -3, 0);
            slide.to = new Vector3(8, -3, 0);
            booster.AddComponent<UnlockBooster>();
            booster.SetActive(false);
        }

        // Make-up
        Transform makeup = Obj("MakeupCharacter", world).transform;
        // Uses the same face texture and hair material as the spa, so both characters show one
        // face and one hairstyle.
        Face(makeup, face);
        makeUp.HairQuad = HairQuad(makeup, hair);
        makeUp.LipsSpriteRenderer = Spr("LipsSprite", makeup, 0, -0.9f, "Lips-Natural");
        makeUp.EyeBallSpriteRenderer1 = Spr("EyeBall-Left", makeup, -0.8f, 0.6f, "Eye-Brown");
        makeUp.EyeBallSpriteRenderer2 = Spr("EyeBall-Right", makeup, 0.8f, 0.6f, "Eye-Brown");
        makeUp.EyesAnimation = Spr("Eyes", makeup, 0, 0.6f, "Eyes-0");
        makeUp.EyesAnimation.AddComponent<SpriteAnimation>().frames = eyeFrames;
        look.EyeBrowsMakeUp = Spr("EyeBrows", makeup, 0, 1.1f);
        // Accessories start on the None art.
        makeUp.HeadPieceSpriteRenderer = Spr("HeadPiece", makeup, 0, 2.3f, "None");
        makeUp.EarPieceSpriteRenderer = Spr("EarPiece", makeup, 2.1f, 0, "None");
        makeUp.NeckPieceSpriteRenderer = Spr("NeckPiece", makeup, 0, -2.3f, "None");
        makeUp.LipsBlockers = Obj("LipsBlockers", makeup);
        makeUp.FaceBlockers = Obj("FaceBlockers", makeup);

        GameObject makeupUI = Tweened("MakeupUI", canvas, false);
        // The category order fixes the panel indexes used below: 0 Hair, 1 Eyes, 2 Lips, 3
        // HeadPiece, 4 EarPiece, 5 NeckPiece, 6 FacePaint.
        makeUp.CatagoriesArray = Categories(makeupUI.transform, new[] { "Hair", "Eyes", "Lips", "HeadPiece", "EarPiece", "NeckPiece", "FacePaint" }, makeUp.OnClickOpenCatagory);
        makeUp.HairMat = hairStyles;
        Items(makeUp.CatagoriesArray[0], hairStyles, makeUp.OnClickChangeHair);
        makeUp.EyeBallSprite = eyeBalls;
        Items(makeUp.CatagoriesArray[1], eyeBalls, makeUp.OnClickChangeEyeBall1, makeUp.OnClickChangeEyeBall2);
        makeUp.LipStickSprite = Arts("Lipstick-Red", "Lipstick-Pink");
        makeUp.LipsSprite = lips;
        // Red and pink lipstick faces, the same size as the default face.
        makeUp.LipstickFaceTextures = new[] { Tex("Face-Red", Color.red, FaceSize), Tex("Face-Pink", new Color(1, 0.4f, 0.7f), FaceSize) };
        makeUp.DefaultFace = face;
        // The lipstick and eraser tool panels both start hidden.
        makeUp.ToolsPanelLips = Tweened("LipstickTools", makeupUI.transform, false);
        makeUp.LipstickImage = Tool("LipstickTool", makeUp.ToolsPanelLips.transform, 0, makeUp.OnSelectToolCloseEyes, makeUp.OnDeselectToolPlayEyesAnimation);
        makeUp.ToolsPanelEraser = Tweened("EraserTools", makeupUI.transform, false);
        Tool("EraserTool", makeUp.ToolsPanelEraser.transform, 0, makeUp.OnSelectToolCloseEyes, makeUp.OnDeselectToolPlayEyesAnimation);
        // A lipstick item first hides the eraser panel, then applies the lips.
        Items(makeUp.CatagoriesArray[2], makeUp.LipStickSprite, item => makeUp.ToolsPanelEraser.SetActive(false), makeUp.OnClickChangeLips);
        // Eraser does the reverse: it hides the lipstick panel, then brings the eraser.
        Btn("Eraser", makeUp.CatagoriesArray[2].transform, Close(makeUp.ToolsPanelLips), makeUp.OnClickBringEraser);
        makeUp.HeadPieceSprite = headPieces;
        Items(makeUp.CatagoriesArray[3], headPieces, makeUp.OnClickChangeHeadPiece);
        makeUp.EarPieceSprite = earPieces;
        Items(makeUp.CatagoriesArray[4], earPieces, makeUp.OnClickChangeEarPiece);
        makeUp.NeckPieceSprite = neckPieces;
        Items(makeUp.CatagoriesArray[5], neckPieces, makeUp.OnClickChangeNeckPiece);
        // The child at index 2 of the hair panel gets a lock.
        GameObject lockedHair = makeUp.CatagoriesArray[0].transform.GetChild(2).gameObject;
        Lock(lockedHair, () => ui.GameObjectToUnLock(lockedHair), ui.RewardedVideoBtnPressedAndCheckAvailibility);

        // One mask group per theme under the FacePaint panel, in Themes order.
        makeUp.FacePaintMasks = Themes.Select(t => Obj(t + "Masks", makeUp.CatagoriesArray[6].transform)).ToArray();
        for (int t = 0; t < Themes.Length; t++)
            Items(makeUp.FacePaintMasks[t], Masks(Themes[t], 1), makeUp.OnClickBringBrush);
        // Twelve arrays, one per theme and brush, each holding seven masks.
        makeUp.AnimalMasksBrush1 = Masks("Animal", 1);
        makeUp.AnimalMasksBrush2 = Masks("Animal", 2);
        makeUp.AnimalMasksBrush3 = Masks("Animal", 3);
        makeUp.HalloweenMasksBrush1 = Masks("Halloween", 1);
        makeUp.HalloweenMasksBrush2 = Masks("Halloween", 2);
        makeUp.HalloweenMasksBrush3 = Masks("Halloween", 3);
        makeUp.HighSchoolMasksBrush1 = Masks("HighSchool", 1);
        makeUp.HighSchoolMasksBrush2 = Masks("HighSchool", 2);
        makeUp.HighSchoolMasksBrush3 = Masks("HighSchool", 3);
        makeUp.SuperHeroMasksBrush1 = Masks("SuperHero", 1);
        makeUp.SuperHeroMasksBrush2 = Masks("SuperHero", 2);
        makeUp.SuperHeroMasksBrush3 = Masks("SuperHero", 3);
        makeUp.AnimalHints = MaskHints("Animal");
        makeUp.HalloweenHints = MaskHints("Halloween");
        makeUp.HighSchoolHints = MaskHints("HighSchool");
        makeUp.SuperHeroHints = MaskHints("SuperHero");
        makeUp.ToolsPanelBrushes = Tweened("BrushTools", makeupUI.transform, false);
        // The button for brush k+1 calls the matching OnSelectionBrush handler.
        UnityAction[] brushes = { makeUp.OnSelectionBrush1, makeUp.OnSelectionBrush2, makeUp.OnSelectionBrush3 };
        for (int k = 0; k < 3; k++)
        {
            GameObject brush = Tool("Brush" + (k + 1), makeUp.ToolsPanelBrushes.transform, 0, makeUp.OnSelectToolCloseEyes, makeUp.OnDeselectToolPlayEyesAnimation);
            // Brush tools are images made by Tool, not by Btn, so their buttons are added to
            // Buttons by hand. Player's click then finds them by name and also runs the eye
            // handlers that Tool stored.
            brush.AddComponent<Button>().onClick.AddListener(brushes[k]);
            Buttons.Add(brush.GetComponent<Button>());
        }
        makeUp.MaskProgressBar = Panel("MaskProgressBar", makeupUI.transform);
        paint.progressManager = Obj("MaskProgress", makeUp.MaskProgressBar.transform).AddComponent<Slider>();
        // Any slider change notifies make-up; the value itself is ignored.
        paint.progressManager.onValueChanged.AddListener(value => makeUp.OnProgressValueChange());
        // Masks painting to the face layer only: 1 << 8 = 256.
        paint.mask = 1 << PaintLayer;
        paint.cam = cam.GetComponent<Camera>();
        paint.radius = 20;
        makeUp.Hint = Img("MaskHint", makeupUI.transform).gameObject;
        makeUp.Hint.AddComponent<TweenScale>();
        makeUp.Hint.transform.localScale = Vector3.zero;
        // BigBrush gets a lock; SmallBrush passes the BigBrush name too.
        GameObject bigBrush = Btn("BigBrush", makeupUI.transform, () => ui.IncreaseRadius("BigBrush")).gameObject;
        Lock(bigBrush, () => ui.GameObjectToUnLock(bigBrush), ui.RewardedVideoBtnPressedAndCheckAvailibility);
        Btn("SmallBrush", makeupUI.transform, () => ui.DecreaseRadius("BigBrush"));
        makeUp.audiosSource = Sound(managers);
        makeUp.activityDoneClip = activityDone;
        makeUp.StarParticles_Hair = Sparkles("HairSparkles", effects);
        makeUp.StarParticles_Eyes = Sparkles("EyeSparkles", effects);
        makeUp.StarParticles_NeckLace = Sparkles("NecklaceSparkles", effects);
        makeUp.StarParticles_Earings = Sparkles("EarringSparkles", effects);
        makeUp.StarParticles_HeadPiece = Sparkles("HeadPieceSparkles", effects);
        makeUp.StarParticles_Mask = Sparkles("MaskSparkles", effects);

        // Dress-up
        Transform dress = Obj("DressUpCharacter", world).transform;
        Face(dress, face);
        dressUp.HairQuad = HairQuad(dress, hair);
        // Accessories start on the None art, and the dress and shoes start on their frame-0 art.
        dressUp.HeadPieceSpriteRenderer = Spr("HeadPiece", dress, 0, 2.3f, "None");
        dressUp.EarPieceSpriteRenderer = Spr("EarPiece", dress, 2.1f, 0, "None");
        dressUp.NeckPieceSpriteRenderer = Spr("NeckPiece", dress, 0, -2.3f, "None");
        dressUp.HandPieceSpriteRenderer = Spr("HandPiece", dress, 2.5f, -4f, "None");
        dressUp.DressSpriteRenderer = Spr("Dress", dress, 0, -5f, "Dress-0");
        dressUp.ShoesSpriteRenderer = Spr("Shoes", dress, 0, -8f, "Shoes-0");
        dressUp.EyeBallSpriteRenderer1 = Spr("EyeBall-Left", dress, -0.8f, 0.6f, "Eye-Brown");
        dressUp.EyeBallSpriteRenderer2 = Spr("EyeBall-Right", dress, 0.8f, 0.6f, "Eye-Brown");
        dressUp.LipsSpriteRenderer = Spr("LipsSprite", dress, 0, -0.9f, "Lips-Natural");
        look.EyeBrowsDressUp = Spr("EyeBrows", dress, 0, 1.1f);
        // Shares the hair textures and accessory sprites with make-up, so item names match in both
        // stages.
        dressUp.HairTexture = hairStyles;
        dressUp.LipsSprite = lips;
        dressUp.EyeBallSprite = eyeBalls;
        dressUp.HeadPieceSprite = headPieces;
        dressUp.EarPieceSprite = earPieces;
        dressUp.NeckPieceSprite = neckPieces;
        dressUp.HandPieceSprite = Arts("Bracelet-1", "Bracelet-2");
        dressUp.ShoesSprite = Arts("Shoes-1", "Shoes-2");
        dressUp.DressSprite = Arts("Dress-1", "Dress-2");
        GameObject dressUI = Tweened("DressUpUI", canvas, false);
        // Category indexes: 0 Hair, 1 HeadPiece, 2 EarPiece, 3 NeckPiece, 4 HandPiece, 5 Shoes, 6
        // Dress.
        dressUp.CatagoriesArray = Categories(dressUI.transform, new[] { "Hair", "HeadPiece", "EarPiece", "NeckPiece", "HandPiece", "Shoes", "Dress" }, dressUp.OnClickOpenCatagory);
        Items(dressUp.CatagoriesArray[0], hairStyles, dressUp.OnClickChangeHair);
        Items(dressUp.CatagoriesArray[1], headPieces, dressUp.OnClickChangeHeadPiece);
        Items(dressUp.CatagoriesArray[2], earPieces, dressUp.OnClickChangeEarPiece);
        Items(dressUp.CatagoriesArray[3], neckPieces, dressUp.OnClickChangeNeckPiece);
        Items(dressUp.CatagoriesArray[4], dressUp.HandPieceSprite, dressUp.OnClickChangeHandPiece);
        Items(dressUp.CatagoriesArray[5], dressUp.ShoesSprite, dressUp.OnClickChangeShoesPiece);
        Items(dressUp.CatagoriesArray[6], dressUp.DressSprite, dressUp.OnClickChangeDressPiece);
        // As in make-up, the hair panel's child at index 2 gets a lock.
        GameObject lockedDressHair = dressUp.CatagoriesArray[0].transform.GetChild(2).gameObject;
        Lock(lockedDressHair, () => ui.GameObjectToUnLock(lockedDressHair), ui.RewardedVideoBtnPressedAndCheckAvailibility);
        dressUp.StarsParticles = Sparkles("DressUpSparkles", effects);
        dressUp.audiosource = Sound(managers);
        dressUp.ActivityDoneSound = activityDone;

        // Photo
        Transform photo = Obj("ShootCharacter", world).transform;
        Face(photo, face);
        // The background sits at z 1, behind the face, and is scaled 10 by 10.
        shoot.Bg = Obj("Background", photo, 0, 0, 1);
        shoot.Bg.transform.localScale = new Vector3(10, 10, 1);
        shoot.Bg.AddComponent<MeshRenderer>().sharedMaterial = new Material { name = "Studio" };
        // Three background materials; their names become the item button names.
        shoot.BgMats = new[] { new Material { name = "Beach" }, new Material { name = "Garden" }, new Material { name = "Stage" } };
        GameObject shootUI = Tweened("ShootUI", canvas, false);
        shoot.BGPanel = Obj("Backgrounds", shootUI.transform);
        Items(shoot.BGPanel, shoot.BgMats, shoot.OnSelectChangeBg);
        // One tap runs the shoot tween and plays the screenshot sound.
        Btn("TakePhoto", shootUI.transform, shoot.PlayTween, sounds.ScreenShotSound);
        shoot.PolariodWithTween = Tweened("Polaroid", shootUI.transform, false);
        Btn("Finish", shoot.PolariodWithTween.transform, ui.levelCompleteFunction);
        Btn("NewTheme", shoot.PolariodWithTween.transform, ui.OnThemeSelection);
        // PolaroidHome calls the locked-item check.
        Btn("PolaroidHome", shoot.PolariodWithTween.transform, offer.AnyLockedItem);
        shoot.StarParticles = Sparkles("ShootSparkles", effects);
        shoot.audiosSource = Sound(managers);
        shoot.activityDoneClip = activityDone;

        // Each stage is a pair: the world character and its UI root.
        stages.SPA = new[] { spa.gameObject, spaUI };
        stages.MAKEUP = new[] { makeup.gameObject, makeupUI };
        stages.DRESSUP = new[] { dress.gameObject, dressUI };
        stages.SHOOT = new[] { photo.gameObject, shootUI };
        // Only the spa pair stays active; the other UI roots were already made inactive by
        // Tweened.
        makeup.gameObject.SetActive(false);
        dress.gameObject.SetActive(false);
        photo.gameObject.SetActive(false);

        look.Hair = hair;
        look.EyeBrowsSp = Arts("EyeBrows-1", "EyeBrows-2", "EyeBrows-3");
        // New hair textures, separate objects from hairStyles although coloured the same.
        look.HairTex = new Texture[] { Tex("Hair-Character-1", Color.black), Tex("Hair-Character-2", Color.red), Tex("Hair-Character-3", Color.yellow) };
    }
}
