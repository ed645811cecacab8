/*
 * Runs the ending when any collider enters the trigger. It fades a black screen in, then hides the
 * listed objects and the player, and switches to the end camera and UI. It then fades in the
 * sign-off text, waits two seconds, adds QuitOrRestart so input can quit, and finally fades in the
 * quit prompt.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameEnd : MonoBehaviour
{
    public GameObject gameEndCam;
    public GameObject gameEndUI;
    public GameObject[] disableObjs;

    public Image blackScreen;
    public Text signOffText, clickToQuit;
    private void OnTriggerEnter(Collider other)
    {
        StartCoroutine(RunGameEnd());
        blackScreen.gameObject.SetActive(true);
        signOffText.gameObject.SetActive(true);
    }
    public float fadeSpeed = 1;
    Color c;
    System.Collections.IEnumerator RunGameEnd()
    {
        c = blackScreen.color;
        // Each frame closes a deltaTime * fadeSpeed share of the gap to 1.2, so alpha approaches
        // 1.2 but never reaches it, while still crossing the 1.1 loop limit. With a share of
        // 0.016, alpha goes from 0 past 1.1 in about 155 frames.
        while(blackScreen.color.a < 1.1f)
        {
            c = blackScreen.color;
            c.a = Mathf.Lerp(c.a, 1.2f, Time.deltaTime * fadeSpeed);
            blackScreen.color = c;
            yield return 0;
        }
        for (int i = 0; i < disableObjs.Length; i++)
        {
            disableObjs[i].SetActive(false);
        }
        GameManager.GAME.PLAYER.gameObject.SetActive(false);
        gameEndCam.SetActive(true);
        gameEndUI.SetActive(true);
        while (signOffText.color.a < 1.1f)
        {
            c = signOffText.color;
            c.a = Mathf.Lerp(c.a, 1.2f, Time.deltaTime * fadeSpeed);
            signOffText.color = c;
            yield return 0;
        }

        yield return new WaitForSeconds(2f);

        // Input can quit only from this point on, because QuitOrRestart does not exist on this
        // object before now.
        gameObject.AddComponent<QuitOrRestart>();

        while (clickToQuit.color.a < 1.1f)
        {
            c = clickToQuit.color;
            c.a = Mathf.Lerp(c.a, 1.2f, Time.deltaTime * fadeSpeed);
            clickToQuit.color = c;
            yield return 0;
        }


    }
}
