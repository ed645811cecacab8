using UnityEngine;
using UnityEngine.UI;

//Updates font on text but does nothing else
public class AutoFontStyle : MonoBehaviour
{
    public Font autoFont;
    public float linespaceing;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.P))
            UpdateFonts();
    }

    /// <summary>
    /// Pressing P swaps the font on every active Text in the scene to autoFont.
    /// </summary>
    void UpdateFonts()
    {
        Text[] allTexts = FindObjectsOfType<Text>();
        Debug.Log("alltexts" + allTexts.Length);
        foreach (Text t in allTexts)
        {
            t.font = autoFont;
        }
    }
}
