// The game's one scene, built in code as a Unity scene would hold it: the objects that the scripts
// use, their components and every public field of the scripts. The art is blank placeholder sprites.
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>What a tap, a press or its release on the object calls, as the scene's buttons and event
/// triggers do; each gets the object that was tapped.</summary>
public class Tap : Component
{
    /// <summary>
    /// Each action stays null until the scene sets it, and Player invokes them with null checks, so
    /// an object may carry a Tap with only Click, or with only Down and Up. The argument is the
    /// object that was tapped.
    /// </summary>
    public Action<GameObject> Click, Down, Up;
}

/// <summary>
/// SceneManager runs Build again on every load of Name, so each load makes a fresh set of objects.
/// Build finishes inside the frame's load step, before any Awake or Start, so every field set here
/// is in place when the scripts first run.
/// </summary>
public static class DentistScene
{
    public const string Name = "Main";

    public static void Build()
    {
        // Player turns world positions into pointer positions through Camera.main, which in Unity
        // is the camera tagged MainCamera.
        GameObject camera = Make("Camera", null);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        // Admob_Runner reads both ids in Start, which runs on the first frame after Build, so they
        // only need to be set somewhere in Build.
        Admob_Runner ads = Make("Ads", null).AddComponent<Admob_Runner>();
        ads.AppId = "ca-app-pub-3940256099942544~3347511713";
        ads.InterstitialId = "ca-app-pub-3940256099942544/1033173712";
        // GameManager, LoadingManager, MainManager and XRayGame all get this same Animator
        // instance.
        Animator blackPanel = Animated("BlackPanel", null).GetComponent<Animator>();
        GameManager game = Make("GameManager", null).AddComponent<GameManager>();
        game.BlackPanel = blackPanel;
        game.Ads = ads;

        GameObject loadingWindow = Make("LoadingWindow", null);
        LoadingManager loading = loadingWindow.AddComponent<LoadingManager>();
        loading.LoadingWindow = loadingWindow;
        loading.BlackPanel = blackPanel;
        // The bar sits 3 units below the window's centre and starts empty; Unity's Image starts at
        // full fill, so the 0 that follows matters.
        loading.LoadBarImage = Make("LoadBarImage", loadingWindow, 0, -3).AddComponent<Image>();
        loading.LoadBarImage.fillAmount = 0;
        // NoNetwork starts hidden, so its RestartButton is inactive in the hierarchy, and Player's
        // taps skip it until NoNetwork is activated.
        loading.NoNetwork = Make("NoNetwork", loadingWindow, active: false);
        // Two objects are named RestartButton; the other is under LevelCompliteObj. Player taps
        // the first one active in hierarchy order, and LoadingWindow is a root made before Stage1,
        // so if both are shown, this one wins.
        Button("RestartButton", loading.NoNetwork, 0, -1, loading.RestartButton);

        // Stage1 starts inactive, so none of its scripts get Awake or Start until it is activated.
        GameObject stage = Make("Stage1", null, active: false);
        loading.Stage1 = stage;
        MainManager main = stage.AddComponent<MainManager>();
        main.Ads = ads;
        main.BlackPanel = blackPanel;
        // Both characters sit at x -7, and only the first starts active.
        main.Chares = new[] { Animated("Chares0", stage, -7, 0), Animated("Chares1", stage, -7, 0, false) };
        main.PlayButton = Button("PlayButton", Animated("PlayPanel", stage), 0, 0, main.PressPlayButton);
        // The toolbar hangs under main's own object, Stage1, so it is hidden whenever the stage
        // is.
        BuildToolbar(main);

        // No field keeps Mouth; it only groups the six teeth at the stage origin.
        Transform mouth = Make("Mouth", stage).transform;
        main.musicParent = Make("musicParent", stage).transform;
        main.AllTooths = new Transform[6];
        for (int i = 0; i < main.AllTooths.Length; i++)
        {
            // x = i * 2 - 5 spaces the teeth 2 apart around the centre: i from 0 to 5 gives -5,
            // -3, -1, 1, 3 and 5, all at y 2.
            main.AllTooths[i] = Make("AllTooths" + i, mouth.gameObject, i * 2 - 5, 2).transform;
            // Each tooth gets one AudioSource, made in the same order and reached only through
            // musicParent's children.
            Make("Music" + i, main.musicParent.gameObject).AddComponent<AudioSource>();
        }
        // Only teeth 1 and 4 are tilted, by 12 and -8 degrees about z; the others keep the
        // identity rotation.
        main.AllTooths[1].rotation = Quaternion.Euler(0, 0, 12);
        main.AllTooths[4].rotation = Quaternion.Euler(0, 0, -8);

        // Row centres each set on x 0. The two holes, 8 apart, land at -4 and 4 at y 1. The four
        // dirty spots sit at -3, -1, 1 and 3, the four trash bits at -1.2, -0.4, 0.4 and 1.2, and
        // the dirty and rotten teeth at -2, 0 and 2.
        main.ToothHole = Row("ToothHole", stage, 2, 1, 8);
        main.ToothDirty = Row("ToothDirty", stage, 4, 0, 2);
        main.ToothTrash = Row("ToothTrash", stage, 4, -1, 0.8f);
        main.DirtyTooth = Row("DirtyTooth", stage, 3, -2, 2);
        main.RottenTooth = Row("RottenTooth", stage, 3, -3, 2);
        foreach (GameObject hole in main.ToothHole)
            Make("Drilled", hole, active: false);
        foreach (GameObject trash in main.ToothTrash)
            trash.tag = "Trash";
        foreach (GameObject rotten in main.RottenTooth)
        {
            // Each rotten tooth gets the children Root, Rot and Crunch in that order, so their
            // child indices are 0, 1 and 2.
            Make("Root", rotten);
            Make("Rot", rotten);
            Make("Crunch", rotten).AddComponent<AudioSource>();
        }

        // StenchObj and SprayObj sit at the same point, 3.5 above the stage centre.
        main.StenchObj = Make("StenchObj", stage, 0, 3.5f).transform;
        main.SprayObj = Animated("SprayObj", stage, 0, 3.5f, false);
        // The Sprey script lives on SprayObj, which starts inactive, but its StenchImage is the
        // Image on StenchObj, so it holds an Image outside its own object.
        Sprey spray = main.SprayObj.AddComponent<Sprey>();
        spray.SpreyParticle = Particles("SpreyParticle", main.SprayObj, 1, 1);
        spray.StenchImage = main.StenchObj.gameObject.AddComponent<Image>();

        main.Particle = Particles("Particle", stage, 0.5f, 0.5f);
        main.ParticleComplite = Particles("ParticleComplite", stage, 0.2f, 0.3f);
        main.Sound1 = Make("Sound1", stage).AddComponent<AudioSource>();
        main.Sound2 = Make("Sound2", stage).AddComponent<AudioSource>();
        // LevelCompliteObj starts hidden, and with it SunLight and the second RestartButton.
        main.LevelCompliteObj = Make("LevelCompliteObj", stage, active: false);
        main.SunLight = Make("SunLight", main.LevelCompliteObj).transform;
        // This button calls GameManager's RestartLevel, while the one under NoNetwork calls
        // LoadingManager's RestartButton.
        Button("RestartButton", main.LevelCompliteObj, 0, -2, game.RestartLevel);

        main.HoleGame = BuildHoleGame(stage, ads);
        BuildNewToothPickers(main, stage);
        // The chained assignment gives GameManager and MainManager the same MicrobGame object.
        game.MicrobGame = main.MicrobGame = BuildMicrobGame(stage, ads);
        main.XRayGame = BuildXRayGame(stage, ads, blackPanel);
    }

