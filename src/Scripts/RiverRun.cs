using UnityEngine;

public class RiverRun : MonoBehaviour
{
    //adjusting the ripples
    public float verticalWaveSpeed;
    public float horizontalWaveFrequency;
    public float horizontalWaveSpeed;
    
    public Vector2 offsetDirection;
    Material waterMat;
    bool acending;
    float widthChange;
	// Use this for initialization
	void Start ()
    {
        // .material gives this renderer its own instance, so the shared material is left
        // unchanged.
        waterMat = GetComponent<Renderer>().material;
        // A random start along offsetDirection keeps copies from scrolling in step.
        waterMat.SetTextureOffset("_MainTex", waterMat.mainTextureOffset + offsetDirection * Random.Range(0, 1f));
	}
	
	// Update is called once per frame
	void Update ()
    {
        RunRiver();
	}

    //make the ripples go in the direction of the river stream
    //I want a gif
    void RunRiver()
    {
        Vector2 currentRipples = waterMat.mainTextureOffset;
        // y is overwritten every frame by a sine with amplitude horizontalWaveFrequency, so its
        // inspector value matters only at Start.
        offsetDirection.y = UndulatingSize();
        currentRipples += offsetDirection * verticalWaveSpeed * Time.deltaTime;
        waterMat.SetTextureOffset("_MainTex", currentRipples);
    }

    float UndulatingSize()
    {
        widthChange = Mathf.Sin(Time.time * horizontalWaveSpeed) * horizontalWaveFrequency;        
        return widthChange;
    }
}
