/*
 * Waits on the title screen for input, then hides the prompt and plays the sit-up animation.
 * LightSetting is a serializable bundle of a light plus ambient, sky and fog colours, which
 * LightingChangeSystem applies in one step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class LightSetting
{
    public Light light;
    public Color gradientSky, gradientEquator, gradientGround, skyColor, fogColor;
}

public class GameStart : MonoBehaviour
{
    public RectTransform title, finalTitlePos;

    public float titleMoveSpeed;
    public GameObject anyKeyUI;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(WaitForPlayerInput());
        
    }

    System.Collections.IEnumerator WaitForPlayerInput()
    {
        while (true)
        {
            // Accepts any key press or a held left mouse button, checked once per frame.
            if (Input.anyKeyDown || Input.GetMouseButton(0))
            {
                anyKeyUI.SetActive(false);
                break;

            }
            yield return 0;
        }

        GetComponent<Animator>().SetTrigger("SitUp");
    }
}