    /// <summary>Three pages: tools 0 to 5 are dragged, tools 6 to 8 are tapped.</summary>
    static void BuildToolbar(MainManager main)
    {
        // The toolbar sits at y -4.2 under Stage1 and starts hidden.
        main.Toolbar = Make("Toolbar", main.gameObject, 0, -4.2f, false);
        main.ToolsAnimators = new GameObject[3];
        main.InventoryObj = new GameObject[6];
        // Three pages of three slots give tool numbers 0 to 8, with number = page * 3 + slot, so
        // page 2, slot 1 is tool 7.
        for (int page = 0; page < main.ToolsAnimators.Length; page++)
        {
            // Only page 0 starts active, and each page's Animator is switched off.
            GameObject tools = Animated("ToolsAnimators" + page, main.Toolbar, 0, 0, page == 0);
            tools.GetComponent<Animator>().enabled = false;
            main.ToolsAnimators[page] = tools;
            for (int slot = 0; slot < 3; slot++)
            {
                int number = page * 3 + slot;
                // Numbers from InventoryObj.Length (6) on get no InventoryObj entry: tools 6 to 8
                // are plain buttons that call ClickInventory with their number.
                if (number >= main.InventoryObj.Length)
                {
                    // slot * 2 - 2 puts the three slots at x -2, 0 and 2. number is declared
                    // inside the loop, so each lambda keeps its own value.
                    Button("Tool" + number, tools, slot * 2 - 2, 0, () => main.ClickInventory(number));
                    continue;
                }
                GameObject tool = Make("InventoryObj" + number, tools, slot * 2 - 2, 0);
                tool.AddComponent<Image>();
                // A press, not a click, starts a drag of this tool; its Tap has no Click or Up.
                tool.AddComponent<Tap>().Down = _ => main.DragInventory(number);
                // Each draggable tool carries its own AudioSource on a Tip child.
                Make("Tip", tool).AddComponent<AudioSource>();
                main.InventoryObj[number] = tool;
            }
        }
        // The arrows sit at x -5 and 5 on the toolbar and call Arrow with 0 and 1.
        main.Arrows = new[] { Button("Arrows0", main.Toolbar, -5, 0, () => main.Arrow(0)), Button("Arrows1", main.Toolbar, 5, 0, () => main.Arrow(1)) };
        // The left arrow starts hidden, since page 0 is the page shown.
        main.Arrows[0].SetActive(false);
    }

