/*
 * Animates a UI dialog on and off screen with iTween, choosing one of four directions at random
 * each time. Enabling the object slides it in; exitAnimation slides it out and then deactivates
 * it.
 */
using UnityEngine;

public class DialogAnimation : MonoBehaviour {

	void OnEnable(){
		playAnimation ();
	}

	private void playAnimation(){
		// Random.Range with int arguments excludes 10000, and the remainder by 4 gives 0 to 3. A
		// result of 0 falls to the last branch, which starts from x equal to Screen.width.
		int randomIndex = (UnityEngine.Random.Range (1, 10000)) % 4;
		this.gameObject.GetComponent<RectTransform> ().localPosition = new Vector3 (0,0,0);
		if (randomIndex == 1) {
			iTween.MoveFrom (this.gameObject, iTween.Hash ("x",0f,"time",2f));
		} else if (randomIndex == 2) {
			iTween.MoveFrom (this.gameObject, iTween.Hash ("y",0f,"time",2f));
		} else if (randomIndex == 3) {
			iTween.MoveFrom (this.gameObject, iTween.Hash ("y",Screen.height,"time",2f));
		} else {
			iTween.MoveFrom (this.gameObject, iTween.Hash ("x",Screen.width,"time",2f));
		}
	}

	public void exitAnimation(){
		int randomIndex = (UnityEngine.Random.Range (1, 10000)) % 4;
		if (randomIndex == 1) {
			// iTween calls hideObject by name when the move ends, so renaming that method breaks
			// the exit.
			iTween.MoveTo (this.gameObject, iTween.Hash ("x",Screen.width*2,"time",1.25f,"oncomplete","hideObject"));
		} else if (randomIndex == 2) {
			iTween.MoveTo (this.gameObject, iTween.Hash ("y",-(Screen.height*2),"time",1.25f,"oncomplete","hideObject"));
		} else if (randomIndex == 3) {
			iTween.MoveTo (this.gameObject, iTween.Hash ("y",Screen.height*2,"time",1.25f,"oncomplete","hideObject"));
		} else {
			iTween.MoveTo (this.gameObject, iTween.Hash ("x",-(Screen.width*2),"time",1.25f,"oncomplete","hideObject"));
		}
	}

	public void hideObject(){
		this.gameObject.SetActive (false);
	}

}
