using UnityEngine;

/// <summary>
/// Has no behaviour yet; Start is empty.
/// </summary>
public class ActivateShadow : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
}
