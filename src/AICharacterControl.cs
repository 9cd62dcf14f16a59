using UnityEngine;

/// <summary>
/// A pedestrian. A hit takes its damage from the health; at 0 the pedestrian dies once, its kill and
/// dollars count for the level goals and the lifetime stats, and it is hidden. It has full health
/// again when it is shown again.
/// </summary>
public class AICharacterControl : MonoBehaviour {

	public int health = 100;
	public int dollars = 50;
	private int fullHealth;

	void Awake () {
		fullHealth = health;
	}

	void OnEnable () {
		health = fullHealth;
	}

	public void setGotHitStatus (bool isGotHit, int damage, Weapon.Weapons weapon) {
		if (!isGotHit || health <= 0) {
			return;
		}
		health -= damage;
		if (health <= 0) {
			GameContants.deathCollection++;
			GameContants.totalDeathCount++;
			GameContants.dollarCollection += dollars;
			GameContants.totalDollarCount += dollars;
			gameObject.SetActive (false);
		}
	}
}
