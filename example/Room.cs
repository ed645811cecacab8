/*
 * Builds the whole scene in code, in order: a Managers object holding the game's manager
 * components, the screen UI, the player, the bed intro, the packable items, the furniture with its
 * surfaces, the room's interactive specials, three boxes, a donation bag, the door and the hall
 * sequence, and the ambience. Small helpers create bare objects and set their layer, tag, collider
 * or mesh. Haul also counts every haulable it makes, and that count goes to GameManager at the
 * very end. Build must run after the mesh is made, and labels can only be made after the Main
 * Screen canvas exists, because Label looks the canvas up.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Builds the room in code, as the game's scene would hold it, setting the fields that the inspector would set.
// Art is blank: meshes are cubes, pictures and sound clips are named placeholders.
public static class Room
{
    /// <summary>
    /// Shared unit-cube mesh used by every visible part; it is rebuilt on each Build.
    /// </summary>
    static Mesh cube;
    /// <summary>
    /// Count of haulables made by Haul during the current Build.
    /// </summary>
    static int halls;

    public static void Build()
    {
        // Each vertex index i uses its bits as corners: bit 0 gives x, bit 1 gives y and bit 2
        // gives z, each at ±0.5. For example, i = 5 (binary 101) gives (0.5, -0.5, 0.5). The 36
        // indices form 12 triangles, two for each face of a unit cube centred on the origin.
        cube = new Mesh
        {
            vertices = Enumerable.Range(0, 8).Select(i => new Vector3((i & 1) - 0.5f, (i >> 1 & 1) - 0.5f, (i >> 2) - 0.5f)).ToArray(),
            triangles = new[] { 0, 2, 1, 1, 2, 3, 4, 5, 6, 5, 7, 6, 0, 1, 4, 1, 5, 4, 2, 6, 3, 3, 6, 7, 0, 4, 2, 2, 4, 6, 1, 3, 5, 3, 7, 5 }
        };
        // These static counters would otherwise carry over from an earlier Build.
        halls = 0;
        QualitySettings.level = 5;
        HallItAbleBoxes.totalHalledBoxes = 0;

        // Every manager component sits on this one object, so they all share its active state.
        GameObject managers = new GameObject("Managers");
        GameManager game = managers.AddComponent<GameManager>();
        managers.AddComponent<InputManager>();
        SoundEffects sounds = managers.AddComponent<SoundEffects>();
        ShapeLoader loader = managers.AddComponent<ShapeLoader>();
        CheckShape check = managers.AddComponent<CheckShape>();
        PackableManager packables = managers.AddComponent<PackableManager>();
        PicturesManager pictures = managers.AddComponent<PicturesManager>();
        FlavorTextLibrary flavors = managers.AddComponent<FlavorTextLibrary>();
        BoxMode boxMode = managers.AddComponent<BoxMode>();
        UIManager ui = managers.AddComponent<UIManager>();
        QualityAdjustments quality = managers.AddComponent<QualityAdjustments>();
        managers.AddComponent<MouseLock>();
        AutoFontStyle fonts = managers.AddComponent<AutoFontStyle>();
        LightingChangeSystem lighting = managers.AddComponent<LightingChangeSystem>();

        // Interface sounds play through the Managers object's AudioSource, so Game.Look reports
        // them as "sound Managers: Place In Box" and so on.
        sounds.audi = managers.AddComponent<AudioSource>();
        sounds.placeInBoxSound = Clip("Place In Box");
        sounds.confirmPlacementInBox = Clip("Confirm Placement");
        sounds.boxMoveSound = new[] { Clip("Box Move 1"), Clip("Box Move 2") };
        sounds.boxRotateSound = new[] { Clip("Box Rotate 1"), Clip("Box Rotate 2") };
        sounds.pickUpObject = Clip("Pick Up");
        sounds.setDownObject = Clip("Set Down");
        sounds.doorOpen = Clip("Door Opening");
        sounds.doorClose = Clip("Door Closing");
        sounds.closeWindow = Clip("Window Closing");
        sounds.tapeUpBox = Clip("Tape Up");
        sounds.donateNoise = Clip("Donation");

        // A single sun Light serves both the quality settings and the lighting system.
        GameObject sun = Thing("Sun", new Vector3(0, 10, 8), null);
        Light sunLight = sun.AddComponent<Light>();
        sun.transform.rotation = Quaternion.Euler(50, -30, 0);
        quality.mainLight = sun;
        lighting.mainLight = sunLight;
        // This tag matches the player object's tag set below.
        lighting.activatorTag = "Player";
        lighting.baseChangeSpeed = 0.5f;
        fonts.autoFont = new Font { name = "Placeholder Font" };

        // The screen
        GameObject screen = Ui("Main Screen", null, true);
        screen.AddComponent<Canvas>();
        ui.mainScreenRect = screen.GetComponent<RectTransform>();
        ui.interactText = Label("Interact Text", "");
        ui.leftClickText = Label("Left Click Text", "");
        ui.flavorText = Label("Flavor Text", "");
        packables.maxItemText = Label("Max Items", "");
        packables.remainItemText = Label("Remaining Items", "");
        // The reticle and the box panels start hidden; Moving UI and the song highlight start
        // visible.
        ui.reticle = Ui("Reticle", screen.transform, false).GetComponent<RectTransform>();
        ui.movingUI = Ui("Moving UI", screen.transform, true).GetComponent<RectTransform>();
        ui.activeBoxUI = Ui("Active Box UI", screen.transform, false).GetComponent<RectTransform>();
        ui.passiveBoxUI = Ui("Passive Box UI", screen.transform, false).GetComponent<RectTransform>();
        ui.oggPlayerUI = Ui("Ogg Player UI", screen.transform, false);
        GameObject highlight = Ui("Song Highlight", ui.oggPlayerUI.transform, true);
        GameObject sideBar = Ui("Side Bar", screen.transform, false);
        pictures.picturesUI = Ui("Pictures", screen.transform, true).AddComponent<RawImage>();
        // Fourteen textures named "Picture 1" to "Picture 14", which Look prints by name when the
        // Pictures image changes.
        pictures.allPictures = Enumerable.Range(1, 14).Select(i => new Texture { name = "Picture " + i }).ToArray();
        Image black = Ui("Black Screen", screen.transform, false).AddComponent<Image>();
        // Alpha 0 makes the black overlay fully transparent at the start.
        black.color = new Color(0, 0, 0, 0);
        Text signOff = Label("Sign Off", "Thanks for helping me pack.");
        // The sign-off starts both inactive and transparent; the quit prompt is active but
        // transparent.
        signOff.gameObject.SetActive(false);
        signOff.color = new Color(1, 1, 1, 0);
        Text clickToQuit = Label("Click To Quit", "Click to quit");
        clickToQuit.color = new Color(1, 1, 1, 0);
        GameObject endUI = Ui("Game End UI", screen.transform, false);

        // The player
        GameObject player = new GameObject("Player") { tag = "Player" };
        player.transform.position = new Vector3(0, 1, 8);
        player.AddComponent<CharacterController>();
        WalkingController walking = player.AddComponent<WalkingController>();
        Player me = player.AddComponent<Player>();
        GameObject eye = Thing("Player Camera", new Vector3(0, 0.6f, 0), player.transform);
        eye.tag = "MainCamera";
        // The player camera and the intro camera both carry the MainCamera tag; the player camera
        // starts off, and walking starts disabled.
        eye.SetActive(false);
        walking.cam = eye.AddComponent<Camera>();
        walking.walkSpeed = 2;
        walking.gravityMultiplier = 1;
        walking.xSensitivity = walking.ySensitivity = 1;
        walking.minimumX = -80;
        walking.maximumX = 80;
        walking.active = false;
        me.controller = walking;
        me.myCamera = eye.transform;
        // The hold spot is placed relative to the camera, so held items follow where the player
        // looks.
        me.holdSpot = Thing("Hold Spot", new Vector3(0.3f, -0.3f, 0.6f), eye.transform).transform;
        GameObject feet = Thing("Footsteps", Vector3.zero, player.transform);
        Footsteps footsteps = feet.AddComponent<Footsteps>();
        footsteps.audi = feet.AddComponent<AudioSource>();
        footsteps.footstepSounds = new[] { Clip("Step 1"), Clip("Step 2") };
        lighting.mainCamera = walking.cam;
        // Worked example: centre y -0.5 with height 1 puts the floor's top at y = 0, and z 17 with
        // depth 26 spans z 4 to 30. Layer 11 is the layer every Surface block uses.
        Block("Floor", new Vector3(0, -0.5f, 17), new Vector3(6, 1, 26), 11).AddComponent<Surface>();

        // Waking up
        GameObject intro = new GameObject("Bed Intro");
        intro.AddComponent<GameStart>().anyKeyUI = Label("Any Key", "Press any key").gameObject;
        // Game.Look watches every Animator for a SitUp trigger and then switches off "Intro
        // Camera" and switches on "Wake Up", so these two names must stay as they are.
        intro.AddComponent<Animator>();
        GameObject introCamera = Thing("Intro Camera", new Vector3(-2.1f, 0.8f, 8), null);
        introCamera.tag = "MainCamera";
        introCamera.AddComponent<Camera>();
        GameObject wakeUp = new GameObject("Wake Up");
        // Wake Up starts inactive; its component only comes into play once Game.Look activates the
        // object.
        wakeUp.SetActive(false);
        EnablePlayerControlOnAwake awake = wakeUp.AddComponent<EnablePlayerControlOnAwake>();
        awake.reticle = ui.reticle.gameObject;
        awake.sideBarUI = sideBar;
        awake.playerCamera = eye;

        // The items
        GameObject books = Item("Books", new Vector3(-1.4f, 1.4f, 10), new Vector3(0, 0.09f, 0), new Vector3(0.62f, 0.18f, 0.18f), new Vector3(-0.22f, 0.28f, 0), new Vector3(0.18f, 0.2f, 0.18f));
        GameObject mug = Item("Mug", new Vector3(-1.4f, 0.8f, 10), new Vector3(0, 0.07f, 0), new Vector3(0.12f, 0.14f, 0.12f));
        GameObject lamp = Item("Lamp", new Vector3(1.4f, 0.9f, 10), new Vector3(0, 0.04f, 0), new Vector3(0.3f, 0.08f, 0.3f), new Vector3(0, 0.23f, 0), new Vector3(0.18f, 0.3f, 0.18f));
        lamp.AddComponent<CheckShapeInstructions>().useOriginalShapeTest = true;
        GameObject pillow = Item("Pillow", new Vector3(-2.1f, 0.5f, 8.3f), new Vector3(0, 0.075f, 0), new Vector3(0.6f, 0.15f, 0.35f));
        GameObject clock = Item("Clock", new Vector3(2.4f, 1, 8), new Vector3(0, 0.1f, 0), new Vector3(0.2f, 0.2f, 0.08f));
        // These names come from Globals, so other code can refer to these two items by the same
        // strings.
        GameObject ogg = Item(Globals.oggPlayerName, new Vector3(0, 0.56f, 6.2f), new Vector3(0, 0.025f, 0), new Vector3(0.15f, 0.05f, 0.1f));
        GameObject tape = Item(Globals.tapeGunName, new Vector3(-0.6f, 0, 8.9f), new Vector3(0, 0.075f, 0), new Vector3(0.2f, 0.15f, 0.1f));
        // Only the tape gun gets a collider of its own; its centre y of 0.075 is half of its 0.15
        // height, so the collider sits on the floor at y = 0.
        BoxCollider tapeBox = tape.AddComponent<BoxCollider>();
        tapeBox.center = new Vector3(0, 0.075f, 0);
        tapeBox.size = new Vector3(0.2f, 0.15f, 0.1f);
        tape.AddComponent<TapeGunFloating>();
        // These three items start at y = -3, below the floor's top at 0.
        GameObject poster = Item("Rolled Poster", new Vector3(-1.5f, -3, 7), new Vector3(0, 0.04f, 0), new Vector3(0.08f, 0.08f, 0.5f));
        GameObject stick = Item("Plunger Stick", new Vector3(0, -3, 7), new Vector3(0, 0.25f, 0), new Vector3(0.04f, 0.5f, 0.04f));
        GameObject head = Item("Plunger Head", new Vector3(1.5f, -3, 7), new Vector3(0, 0.04f, 0), new Vector3(0.12f, 0.08f, 0.12f));
        // Ten items are handed to the loader for checking.
        loader.objectsToCheck = new[] { books, mug, lamp, pillow, clock, ogg, tape, poster, stick, head };
        loader.check = check;
        GameObject testCube = Thing("Test Cube", Vector3.zero, null);
        testCube.AddComponent<MeshFilter>().mesh = cube;
        testCube.AddComponent<MeshRenderer>();
        Engine.MakePrefab(testCube);
        check.testCubePrefab = testCube;
        // The flavour text is read from the embedded resource "FlavorText.txt" in the assembly
        // that holds FlavorTextLibrary. If that resource is absent, GetManifestResourceStream
        // returns null and the StreamReader constructor throws.
        flavors.flavorTextAsset = new TextAsset(new StreamReader(typeof(FlavorTextLibrary).Assembly.GetManifestResourceStream("FlavorText.txt")).ReadToEnd());

        // The furniture and its surfaces
        HallItAble shelfBody = Haul<HallItAble>("Shelf", new Vector3(-1.4f, 1, 10.25f), new Vector3(0.9f, 2, 0.1f), false);
        // Haul put the shelf on layer 8; it is moved back to the default layer 0.
        shelfBody.gameObject.layer = 0;
        Shelf shelf = shelfBody.gameObject.AddComponent<Shelf>();
        shelf.hallit = shelfBody;
        // Both sub-shelves are made as free blocks on layer 11 and only then parented to the
        // shelf.
        shelf.allSubs = new[] { Surface<SubShelf>("Top Shelf", new Vector3(-1.4f, 1.35f, 10), new Vector3(0.9f, 0.1f, 0.4f)), Surface<SubShelf>("Bottom Shelf", new Vector3(-1.4f, 0.75f, 10), new Vector3(0.9f, 0.1f, 0.4f)) };
        foreach (SubShelf sub in shelf.allSubs) { sub.transform.SetParent(shelf.transform); }
        BedSurface bed = Surface<BedSurface>("Bed", new Vector3(-2.1f, 0.45f, 8), new Vector3(1, 0.1f, 1.8f));
        // Each furniture piece pairs a layer 11 surface with a layer 8 haulable body. The body
        // lists the surface in stuffToDisable and is linked back through hallit.
        bed.hallit = Haul<HallItAble>("Bed Frame", new Vector3(-2.1f, 0.8f, 8.95f), new Vector3(1, 0.8f, 0.1f), false, bed.gameObject);
        DresserSurface dresser = Surface<DresserSurface>("Dresser Top", new Vector3(1.4f, 0.87f, 10), new Vector3(0.9f, 0.06f, 0.5f));
        dresser.hallit = Haul<HallItAble>("Dresser", new Vector3(1.4f, 0.42f, 10), new Vector3(0.9f, 0.84f, 0.5f), false, dresser.gameObject);
        Amp amp = Surface<Amp>("Amp", new Vector3(0, 0.53f, 6.2f), new Vector3(0.6f, 0.06f, 0.4f));
        amp.hallit = Haul<HallItAble>("Amp Body", new Vector3(0, 0.25f, 6.2f), new Vector3(0.6f, 0.5f, 0.4f), false, amp.gameObject);
        GameObject speaker = Thing("Ogg Player Speaker", new Vector3(0.2f, 0.3f, 6.2f), null);
        amp.player = speaker.AddComponent<OggPlayer>();
        amp.player.aud = speaker.AddComponent<AudioSource>();
        // Five songs of 20 s each, with the first already loaded into the speaker.
        amp.player.songs = Enumerable.Range(1, 5).Select(i => Clip("Song " + i, 20)).ToArray();
        amp.player.aud.clip = amp.player.songs[0];
        amp.player.selectedSongHighlight = highlight;
        WindowSill sill = Surface<WindowSill>("Window Sill", new Vector3(2.4f, 0.95f, 8), new Vector3(0.4f, 0.1f, 1));

        // The room's specials
        Window window = Block("Window", new Vector3(2.65f, 1.6f, 8), new Vector3(0.1f, 1, 1), 8, "Window").AddComponent<Window>();
        // The open and closed frames share one spot; only the open one is active, so the window
        // starts open.
        window.openFrame = Cube("Window Open", new Vector3(2.65f, 1.6f, 8), new Vector3(0.05f, 1, 1), null);
        window.closedFrame = Cube("Window Closed", new Vector3(2.65f, 1.6f, 8), new Vector3(0.05f, 1, 1), null);
        window.closedFrame.SetActive(false);
        GameObject street = Thing("Street", new Vector3(3.5f, 1, 8), null);
        // The street sound is the window's one outside sound, with a shutWindowVolume of 0.2.
        window.outsideSounds = new[] { new OutsideSound { sound = street.AddComponent<AudioSource>(), shutWindowVolume = 0.2f } };
        sill.window = window;
        // The fan is haulable (canHaul true) and holds a reference to the window.
        Haul<HallItFan>("Fan", new Vector3(2, 0.5f, 9.3f), new Vector3(0.4f, 1, 0.4f), true).w = window;
        Blinds blinds = Block("Blinds", new Vector3(2.4f, 1.6f, 7), new Vector3(0.1f, 0.8f, 0.8f), 8, "Blinds").AddComponent<Blinds>();
        blinds.blindsOpen = Cube("Blinds Open", new Vector3(2.42f, 1.9f, 7), new Vector3(0.05f, 0.2f, 0.8f), null);
        // Only the closed blinds are active at the start.
        blinds.blindsOpen.SetActive(false);
        blinds.blindsClosed = Cube("Blinds Closed", new Vector3(2.42f, 1.6f, 7), new Vector3(0.05f, 0.8f, 0.8f), null);
        blinds.openSound = Clip("Blinds Opening");
        blinds.closeSound = Clip("Blinds Closing");
        // The poster root has no mesh, so GetComponentInChildren finds its only part, "Rolled
        // Poster Part 1".
        Block("Poster", new Vector3(-2.4f, 1.6f, 7), new Vector3(0.05f, 0.8f, 0.6f), 8, "Posters").AddComponent<Poster>().rolledVerion = poster.GetComponentInChildren<MeshFilter>().gameObject;
        Plunger plunger = Block("Plunger", new Vector3(-1.9f, 0.35f, 9.4f), new Vector3(0.15f, 0.7f, 0.15f), 8).AddComponent<Plunger>();
        plunger.plungerStick = stick.GetComponentInChildren<MeshFilter>().gameObject;
        plunger.plungerHead = head.GetComponentInChildren<MeshFilter>().gameObject;
        plunger.standInPlunger = Cube("Plunger Stand In", new Vector3(-1.9f, 0.35f, 9.4f), new Vector3(0.1f, 0.7f, 0.1f), null);
        plunger.plungerHeadSpot = Thing("Plunger Head Spot", new Vector3(-1, 0.04f, 8.9f), null).transform;

        // Boxes, and the bag to donate to
        GameObject boxPoint = Thing("Box Point", Vector3.zero, null);
        boxPoint.layer = 9;
        boxPoint.AddComponent<BoxPoint>();
        boxPoint.AddComponent<BoxCollider>();
        boxPoint.AddComponent<MeshFilter>().mesh = cube;
        boxPoint.AddComponent<MeshRenderer>();
        Engine.MakePrefab(boxPoint);
        // Box sizes are given in cells: two boxes of 4 × 4 cells and one of 2 × 2.
        MakeBox(1, new Vector3(-0.33f, 0.11f, 9.3f), 4, 4, boxPoint);
        MakeBox(2, new Vector3(-1.53f, 0.11f, 6.17f), 4, 4, boxPoint);
        MakeBox(3, new Vector3(1.09f, 0.11f, 6.39f), 2, 2, boxPoint);
        HallItAble bagHaul = Haul<HallItAble>("Donate Bag", new Vector3(0.9f, 0.3f, 9), new Vector3(0.4f, 0.6f, 0.4f), false);
        // This replaces the "HallIt" tag that Haul set, but the bag still counts in halls.
        bagHaul.tag = "Donate";
        DonateBag bag = bagHaul.gameObject.AddComponent<DonateBag>();
        // Worked example: for i = 0, 1, 2 the heights are 0.2, 0.4 and 0.6, centred at y -0.2,
        // -0.1 and 0. Every size therefore starts at local y -0.3, the bottom of the bag's
        // 0.6-high collider, which is world y 0.
        bag.sizes = new[] { "Bag Small", "Bag Medium", "Bag Large" }.Select((n, i) => Cube(n, new Vector3(0, -0.3f + 0.1f * (i + 1), 0), new Vector3(0.4f, 0.2f * (i + 1), 0.4f), bag.transform)).ToArray();
        // Only the small bag shows at first, and sizeValues gives each size a value of 1, 2 or 3.
        bag.sizes[1].SetActive(false);
        bag.sizes[2].SetActive(false);
        bag.sizeValues = new[] { 1, 2, 3 };
        bagHaul.gameObject.AddComponent<HallDonateBag>().bags = new[] { bagHaul };

        // The door, and the hall beyond it
        OpenDoor door = new GameObject("Door").AddComponent<OpenDoor>();
        // The closed door is a collider-only wall 6 wide, the same width as the floor, standing at
        // z 11.2 between the room and the hall.
        door.doorA = Block("Door Closed", new Vector3(0, 1.25f, 11.2f), new Vector3(6, 2.5f, 0.2f), 0);
        door.doorB = Cube("Door Open", new Vector3(-0.9f, 1.25f, 11.2f), new Vector3(0.1f, 2.5f, 1), null);
        door.doorB.SetActive(false);
        // Worked example: Zone makes a trigger box 3 wide and 2 high centred on x = 0, so z 13
        // with depth 2 covers z 12 to 14.
        Zone("Last Thing Zone", 13, 2).AddComponent<LastThingEnable>();
        LastThing last = Block("Last Thing", new Vector3(1, 1.6f, 13.5f), new Vector3(0.2f, 0.2f, 0.2f), 8, "LastThing").AddComponent<LastThing>();
        // LastThing gets the door's two objects in the opposite order from OpenDoor: its doorA is
        // the open cube and its doorB is the closed wall.
        last.doorA = door.doorB;
        last.doorB = door.doorA;
        last.finalSong = Thing("Final Song", new Vector3(0, 2, 20), null).AddComponent<AudioSource>();
        // The final song lasts 120 s.
        last.finalSong.clip = Clip("Last Song", 120);
        // Credits sit on layer 12 in the hall, at z 16 and 18.
        Block("Credit 1", new Vector3(0, 2.6f, 16), new Vector3(1, 0.4f, 0.1f), 12).AddComponent<Credit>().flavor = "Packed by the Ogg Packer team.";
        Block("Credit 2", new Vector3(0, 2.6f, 18), new Vector3(1, 0.4f, 0.1f), 12).AddComponent<Credit>().flavor = "Thanks for moving out with us.";
        GameObject fading = Zone("Fading Zone", 19.5f, 1);
        StuffDissapearing gone = fading.AddComponent<StuffDissapearing>();
        gone.lights = fading.AddComponent<LightingChangeEvent>();
        gone.lights.mainLight = sunLight;
        // Lamp creates both target lights inactive, tilted at 10° for evening and -10° for night.
        gone.lights.endLight = Lamp("Evening Light", new Color(1, 0.6f, 0.3f), 0.6f, 10);
        gone.lights.finalSkyColor = new Color(0.9f, 0.5f, 0.3f);
        gone.stuff = new[] { Cube("Hall Lamp", new Vector3(-1, 0.5f, 21), new Vector3(0.3f, 1, 0.3f), null), Cube("Hall Rug", new Vector3(0, 0.01f, 22), new Vector3(1.5f, 0.02f, 2), null), Cube("Hall Plant", new Vector3(1, 0.5f, 23), new Vector3(0.4f, 1, 0.4f), null) };
        gone.delay = 1;
        LightingChangeTrigger night = Zone("Night Zone", 23, 1).AddComponent<LightingChangeTrigger>();
        night.finalLight = Lamp("Night Light", new Color(0.3f, 0.3f, 0.6f), 0.2f, -10);
        night.finalSkyColor = new Color(0.05f, 0.05f, 0.15f);
        // The end zone covers z 26 to 27, inside the floor, which ends at z 30.
        GameEnd end = Zone("End Zone", 26.5f, 1).AddComponent<GameEnd>();
        end.gameEndCam = Thing("Game End Camera", new Vector3(0, 2, 30), null);
        end.gameEndCam.AddComponent<Camera>();
        end.gameEndCam.SetActive(false);
        end.gameEndUI = endUI;
        // When the game ends, the side bar and the reticle are in the list of objects to disable.
        end.disableObjs = new[] { sideBar, ui.reticle.gameObject };
        end.blackScreen = black;
        end.signOffText = signOff;
        end.clickToQuit = clickToQuit;

        // Ambience
        GameObject train = Thing("Train", new Vector3(40, 0, 10), null);
        Train t = train.AddComponent<Train>();
        t.trainBod = Cube("Train Body", new Vector3(0, 1.5f, 0), new Vector3(3, 3, 20), train.transform);
        t.audi = Thing("Train Outside", Vector3.zero, train.transform).AddComponent<AudioSource>();
        t.kitchenAudi = Thing("Kitchen", new Vector3(-2, 1, 4), null).AddComponent<AudioSource>();
        t.trainNoise = Clip("Train Noise", 6);
        t.minWaitTime = 10;
        // The field names are used exactly as the Train component declares them.
        t.MaxWaitTime = 20;
        t.wobbleApmlitude = 2;
        t.wobbleSpeed = 4;
        t.runtime = 6;
        Cube("Ceiling Fan", new Vector3(0, 2.9f, 8), new Vector3(1.2f, 0.02f, 0.15f), null).AddComponent<SpinningFan>().spinSpeed = 180;
        GameObject river = Cube("River", new Vector3(0, -5, 40), new Vector3(10, 0.1f, 4), null);
        // The river gets a Material of its own, separate from anything else's.
        river.GetComponent<MeshRenderer>().material = new Material();
        RiverRun run = river.AddComponent<RiverRun>();
        run.verticalWaveSpeed = 0.1f;
        run.horizontalWaveFrequency = 0.5f;
        run.horizontalWaveSpeed = 1;
        run.offsetDirection = new Vector2(1, 0);

        game.UI = ui;
        game.BOX = boxMode;
        game.PLAYER = me;
        game.PACKABLES = packables;
        game.PICTURES = pictures;
        // By this point Haul has run nine times: shelf, bed frame, dresser, amp body, fan, three
        // closed boxes and the donation bag, so the count handed over is 9.
        game.numberOfHalledObjects = halls;
    }

    /// <summary>
    /// Clips are named placeholders with a length in seconds, 1 s unless given.
    /// </summary>
    static AudioClip Clip(string name, float length = 1)
    {
        return new AudioClip { name = name, length = length };
    }

    static GameObject Thing(string name, Vector3 localPosition, Transform parent)
    {
        GameObject go = new GameObject(name);
        // The parent is set before the position, so localPosition counts from the parent, or from
        // the world when the parent is null.
        go.transform.SetParent(parent);
        go.transform.localPosition = localPosition;
        return go;
    }

    static GameObject Cube(string name, Vector3 localPosition, Vector3 size, Transform parent)
    {
        GameObject go = Thing(name, localPosition, parent);
        // Scaling the unit mesh by size gives a visible box of that size, with no collider.
        go.transform.localScale = size;
        go.AddComponent<MeshFilter>().mesh = cube;
        go.AddComponent<MeshRenderer>();
        return go;
    }

    static GameObject Block(string name, Vector3 center, Vector3 size, int layer, string tag = "Untagged")
    {
        // The block is collider-only with scale left at 1, so size sets the collider's size rather
        // than the scale.
        GameObject go = Thing(name, center, null);
        go.layer = layer;
        go.tag = tag;
        go.AddComponent<BoxCollider>().size = size;
        return go;
    }

    static GameObject Zone(string name, float z, float depth)
    {
        // Trigger boxes span the hall's 3-unit width and 2-unit height, resting on the floor.
        GameObject go = Block(name, new Vector3(0, 1, z), new Vector3(3, 2, depth), 0);
        go.GetComponent<BoxCollider>().isTrigger = true;
        return go;
    }

    static Light Lamp(string name, Color color, float intensity, float angle)
    {
        // Lamps sit where the sun does, with the same -30° yaw and their own pitch, and start
        // inactive.
        GameObject go = Thing(name, new Vector3(0, 10, 8), null);
        go.transform.rotation = Quaternion.Euler(angle, -30, 0);
        go.SetActive(false);
        Light l = go.AddComponent<Light>();
        l.color = color;
        l.intensity = intensity;
        return l;
    }

    static GameObject Ui(string name, Transform parent, bool active)
    {
        GameObject go = new GameObject(name);
        // RectTransform is added before parenting; a null parent leaves the object at the root.
        go.AddComponent<RectTransform>();
        go.transform.SetParent(parent);
        go.SetActive(active);
        return go;
    }

    static Text Label(string name, string text)
    {
        // The label attaches to the first Canvas found, which in this scene can only be Main
        // Screen.
        Text t = Ui(name, Object.FindObjectOfType<Canvas>().transform, true).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static T Surface<T>(string name, Vector3 center, Vector3 size) where T : Surface, new()
    {
        // Every surface is a layer 11 collider block, the same layer as the floor.
        return Block(name, center, size, 11).AddComponent<T>();
    }

    static T Haul<T>(string name, Vector3 center, Vector3 size, bool canHaul, params GameObject[] stuffToDisable) where T : HallItAble, new()
    {
        // Haulables go on layer 8 with the tag "HallIt" and get a clip named "<name> Hauled".
        T h = Block(name, center, size, 8, "HallIt").AddComponent<T>();
        h.canHaul = canHaul;
        h.haulSound = Clip(name + " Hauled");
        h.stuffToDisable = stuffToDisable;
        halls++;
        return h;
    }

    // An item resting at its position, of cubes given as pairs of centre and size.
    static GameObject Item(string name, Vector3 position, params Vector3[] cubes)
    {
        GameObject go = Thing(name, position, null);
        go.AddComponent<FlavorText>();
        // The cubes come in pairs of centre and size, giving parts named "<name> Part 1", "<name>
        // Part 2" and so on under an empty root.
        for (int i = 0; i < cubes.Length; i += 2) { Cube(name + " Part " + (i / 2 + 1), cubes[i], cubes[i + 1], go.transform); }
        return go;
    }

    static void MakeBox(int n, Vector3 origin, int width, int depth, GameObject point)
    {
        // Each cell is 0.22 units, and every box is 3 cells high.
        GameObject go = Block("Box " + n, origin, new Vector3(width, 3, depth) * 0.22f, 8, "Box");
        BoxCollider c = go.GetComponent<BoxCollider>();
        // Worked example: for width w, the centre is (w - 1) × 0.11 and the half-size is w × 0.11,
        // so the collider's low corner is always 0.11 below origin on each axis. For a 4-wide box
        // that is centre 0.33 and half-size 0.44. Origin is therefore the centre of the first
        // cell.
        c.center = new Vector3(width - 1, 2, depth - 1) * 0.11f;
        Box box = go.AddComponent<Box>();
        box.size = new Vector3(width, 3, depth);
        box.debugCube = point;
        // The rig sits at the box's centre and starts off; its camera sits 1.1 up and 1.1 back,
        // pitched 45° down at the box.
        box.myCameraRig = Thing("Box " + n + " Camera Rig", c.center, go.transform);
        box.myCameraRig.SetActive(false);
        GameObject cam = Thing("Box " + n + " Camera", new Vector3(0, 1.1f, -1.1f), box.myCameraRig.transform);
        cam.transform.localRotation = Quaternion.Euler(45, 0, 0);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        // The closed box is a haulable placed over the open box's collider and sized to match it;
        // it starts inactive and is then parented to the box.
        box.closedMe = Haul<HallItAbleBoxes>("Box " + n + " Closed", origin + c.center, c.size, true).gameObject;
        box.closedMe.SetActive(false);
        box.closedMe.transform.SetParent(go.transform);
    }
}
