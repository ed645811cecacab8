using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Feeds typed steps to the example's room, as a player would, and keeps what the screen printed (without the times).
public class Play
{
    // The Mouse X / Mouse Y turns that reach each thing from the starting view, as the README lists them.
    static readonly Dictionary<string, (int, int)> views = new Dictionary<string, (int, int)>
    {
        ["Ahead"] = (0, 0), ["Books"] = (-33, -3), ["Mug"] = (-35, -17), ["Lamp"] = (35, -12), ["Pillow"] = (-82, -26),
        ["Clock"] = (90, -12), ["Ogg Player"] = (180, -29), ["Packing Tape"] = (-34, -55), ["Box 1"] = (0, -30),
        ["Box 2"] = (-141, -26), ["Box 3"] = (141, -26), ["Donate Bag"] = (42, -41), ["Fan"] = (57, -23), ["Blinds"] = (113, 0),
        ["Poster"] = (-113, 0), ["Plunger"] = (-54, -25), ["Plunger Head"] = (-48, -49), ["Shelf"] = (-32, -11),
        ["Bed Frame"] = (-67, -15), ["Dresser"] = (39, -26), ["Amp Body"] = (180, -39), ["Window"] = (90, 0),
        ["Floor"] = (-60, -50), ["Bed"] = (-103, -27), ["Amp"] = (180, -31), ["Last Thing"] = (63, 0), ["Credit"] = (0, 20)
    };

    public Game game = new Game();
    public List<string> output = new List<string>();
    int yaw, pitch;

    public Play Steps(params string[] lines)
    {
        // Drops everything up to the first space, the time; a line with no space is kept whole,
        // since IndexOf gives -1.
        foreach (string line in lines) { output.AddRange(game.Step(line).Select(o => o.Substring(o.IndexOf(' ') + 1))); }
        return this;
    }

    public Play Wake()
    {
        return Steps("", "Mouse0");
    }

    public Play Look(string thing)
    {
        (int y, int p) = views[thing];
        // Turns are sent as the change from the last view, e.g. Books to Mug sends Mouse
        // X=-2,Mouse Y=-14.
        Steps("Mouse X=" + (y - yaw) + ",Mouse Y=" + (p - pitch), "", "");
        // The view is only tracked through Look, so steps that turn the mouse elsewhere throw
        // later looks off.
        yaw = y;
        pitch = p;
        return this;
    }

    public Play Click(string thing)
    {
        return Look(thing).Steps("Mouse0", "");
    }

    // Donates every item, tapes and hauls the boxes, then hauls the furniture, the fan and the bag.
    public Play ClearRoom()
    {
        foreach (string item in new[] { "Books", "Mug", "Lamp", "Pillow", "Clock", "Ogg Player", "Poster", "Plunger", "Plunger Head" })
        {
            Click(item).Click("Donate Bag");
        }
        Click("Packing Tape").Click("Box 1").Click("Box 2").Click("Box 3").Click("Floor");
        foreach (string thing in new[] { "Box 1", "Box 2", "Box 3", "Shelf", "Bed Frame", "Dresser", "Amp Body", "Fan", "Donate Bag" }) { Click(thing); }
        return Look("Ahead");
    }

    public int Count(string line)
    {
        return output.Count(o => o == line);
    }

    public static T Find<T>(string name)
    {
        return Game.Named(name).GetComponent<T>();
    }

    public static Packable Packable(string name)
    {
        // Inactive objects are searched too; First throws when no Packable has the name.
        return Object.FindObjectsOfType<Packable>(true).First(p => p.name == name);
    }

    public static string[] Cells(Int3[] bounds)
    {
        // Digits are joined with no separator, so cells read back clearly only while each
        // coordinate is 0 to 9; sorting makes the order of the bounds irrelevant.
        return bounds.Select(b => "" + b.x + b.y + b.z).OrderBy(c => c).ToArray();
    }
}
