using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test a job of ../shared/JOBS.md, played through the example's room.
public class JobTests
{
    [Fact]
    public void TheRoomStartsWithEveryItemShapedCountedAndOnItsSurface()
    {
        Play p = new Play().Steps("");

        Assert.Contains("text Max Items: 9", p.output);
        Assert.Contains("text Remaining Items: 9", p.output);
        Assert.Contains(p.output, o => o.StartsWith("picture Pictures: Picture "));
        Assert.Equal(new[] { "000", "010", "100", "200" }, Play.Cells(Play.Packable("Books")._localBounds));
        Assert.Equal(8, Play.Packable("Lamp")._localBounds.Length);
        Assert.Equal("Still smells like last winter's cocoa.", Play.Packable("Mug").flavor.text);
        foreach ((string item, string surface) in new[] { ("Books", "Top Shelf"), ("Mug", "Bottom Shelf"), ("Lamp", "Dresser Top"), ("Pillow", "Bed"), ("Clock", "Window Sill"), ("Ogg Player", "Amp"), ("Packing Tape", "Floor") })
        {
            Assert.Equal(item, Assert.Single(Play.Find<Surface>(surface).stuffOnMe).name);
        }
        Assert.True(Game.Named("Sun").activeSelf);
    }

    [Fact]
    public void AKeyWakesThePlayerAndGivesControl()
    {
        Play p = new Play().Steps("", "");
        Assert.DoesNotContain("off Any Key", p.output);
        Assert.False(Play.Find<WalkingController>("Player").active);

        int before = p.output.Count;
        p.Steps("W");

        Assert.Equal(new[] { "on Reticle", "on Side Bar", "on Player Camera", "off Any Key", "off Intro Camera", "on Wake Up" }, p.output.Skip(before));
        Assert.True(Play.Find<WalkingController>("Player").active);
    }

    [Fact]
    public void ThePlayerWalksOnTheFloorLooksAroundAndQuits()
    {
        Play p = new Play().Wake().Steps("Vertical=-1; 0.5", "Mouse X=90", "Mouse Y=30; 0.2");
        Transform player = Game.Named("Player").transform;

        Assert.Equal(new Vector3(0, 1, 7), player.position);
        Assert.Equal(Vector3.right, player.forward);
        Assert.Contains("sound Footsteps: Step 1", p.output);
        Assert.Equal(280, Game.Named("Player Camera").transform.localRotation.eulerAngles.x, 3);

        p.Steps("Tab");
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        p.Steps("Tab");
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        p.Steps("Escape", "");
        Assert.Equal("quit", p.output.Last());
    }

    [Fact]
    public void LookingAtAnItemPicksItUpAndSetsItDown()
    {
        Play p = new Play().Wake().Look("Lamp");
        Assert.Contains("text Interact Text: Lamp", p.output);
        Assert.Contains("text Left Click Text: Left Click - Pick Up", p.output);

        p.Click("Lamp");
        Assert.Contains("sound Managers: Pick Up", p.output);
        Assert.Contains("text Flavor Text: It flickers when the train goes by.", p.output);
        Assert.Equal(2, p.output.Count(o => o.StartsWith("picture Pictures: ")));
        HallItAble dresser = Play.Find<HallItAble>("Dresser");
        Assert.True(dresser.canHaul);
        Assert.Equal(8, dresser.gameObject.layer);

        p.Click("Bed");
        Assert.Contains("sound Managers: Set Down", p.output);
        Assert.Contains(Play.Find<Surface>("Bed").stuffOnMe, s => s.name == "Lamp");
        Assert.Equal(0.5f, Play.Packable("Lamp").setDownPositionObj.position.y, 3);
    }

    [Fact]
    public void AnItemIsPackedIntoABoxAndTheBoxTapedUp()
    {
        Play p = new Play().Wake().Click("Books").Click("Box 1").Steps("; 0.2");
        Assert.Contains("on Box 1 Camera Rig", p.output);
        Assert.Contains("off Player Camera", p.output);
        Assert.Contains("on Active Box UI", p.output);
        Packable books = Play.Packable("Books");

        p.Steps("RightArrow", "D");
        Assert.Equal(new[] { "100", "101", "102", "112" }, Play.Cells(books.LocalBounds()));
        p.Steps("A", "mouse=435 226");
        Assert.Equal(new[] { "101", "111", "201", "301" }, Play.Cells(books.LocalBounds()));
        p.Steps("Mouse0");
        Assert.Contains("text Remaining Items: 8", p.output);
        Assert.Contains("sound Managers: Confirm Placement", p.output);
        p.Steps("mouse=440 200", "Mouse0");
        Assert.Equal("text Remaining Items: 9", p.output.Last(o => o.StartsWith("text Remaining")));
        p.Steps("mouse=0 0", "Mouse1");
        Assert.Contains("on Player Camera", p.output);
        Assert.Equal(books, GameManager.GAME.PLAYER.heldItem);

        p.Click("Floor").Click("Pillow").Look("Box 3");
        Assert.Contains("text Interact Text: NO SPACE IN BOX", p.output);
        p.Click("Box 3").Click("Bed").Click("Packing Tape").Click("Box 1");
        Assert.DoesNotContain("on Box 3 Camera Rig", p.output);
        Assert.Contains("off Box 1", p.output);
        Assert.Contains("on Box 1 Closed", p.output);
        Assert.Contains("sound Managers: Tape Up", p.output);
    }

