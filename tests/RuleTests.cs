using System.Linq;
using UnityEngine;
using Xunit;

// The rules the jobs rest on, through the game's own scripts in the example's room.
public class RuleTests
{
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void CheckShapeTurnsAnLShapedItemIntoAnLOfCells(bool rayCrossCheck)
    {
        // One empty step starts the room before its objects are used directly.
        new Play().Steps("");
        GameObject item = new GameObject("Stool");
        item.transform.position = new Vector3(0, -3, 20);
        // A long low bar with a short post standing on one end, so the cells come out as three
        // along x and one above the last.
        foreach ((Vector3 at, Vector3 size) in new[] { (new Vector3(0, 0.09f, 0), new Vector3(0.62f, 0.18f, 0.18f)), (new Vector3(0.22f, 0.28f, 0), new Vector3(0.18f, 0.2f, 0.18f)) })
        {
            GameObject part = new GameObject("Stool Part");
            part.transform.SetParent(item.transform);
            part.transform.localPosition = at;
            part.transform.localScale = size;
            // Any mesh will do; the shape comes from the parts' positions and scales.
            part.AddComponent<MeshFilter>().mesh = Play.Find<MeshFilter>("Ceiling Fan").mesh;
        }
        // Both shape tests must give the same cells.
        item.AddComponent<CheckShapeInstructions>().useOriginalShapeTest = rayCrossCheck;

        Object.FindObjectOfType<CheckShape>().RunCheckShape(item);

        Assert.Equal(new[] { "000", "100", "200", "210" }, Play.Cells(Play.Packable("Stool")._localBounds));
    }

    [Fact]
    public void ABoxLoadsAtTheLowestFreeCellMovesOverWhatItHoldsAndKeepsItsSides()
    {
        new Play().Steps("");
        Box box = Play.Find<Box>("Box 3");
        Packable mug = Play.Packable("Mug"), clock = Play.Packable("Clock");

        Assert.True(box.LoadPackable(mug));
        Assert.Equal(Int3.zero, mug.localPos);
        Assert.True(box.MoveActiveObject(Int3.right));
        box.PlaceActiveObject();
        Assert.Null(box.activeObject);

        // The mug now sits at (1,0,0), so the lowest free cell is zero again.
        Assert.True(box.LoadPackable(clock));
        Assert.Equal(Int3.zero, clock.localPos);
        Assert.True(box.MoveActiveObject(Int3.right));
        // Moving right onto the mug lifts the clock on top of it.
        Assert.Equal(new Int3(1, 1, 0), clock.localPos);
        Assert.False(box.MoveActiveObject(Int3.right));
        Assert.Equal(new Int3(1, 1, 0), clock.localPos);
        box.PlaceActiveObject();
        // The next free cell in the x=1 column is above the clock.
        Assert.Equal(new Int3(1, 2, 0), box.FirstAvailable(1, 0));
        Assert.Equal(new Int3(0, 0, 0), box.FirstAvailable(0, 0));
    }

    [Fact]
    public void ATurnThatWontFitIsUndone()
    {
        new Play().Steps("");
        Box box = Play.Find<Box>("Box 3");
        Packable stick = Play.Packable("Plunger Stick");
        box.LoadPackable(stick);
        Quaternion before = stick._localRot;

        // Lying along x does not fit, so both the cells and the rotation stay as they were.
        box.RotateObject(Quaternion.FromToRotation(Vector3.up, Vector3.right));

        Assert.Equal(new[] { "000", "010", "020" }, Play.Cells(stick.LocalBounds()));
        Assert.Equal(before, stick._localRot);
    }

    [Fact]
    public void CellsTurnOntoWholeCellsAndATurnBackUndoesATurn()
    {
        new Play().Steps("");
        Packable stick = Play.Packable("Plunger Stick");
        Quaternion quarter = Quaternion.identity;
        // A quarter turn about x stands the upright stick along z.
        quarter.x = quarter.w = 0.70710677f;
        stick._localRot = quarter;

        Assert.Equal(new[] { "000", "001", "002" }, Play.Cells(stick.LocalBounds()));
        Int3 cell = new Int3(1, 2, 3);
        foreach (Int3 axis in new[] { Int3.right, Int3.up, Int3.forward })
        {
            Assert.Equal(cell, cell.Rotated(axis, Int3.zero).Rotated(-axis, Int3.zero));
        }
    }

