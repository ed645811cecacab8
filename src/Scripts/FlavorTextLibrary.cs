/*
 * Parses a text asset of key-hyphen-text lines into a dictionary, then writes the matching text
 * into every FlavorText in the scene, keyed by its GameObject name. GetFlavor serves the same
 * lookups to other callers.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlavorTextLibrary : MonoBehaviour
{
    public TextAsset flavorTextAsset;

    Dictionary<string, string> ftDict;
    // Use this for initialization
    void Start()
    {
        // Order matters: the dictionary must be filled before SetAllFlavorText looks anything up.
        LoadDictionary();
        SetAllFlavorText();
		Debug.Log ("FlavorTextLibrary contains a Start");
    }

    public string GetFlavor(string key)
    {
        // A missing key is logged and yields an empty string rather than throwing.
        if (ftDict.ContainsKey(key))
            return ftDict[key];
        else
            Debug.Log("flavor dict does not contain key: " + key);
        return string.Empty;
    }

    void LoadDictionary()
    {
        ftDict = new Dictionary<string, string>();
        // Splitting on each newline character separately leaves an empty piece between \r and \n;
        // RemoveEmptyEntries discards it, along with blank lines.
        char[] charSeparators = System.Environment.NewLine.ToCharArray();
        string[] props = flavorTextAsset.text.Split(charSeparators, System.StringSplitOptions.RemoveEmptyEntries);
        
        foreach (string s in props)
        {
            // Only the first two pieces are used, so any text after a second hyphen is dropped.
            string[] t = s.Split('-');
            if (!ftDict.ContainsKey(t[0]))
            {
                ftDict.Add(t[0], t[1]);
            }
            else
            {
                // The first line with a key wins, and later duplicates are only logged.
                Debug.Log("flavor dictionary contains duplicate key: " + t[0]);
            }
        }
    }

    void SetAllFlavorText()
    {
        FlavorText[] allFlavors = FindObjectsOfType<FlavorText>();
        foreach(FlavorText ft in allFlavors)
        {
            ft.text = GetFlavor(ft.gameObject.name);
        }
    }
}