    [Fact]
    public void ItemsAreDonatedAndTheBagGrowsButTheTapeIsKept()
    {
        Play p = new Play().Wake().Click("Books").Look("Donate Bag");
        Assert.Contains("text Interact Text: Donate the Books", p.output);

        p.Click("Donate Bag");
        Assert.Contains("off Books", p.output);
        Assert.Contains("text Remaining Items: 8", p.output);
        Assert.Contains("sound Managers: Donation", p.output);
        p.Click("Mug").Click("Donate Bag");
        Assert.Contains("on Bag Medium", p.output);
        p.Click("Lamp").Click("Donate Bag");
        Assert.Contains("on Bag Large", p.output);

        p.Click("Packing Tape").Click("Donate Bag");
        Assert.Equal(3, p.Count("sound Managers: Donation"));
        Assert.Equal("Packing Tape", GameManager.GAME.PLAYER.heldItem.name);
    }

    [Fact]
    public void HaulingTheLastThingOpensTheDoorAndTheTapeFloatsAway()
    {
        Play p = new Play().Wake().Look("Fan");
        Assert.Contains("text Left Click Text: Left Click - Hall It", p.output);

        p.ClearRoom();
        foreach (string thing in new[] { "Box 1 Closed", "Box 2 Closed", "Box 3 Closed", "Shelf", "Bed Frame", "Dresser", "Amp Body", "Fan", "Donate Bag" })
        {
            Assert.Contains("sound Managers: " + thing + " Hauled", p.output);
        }
        Assert.Contains("off Door Closed", p.output);
        Assert.Contains("on Door Open", p.output);
        Assert.Contains("sound Managers: Door Opening", p.output);
        float tape = Game.Named("Packing Tape").transform.position.y;
        p.Steps("; 1");
        Assert.Equal(tape + 1, Game.Named("Packing Tape").transform.position.y, 2);
    }

    [Fact]
    public void TheWindowClosesTheBlindsTurnAndThePosterAndPlungerAreTaken()
    {
        Play p = new Play().Wake().Click("Clock").Click("Donate Bag").Click("Fan");
        Assert.Contains("on Window", p.output);
        p.Click("Window");
        Assert.Contains("off Window Open", p.output);
        Assert.Contains("on Window Closed", p.output);
        Assert.Contains("sound Managers: Window Closing", p.output);
        Assert.Equal(0.2f, Play.Find<AudioSource>("Street").volume);

        p.Click("Blinds").Steps("Mouse0", "");
        Assert.Contains("on Blinds Open", p.output);
        Assert.Contains("sound Managers: Blinds Opening", p.output);
        Assert.Contains("sound Managers: Blinds Closing", p.output);

        p.Click("Poster");
        Assert.Contains("off Poster", p.output);
        Assert.Equal("Rolled Poster", GameManager.GAME.PLAYER.heldItem.name);
        p.Click("Donate Bag").Click("Plunger");
        Assert.Contains("off Plunger Stand In", p.output);
        Assert.Equal("Plunger Stick", GameManager.GAME.PLAYER.heldItem.name);
        Assert.Equal(Game.Named("Plunger Head Spot").transform.position, Play.Packable("Plunger Head").transform.position);
    }

    [Fact]
    public void TheOggPlayerPlaysChoosesSongsAndStopsOffTheAmp()
    {
        Play p = new Play().Wake().Look("Ogg Player");
        Assert.Contains("sound Ogg Player Speaker: Song 1", p.output);
        Assert.Contains("on Ogg Player UI", p.output);
        Assert.Contains("off Moving UI", p.output);

        p.Steps("Alpha2", "Equals");
        Assert.Contains("sound Ogg Player Speaker: Song 2", p.output);
        Assert.Equal(-60, Game.Named("Song Highlight").transform.localPosition.y);
        AudioSource speaker = Play.Find<AudioSource>("Ogg Player Speaker");
        Assert.Equal(0.6f, speaker.volume, 4);
        p.Steps("; 25");
        Assert.Contains("sound Ogg Player Speaker: Song 3", p.output);

        p.Click("Ogg Player").Steps("; 1");
        Assert.Equal("on Moving UI", p.output.Last(o => o.Contains("Moving UI")));
        float stopped = speaker.time;
        p.Steps("; 1");
        Assert.Equal(stopped, speaker.time);
        p.Click("Amp").Steps("; 1");
        Assert.Equal(2, p.Count("sound Ogg Player Speaker: Song 3"));
        Assert.True(speaker.time > stopped + 1);
    }

