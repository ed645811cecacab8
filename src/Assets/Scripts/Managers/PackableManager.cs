/*
 * Tracks how many packable objects in the scene are still unpacked and shows the total and
 * remaining counts in two UI text fields. Init gathers every Packable once, leaving out the tape
 * gun. After that, Box and DonateBag call RemovePackable when an item is placed or donated, and
 * Box calls AddPackable when an item is picked back out. When the unpacked list becomes empty, the
 * hall donate bag is flagged as cleared and CanHall is called; adding an item back resets that
 * flag. Init must run first, because donateBag is only looked up there.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PackableManager : MonoBehaviour
{
    public Text maxItemText;
    public Text remainItemText;

    private List<Packable> allPackables = new List<Packable>();
    private List<Packable> unpacked = new List<Packable>();

    private int remainingObjs;
    private int maxObjects;
    private HallDonateBag donateBag;

    public void Init()
    {
        unpacked.Clear();
        Packable[] pPs = FindObjectsOfType<Packable>();
        allPackables.AddRange(pPs);
        unpacked.AddRange(pPs);

        // The tape gun is found by its name and dropped from both lists, so it never counts toward
        // the total.
        Packable tapeGunPackable = GameObject.Find(Globals.tapeGunName).GetComponent<Packable>();
        allPackables.Remove(tapeGunPackable);
        unpacked.Remove(tapeGunPackable);

        maxObjects = allPackables.Count;
        maxItemText.text = maxObjects.ToString();

        RefreshRemainingCount();

        donateBag = FindObjectOfType<HallDonateBag>();
    }

    private void RefreshRemainingCount()
    {
        remainingObjs = unpacked.Count;
        remainItemText.text = remainingObjs.ToString();
    }

    public void AddPackable(Packable packable)
    {
        // Repeats Init's exclusion so the tape gun never enters the remaining count.
        if (packable.gameObject.name == Globals.tapeGunName) { return; }

        // The Contains guard keeps duplicates out, so the remaining count always equals the number
        // of distinct unpacked items.
        if (!unpacked.Contains(packable))
        {
            unpacked.Add(packable);
        }

        donateBag.allPackablesCleared = false;

        RefreshRemainingCount();
    }

    public void RemovePackable(Packable packable)
    {
        if (packable.gameObject.name == Globals.tapeGunName) { return; }

        if (unpacked.Contains(packable))
        {
            unpacked.Remove(packable);
        }

        // AllFinished runs on every removal made while the list is empty, including a repeat
        // removal of an item that is already gone.
        if (unpacked.Count == 0)
        {
            AllFinished();
        }

        RefreshRemainingCount();
    }

    void AllFinished()
    {
        donateBag.allPackablesCleared = true;
        donateBag.CanHall();
    }
}
