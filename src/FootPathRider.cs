using UnityEngine;

/// <summary>
/// Has no behaviour; it only marks objects by its type.
/// </summary>
public class FootPathRider : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}	
}
