/*
 * Singleton that drives scene lighting. One ChangeLights overload applies a LightSetting in a
 * single step. The other, called by triggers, stores new targets and starts a single endless
 * coroutine. That coroutine eases the light, ambient colours, fog and camera background toward
 * whichever targets are current.
 */
using UnityEngine;

public class LightingChangeSystem : MonoBehaviour
{
    public Light mainLight;
    public Camera mainCamera;

    public float baseChangeSpeed;

    Light finalLight;
    Color finalGradientSky, finalGradientEquator, finalGradientGround, finalSkyColor, finalFog;

    public static LightingChangeSystem LCS;

    public string activatorTag = "Untagged";


    float speedModifier = 1;

    bool cororun;
    private void Start()
    {
        if(LCS == null)
        {
            LCS = this;
        }
        else
        {
            // Later instances remove only this component, so the first instance stays as LCS.
            Destroy(this);
        }
    }


    public void ChangeLights(LightSetting ls, Camera cam)
    {
        mainLight.color = ls.light.color;
        mainLight.transform.rotation = ls.light.transform.rotation;
        mainLight.intensity = ls.light.intensity;
        RenderSettings.ambientSkyColor = ls.gradientSky;
        RenderSettings.ambientEquatorColor = ls.gradientEquator;
        RenderSettings.ambientGroundColor = ls.gradientGround;
        RenderSettings.fogColor = ls.fogColor;
        cam.backgroundColor = ls.skyColor;
    }
    public void ChangeLights(LightingChangeTrigger t)
    {
        finalLight = t.finalLight;
        finalGradientSky = t.finalGradientSky;
        finalGradientEquator = t.finalGradientEquator;
        finalGradientGround = t.finalGradientGround;
        finalSkyColor = t.finalSkyColor;
        finalFog = t.finalFog;
        speedModifier = t.changeSpeedModifier;

        // The coroutine is started only once. Later triggers just replace the targets and the
        // speed it eases toward.
        if (!cororun)
        {
            cororun = true;
            StartCoroutine(_changeLights());
        }
    }
    System.Collections.IEnumerator _changeLights()
    {
        // cororun is never cleared in this class, so once started the loop keeps running.
        while(cororun)
        {
            // Each frame moves a fraction t of the remaining gap, so values approach the target
            // without reaching it exactly. With baseChangeSpeed 1, a modifier of 1 and a 0.02 s
            // frame, 2% of the gap closes per frame.
            float t = Time.deltaTime * baseChangeSpeed * speedModifier;
            mainLight.color = Color.Lerp(mainLight.color, finalLight.color, t);
            mainLight.transform.rotation = Quaternion.Lerp(mainLight.transform.rotation, finalLight.transform.rotation, t);
            mainLight.intensity = Mathf.Lerp(mainLight.intensity, finalLight.intensity, t);
            RenderSettings.ambientSkyColor = Color.Lerp(RenderSettings.ambientSkyColor, finalGradientSky, t);
            RenderSettings.ambientEquatorColor = Color.Lerp(RenderSettings.ambientEquatorColor, finalGradientEquator, t);
            RenderSettings.ambientGroundColor = Color.Lerp(RenderSettings.ambientGroundColor, finalGradientGround, t);
            RenderSettings.fogColor = Color.Lerp(RenderSettings.fogColor, finalFog, t);
            mainCamera.backgroundColor = Color.Lerp(mainCamera.backgroundColor, finalSkyColor, t);

            
            yield return 0;
        }
    }
}