    static GameObject BuildHoleGame(GameObject stage, Admob_Runner ads)
    {
        GameObject hole = Animated("HoleGame", stage, 0, 0, false);
        ToothGameManager holeGame = hole.AddComponent<ToothGameManager>();
        holeGame.Ads = ads;
        holeGame.SealImage = Make("SealImage", hole).AddComponent<Image>();
        // The seal image starts empty.
        holeGame.SealImage.fillAmount = 0;
        holeGame.ParentStars = Make("ParentStars", hole).transform;
        for (int i = 0; i < 6; i++)
            Animated("Star" + i, holeGame.ParentStars.gameObject, i - 2.5f, 0).AddComponent<AudioSource>();
        holeGame.GoldStarParticle = Particles("GoldStarParticle", hole, 0.5f, 0.5f);
        holeGame.PerfectParticle = Particles("PerfectParticle", hole, 1, 1);
        holeGame.DirtAnim = Animated("DirtAnim", hole).GetComponent<Animator>();
        holeGame.CreateAnim = Animated("CreateAnim", hole).GetComponent<Animator>();
        return hole;
    }

    /// <summary>Children 0 to 2 pick a new tooth for rotten teeth 0 to 2, child 3 the braces.</summary>
    static void BuildNewToothPickers(MainManager main, GameObject stage)
    {
        main.NewToothManagerObj = Make("NewToothManagerObj", stage, active: false);
        for (int picker = 0; picker < 4; picker++)
        {
            // Pickers 0 to 2 are named NewTooth0 to NewTooth2 and picker 3 is NewBraces; each
            // starts hidden inside the hidden NewToothManagerObj.
            GameObject options = Make(picker < 3 ? "NewTooth" + picker : "NewBraces", main.NewToothManagerObj, active: false);
            for (int option = 0; option < 3; option++)
            {
                // The copy is needed because a for loop's variable is a single variable shared by
                // all its lambdas; capturing option directly would give every button 3.
                int number = option;
                // The picker number is not passed on: the three tooth pickers all call
                // CreateNewTooth with the option alone, and only the braces picker calls
                // CreateNewBrackets.
                Action choose = picker < 3 ? () => main.CreateNewTooth(number) : () => main.CreateNewBrackets(number);
                // Every picker has children named Option0 to Option2, so Player reaches only the
                // options of an active picker, the first such in hierarchy order.
                Button("Option" + option, options, option * 2 - 2, 0, choose);
            }
        }
        main.CloseButton = Button("CloseButton", Animated("ClosePanel", main.NewToothManagerObj, 0, -2), 0, 0, main.CloseNewTooth);
        // Each set holds three sprites named by prefix and index, for example Tooth1_0 to
        // Tooth1_2.
        main.Tooth1 = Sprites("Tooth1_", 3);
        main.Tooth2 = Sprites("Tooth2_", 3);
        main.Tooth3 = Sprites("Tooth3_", 3);
        main.BracketsSpriteUp = Sprites("BracketsUp", 3);
        main.BracketsSpriteDown = Sprites("BracketsDown", 3);
        main.BracketImageUp = Animated("BracketImageUp", stage, 0, 2.5f).AddComponent<Image>();
        main.BracketImageDown = Animated("BracketImageDown", stage, 0, 1.5f).AddComponent<Image>();
        main.WaitObj = Make("WaitObj", stage, active: false);
    }

    static GameObject BuildMicrobGame(GameObject stage, Admob_Runner ads)
    {
        GameObject microbGame = Make("MicrobGame", stage, active: false);
        MicrobGameManager germs = microbGame.AddComponent<MicrobGameManager>();
        germs.Ads = ads;
        germs.MaxClick = 3;
        germs.MicrobSprites = Sprites("Microb", 3);
        germs.GoodSprites = Sprites("Good", 3);
        // The prefab stays inactive as a template. A copy made by Instantiate keeps the Tap's
        // Click delegate, and Player passes the clicked copy itself to PushMicrob.
        germs.MicrobPrefab = Animated("MicrobPrefab", microbGame, 0, 0, false);
        germs.MicrobPrefab.AddComponent<Image>();
        germs.MicrobPrefab.AddComponent<Tap>().Click = germs.PushMicrob;
        GameObject lens = Make("LinsTransform", microbGame);
        lens.AddComponent<Image>();
        // Pressing the lens calls DragLinsDown and releasing it calls DragLinsUp, both ignoring
        // the object. Player calls Up on the object of the last press, wherever the pointer is
        // then.
        Tap drag = lens.AddComponent<Tap>();
        drag.Down = _ => germs.DragLinsDown();
        drag.Up = _ => germs.DragLinsUp();
        germs.LinsTransform = lens.transform;
        return microbGame;
    }

