using UnityEngine;

/// <summary>
/// Public field is serialized by Unity, so set it in the Inspector.
/// </summary>
public class UIPlayer : MonoBehaviour {

	public UIManager manager;
	
	// Update is called once per frame
	void Update () {
	}
}