    [Fact]
    public void TheEndingClosesTheDoorShowsTheCreditsAndFadesOut()
    {
        Play p = new Play().Wake().ClearRoom();
        Collider last = Play.Find<Collider>("Last Thing");
        Assert.False(last.enabled);
        p.Steps("Vertical=1; 2.5");
        Assert.True(last.enabled);

        p.Click("Last Thing");
        Assert.Contains("on Door Closed", p.output);
        Assert.Contains("off Door Open", p.output);
        Assert.Contains("sound Managers: Door Closing", p.output);
        Assert.Contains("sound Final Song: Last Song", p.output);
        Assert.Equal(Game.Named("Hold Spot").transform, Game.Named("Last Thing").transform.parent);
        Assert.Equal(0.8f, Play.Find<WalkingController>("Player").walkSpeed, 4);

        p.Look("Credit");
        Assert.Contains("text Flavor Text: Packed by the Ogg Packer team.", p.output);
        Assert.Equal(Play.Find<Credit>("Credit 1").pic.name, p.output.Last(o => o.StartsWith("picture")).Substring(18));
        p.Look("Ahead").Steps("Vertical=1; 8");
        Assert.Equal("text Flavor Text: ", p.output.Last(o => o.StartsWith("text Flavor Text")));
        Assert.Contains("off Hall Lamp", p.output);
        Assert.DoesNotContain("off Hall Plant", p.output);
        p.Steps("Vertical=1; 3");
        Assert.Contains("off Hall Plant", p.output);
        Color evening = Play.Find<Light>("Evening Light").color;
        Assert.Equal(evening.g, Play.Find<Light>("Sun").color.g, 3);

        p.Steps("Vertical=1; 4");
        Assert.True(Play.Find<Light>("Sun").color.g < evening.g);
        p.Steps("Vertical=1; 4");
        Assert.Contains("on Black Screen", p.output);
        Assert.Contains("on Sign Off", p.output);
        p.Steps("; 5");
        Assert.Contains("off Player", p.output);
        Assert.Contains("off Side Bar", p.output);
        Assert.True(Play.Find<UnityEngine.UI.Image>("Black Screen").color.a >= 1.1f);
        Assert.Contains("on Game End Camera", p.output);
        Assert.Contains("on Game End UI", p.output);
        p.Steps("; 4", "Mouse0");
        Assert.Equal("quit", p.output.Last());
    }

    [Fact]
    public void TheTrainPassesTheFanSpinsAndTheRiverRuns()
    {
        Play p = new Play().Steps("");
        Transform train = Game.Named("Train").transform;
        Vector3 fan = Game.Named("Ceiling Fan").transform.right;
        Vector2 river = Play.Find<Renderer>("River").material.mainTextureOffset;

        p.Steps("; 13");
        Assert.Contains("sound Train Outside: Train Noise", p.output);
        Assert.Contains("sound Kitchen: Train Noise", p.output);
        Assert.True(train.position.z > 10);
        Assert.NotEqual(0, Game.Named("Train Body").transform.rotation.z);
        Assert.NotEqual(fan, Game.Named("Ceiling Fan").transform.right);
        Assert.NotEqual(river.x, Play.Find<Renderer>("River").material.mainTextureOffset.x);
        p.Steps("; 6");
        Assert.Equal(new Vector3(40, 0, 10), train.position);

        train.rotation = Quaternion.Euler(0, 90, 0);
        p.Steps("; 18");
        Assert.True(train.position.x > 40);
        Assert.Equal(10, train.position.z, 3);
    }

    [Fact]
    public void TheEditorHelpersSetFontsLoadABoxAndChangeTheLights()
    {
        Play p = new Play().Steps("");
        Debuggin debug = new GameObject("Debuggin").AddComponent<Debuggin>();
        debug.packable = Play.Packable("Mug");
        debug.box = Play.Find<Box>("Box 1");

        p.Steps("P", "RightArrow", "UpArrow");
        Assert.All(Object.FindObjectsOfType<Text>(), t => Assert.Equal("Placeholder Font", t.font.name));
        Assert.Equal(debug.packable, debug.box.activeObject);
        Assert.Equal(new Int3(1, 0, 1), debug.packable.localPos);

        Camera cam = Play.Find<Camera>("Player Camera");
        LightSetting night = new LightSetting { light = Play.Find<Light>("Night Light"), fogColor = new Color(0, 0, 1), skyColor = new Color(0, 1, 0) };
        LightingChangeSystem.LCS.ChangeLights(night, cam);
        Assert.Equal(night.light.color, Play.Find<Light>("Sun").color);
        Assert.Equal(night.light.transform.rotation.eulerAngles, Game.Named("Sun").transform.eulerAngles);
        Assert.Equal(1, RenderSettings.fogColor.b);
        Assert.Equal(1, cam.backgroundColor.g);
    }
}