    /// <summary>Parts[i] belongs on ToothParts[i].</summary>
    static GameObject BuildXRayGame(GameObject stage, Admob_Runner ads, Animator blackPanel)
    {
        GameObject xray = Animated("XRayGame", stage, 0, 0, false);
        XRayGame xrayGame = xray.AddComponent<XRayGame>();
        xrayGame.Ads = ads;
        xrayGame.BlackPanel = blackPanel;
        xrayGame.XRay = Make("XRay", xray, 0, 3).transform;
        xrayGame.ToothGameObj = Make("ToothGameObj", xray, active: false);
        xrayGame.ToothPanelObj = Animated("ToothPanelObj", xray, 0, 0, false);
        // CreateTooth gets an Animator as well as the Image, Button and Tap that Button adds.
        xrayGame.CreateTooth = Button("CreateTooth", xray, 0, 0, xrayGame.ClickTooth);
        xrayGame.CreateTooth.AddComponent<Animator>();
        xrayGame.Particle = Particles("Particle", xray, 1, 0.5f);
        xrayGame.Particle.gameObject.AddComponent<AudioSource>();
        xrayGame.ToothParts = new Animator[5];
        xrayGame.Parts = new GameObject[5];
        for (int i = 0; i < xrayGame.Parts.Length; i++)
        {
            int number = i;
            // Each ToothParts slot and its Parts piece share y = i * 1.5 - 3, which gives -3,
            // -1.5, 0, 1.5 and 3; the slots sit at x 3 on the panel and the pieces at x -3.
            xrayGame.ToothParts[i] = Animated("ToothParts" + i, xrayGame.ToothPanelObj, 3, i * 1.5f - 3).GetComponent<Animator>();
            xrayGame.Parts[i] = Make("Parts" + i, xrayGame.ToothGameObj, -3, i * 1.5f - 3);
            xrayGame.Parts[i].AddComponent<Image>();
            // Pressing piece i calls SelectPart(i) through the per-iteration copy number.
            xrayGame.Parts[i].AddComponent<Tap>().Down = _ => xrayGame.SelectPart(number);
        }
        return xray;
    }

    static GameObject Make(string name, GameObject parent, float x = 0, float y = 0, bool active = true)
    {
        GameObject obj = new GameObject(name);
        // A null parent makes a root object. The parent is set before localPosition, so x and y
        // count from the parent; set afterwards, the parent setter would keep the world position
        // instead.
        obj.transform.parent = parent?.transform;
        obj.transform.localPosition = new Vector3(x, y, 0);
        obj.SetActive(active);
        return obj;
    }

    static GameObject Animated(string name, GameObject parent, float x = 0, float y = 0, bool active = true)
    {
        GameObject obj = Make(name, parent, x, y, active);
        obj.AddComponent<Animator>();
        return obj;
    }

    static GameObject Button(string name, GameObject parent, float x, float y, Action click)
    {
        GameObject obj = Make(name, parent, x, y);
        obj.AddComponent<Image>();
        obj.AddComponent<Button>();
        // The Tap passes a click to the action and drops the tapped object. Player checks the
        // Image's raycastTarget and the Button's enabled flag before it calls this.
        obj.AddComponent<Tap>().Click = _ => click();
        return obj;
    }

    /// <summary>count items in a row at height y, spacing apart, each with an Image and an Animator.</summary>
    static GameObject[] Row(string name, GameObject parent, int count, float y, float spacing)
    {
        GameObject[] row = new GameObject[count];
        for (int i = 0; i < count; i++)
        {
            // Subtracting (count - 1) / 2 centres the row on x 0. With count 4 and spacing 2, i 0
            // gives (0 - 1.5) * 2 = -3 and i 3 gives 3. The float division keeps odd and even
            // counts centred.
            row[i] = Animated(name + i, parent, (i - (count - 1) / 2f) * spacing, y);
            row[i].AddComponent<Image>();
        }
        return row;
    }

    static ParticleSystem Particles(string name, GameObject parent, float duration, float lifetime)
    {
        ParticleSystem particles = Make(name, parent).AddComponent<ParticleSystem>();
        particles.duration = duration;
        particles.startLifetime = lifetime;
        return particles;
    }

    static Sprite[] Sprites(string name, int count)
    {
        Sprite[] sprites = new Sprite[count];
        for (int i = 0; i < count; i++)
            sprites[i] = new Sprite { name = name + i };
        return sprites;
    }
}
