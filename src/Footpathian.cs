/*
 * On entering a trigger tagged NavPath, copies that object's local rotation once; the flag blocks
 * another copy until it exits a NavPath trigger.
 */
using UnityEngine;

public class Footpathian : MonoBehaviour {

	private bool isMoveOnRightPosition;

	void OnTriggerEnter(Collider other) {	
		if (other.tag == "NavPath" && !isMoveOnRightPosition) {
			isMoveOnRightPosition = true;
			transform.localEulerAngles = new Vector3 (other.transform.localEulerAngles.x, other.transform.localEulerAngles.y,other.transform.localEulerAngles.z);
		}
	}

	void OnTriggerExit(Collider other) {		
		if (other.tag == "NavPath") {
			isMoveOnRightPosition = false;
		}
	}
}
