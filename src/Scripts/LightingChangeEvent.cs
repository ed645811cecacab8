/*
 * Blends the main light, the ambient gradient, the fog and the camera background linearly from
 * their starting values to targets over a given number of seconds.
 */
using System.Collections;
using UnityEngine;

public class LightingChangeEvent : MonoBehaviour
{
    public Light mainLight;
    public Light endLight;
    public Color finalGradientSky, finalGradientEquator, finalGradientGround, finalSkyColor, eveningFog;
    private Color _oFog, _ambSky, _ambEqu, _ambGrou, _skyCol;
    private Light _main;

    private void Start()
    {
        _ambSky = RenderSettings.ambientSkyColor;
        _ambEqu = RenderSettings.ambientEquatorColor;
        _ambGrou = RenderSettings.ambientGroundColor;
        _skyCol = Camera.main.backgroundColor;
        _oFog = RenderSettings.fogColor;
        // This disabled clone of mainLight keeps the starting colour, rotation and intensity
        // fixed. mainLight itself is overwritten on every frame of the blend.
        _main = Instantiate(mainLight.gameObject).GetComponent<Light>();
        _main.gameObject.SetActive(false);

    }
    private float timePassed;
    private float time;
    public void ChangeLights(float _time)
    {
        time = _time;
        StartCoroutine(_changeLights());
    }
    IEnumerator _changeLights()
    {
        while (timePassed <= time)
        {
            timePassed += Time.deltaTime;
            // Progress is linear: with time = 4, t is 0.25 after 1 second. The last frame can push
            // t past 1, and the Lerp calls clamp it.
            float t = timePassed / time;
            mainLight.color = Color.Lerp(_main.color, endLight.color, t);
            mainLight.transform.rotation = Quaternion.Lerp(_main.transform.rotation, endLight.transform.rotation, t);
            mainLight.intensity = Mathf.Lerp(_main.intensity, endLight.intensity, t);
            RenderSettings.ambientSkyColor = Color.Lerp(_ambSky, finalGradientSky, t);
            RenderSettings.ambientEquatorColor = Color.Lerp(_ambEqu, finalGradientEquator, t);
            RenderSettings.ambientGroundColor = Color.Lerp(_ambGrou, finalGradientGround, t);
            RenderSettings.fogColor = Color.Lerp(_oFog, eveningFog, t);
            Camera.main.backgroundColor = Color.Lerp(_skyCol, finalSkyColor, t);

            yield return 0;
        }
    }
}
