/*
 * On start, turns the main light off when the quality level index is 0 or 1.
 */
using UnityEngine;

public class QualityAdjustments : MonoBehaviour
{
    public GameObject mainLight;

    private void Start()
    {
        if(QualitySettings.GetQualityLevel() < 2)
        {
            mainLight.SetActive(false);
        }
    }

}