    [Fact]
    public void FurnitureIsHauledOnlyWhenClearAndWithEmptyHands()
    {
        // With the clock in hand, clicking the fan leaves it in place.
        Play p = new Play().Wake().Click("Clock").Click("Fan");
        Assert.True(Game.Named("Fan").activeSelf);
        Assert.False(Game.Named("Window").activeSelf);

        p.Click("Donate Bag").Click("Books");
        HallItAble shelf = Play.Find<HallItAble>("Shelf");
        Assert.False(shelf.canHaul);
        p.Click("Donate Bag").Click("Mug");
        Assert.True(shelf.canHaul);
        p.Click("Mug");
        Assert.False(shelf.canHaul);
        Assert.Equal(0, shelf.gameObject.layer);
    }

    [Fact]
    public void TheBagIsHauledOnlyOnceEveryItemIsGoneAndThreeBoxesAreHauled()
    {
        Play p = new Play().Wake();
        HallItAble bag = Play.Find<HallItAble>("Donate Bag");
        foreach (string item in new[] { "Books", "Mug", "Lamp", "Pillow", "Clock", "Ogg Player", "Poster", "Plunger", "Plunger Head" })
        {
            p.Click(item).Click("Donate Bag");
        }
        // Only two boxes are taped and hauled here, so the bag must still stay.
        p.Click("Packing Tape").Click("Box 1").Steps("Mouse0", "", "Mouse0", "").Click("Box 2").Click("Floor").Click("Box 1").Click("Box 2").Click("Donate Bag");
        Assert.False(bag.canHaul);
        Assert.True(bag.gameObject.activeSelf);

        // Hauling the third box is what frees the bag.
        p.Click("Floor").Click("Box 3").Click("Floor").Click("Box 3");
        Assert.True(bag.canHaul);
        Assert.Equal("HallIt", bag.tag);
    }

    [Fact]
    public void TheBagStopsGrowingAtItsLargestSize()
    {
        Play p = new Play().Wake();
        // Four donations are enough to reach the largest bag, and only one bag shows at a time.
        foreach (string item in new[] { "Books", "Mug", "Lamp", "Pillow" }) { p.Click(item).Click("Donate Bag"); }

        Assert.Equal(4, p.Count("sound Managers: Donation"));
        Assert.Equal(new[] { false, false, true }, new[] { "Bag Small", "Bag Medium", "Bag Large" }.Select(b => Game.Named(b).activeSelf));
    }

    [Fact]
    public void TheOggPlayersVolumeStaysWithinBoundsAndTheLastSongLeadsToTheFirst()
    {
        Play p = new Play().Wake().Look("Ogg Player");
        AudioSource speaker = Play.Find<AudioSource>("Ogg Player Speaker");

        // More presses than it takes to reach either end, so the volume has to clamp at 1 and 0.
        p.Steps(Enumerable.Repeat("Equals", 7).ToArray());
        Assert.Equal(1, speaker.volume);
        p.Steps(Enumerable.Repeat("Minus", 12).ToArray());
        Assert.Equal(0, speaker.volume);
        p.Steps("Alpha5", "; 20");
        Assert.Equal(2, p.Count("sound Ogg Player Speaker: Song 1"));
        Assert.Equal(0, Game.Named("Song Highlight").transform.localPosition.y);
    }

    [Fact]
    public void TheFinalPicturesGoRoundEveryPictureAndStartAgain()
    {
        new Play().Steps("");
        PicturesManager pictures = Object.FindObjectOfType<PicturesManager>();

        // Fifteen steps over fourteen pictures, so the last one wraps round to the first.
        string[] shown = Enumerable.Range(0, 15).Select(_ => { pictures.IterateThroughFinalPictures(); return pictures.picturesUI.texture.name; }).ToArray();

        Assert.Equal(Enumerable.Range(1, 14).Select(i => "Picture " + i).Append("Picture 1"), shown);
    }

    [Fact]
    public void TheSunIsTurnedOffBelowQualityLevelTwo()
    {
        Play p = new Play();
        // Set before the first step, since that step is when the sun is turned off.
        QualitySettings.level = 1;

        p.Steps("");

        Assert.Contains("off Sun", p.output);
    }

    [Fact]
    public void TheFlavorLibraryKeepsTheFirstOfTwoLinesAndGivesNothingForAnUnknownName()
    {
        Play p = new Play().Steps("");
        FlavorTextLibrary library = new GameObject("Library").AddComponent<FlavorTextLibrary>();
        // Two lines share the name; only the text after the dash of the first is kept.
        library.flavorTextAsset = new TextAsset("Mug-first\nMug-second\n");
        new GameObject("Spoon").AddComponent<FlavorText>();

        // A step after adding them lets the new FlavorText look up its text.
        p.Steps("");

        Assert.Equal("first", library.GetFlavor("Mug"));
        Assert.Equal("", library.GetFlavor("Spoon"));
        Assert.Equal("", Play.Find<FlavorText>("Spoon").text);
    }
}
