/*
 * Counts Vehicle colliders in this object's triggers, keeping only those that pass the level's
 * required-type filter, and drives a HUD fill bar while enough of them stay inside. The HUD is
 * looked up by tag in Start and again whenever the cached reference is null. On completion, the
 * lot's colliders, minimap marker and children are removed, and the lot destroys itself.
 * Separately, the public Increase methods count passengers. Once every boarding and alighting
 * passenger is counted, they either activate the next lot or queue the level-complete dialog.
 */
using UnityEngine;
using System.Collections;
using SWS;

/// <summary>
/// Parking zone. Once four counted Vehicle colliders are inside, it times the stay. After
/// timeRequiredForParkingStay the vehicle is turned relative to the lot, the zone is removed, and
/// the level-complete dialog is queued.
/// </summary>
public class ParkingController : MonoBehaviour
{
		public  GameObject nextParkingLot;
		public GameObject[] passengersUp, passengersDown;
		public float timeRequiredForParkingStay = 5.0f;
		/// <summary>
		/// triggerCounter tracks the counted Vehicle colliders currently inside. upCounter and
		/// downCounter count passengers reported through the public Increase methods.
		/// </summary>
		private int triggerCounter, upCounter, downCounter;
		private bool isVehicleStayInParking = false;
		/// <summary>
		/// Summed in OnTriggerStay and reset only when the count reaches four or more.
		/// </summary>
		private float currentStayTime;
		private HUD mHUD;
		void Start ()
		{
				// Requires an object tagged HUD that carries a HUD component.
				mHUD = GameObject.FindGameObjectWithTag ("HUD").GetComponent<HUD> ();
		}

		void Update ()
		{
		}
	
		void OnTriggerEnter (Collider other)
		{
				if (other.tag == "Vehicle" && IsCountedVehicle (other)) {
						triggerCounter++;
						// Child 2 is hidden on the first counted entry, and nothing here shows it
						// again.
						transform.GetChild (2).gameObject.SetActive (false);
						// Because the test is >=, a fifth collider entering while timing resets
						// the stay time to 0.
						if (triggerCounter >= 4) {
								currentStayTime = 0;
								isVehicleStayInParking = true;
						}
				}
		}

		private bool IsCountedVehicle (Collider other)
		{
				// If any required-type flag is set, only that vehicle type counts, on entry, exit
				// and stay. Flags are checked in the order van, simple car, taxi, police bike, police
				// car, and only the first set one applies.
				if (GameContants.isVanRequired
						|| GameContants.isTaxiRequired
						|| GameContants.isSimpleCarRequired
						|| GameContants.isPoliceBikeRequired
						|| GameContants.isPolicCarRequired) {
						bool isAllowed = false;
						if (GameContants.isVanRequired) {
								// The collider needs an AIVehicle on itself or a parent.
								if (other.GetComponentInParent<AIVehicle> ().currentVehicleType == AIVehicle.VehicleType.van) {
										isAllowed = true;
								}
						} else if (GameContants.isSimpleCarRequired) {
								if (other.GetComponentInParent<AIVehicle> ().currentVehicleType == AIVehicle.VehicleType.AISimpleCar) {
										isAllowed = true;
								}
						} else if (GameContants.isTaxiRequired) {
								if (other.GetComponentInParent<AIVehicle> ().currentVehicleType == AIVehicle.VehicleType.taxi) {
										isAllowed = true;
								}
						} else if (GameContants.isPoliceBikeRequired) {
								if (other.GetComponentInParent<AIVehicle> ().currentVehicleType == AIVehicle.VehicleType.policeMotorcycle) {
										isAllowed = true;
								}
						} else if (GameContants.isPolicCarRequired) {
								if (other.GetComponentInParent<AIVehicle> ().currentVehicleType == AIVehicle.VehicleType.policecar) {
										isAllowed = true;
								}
						}
						return isAllowed;
				}
				// With no required type set, every Vehicle-tagged collider counts.
				return true;
		}

		void OnTriggerExit (Collider other)
		{
				if (other.tag == "Vehicle" && IsCountedVehicle (other)) {
						triggerCounter--;
						// Dropping below four stops timing and empties the HUD bar, drawn as 0 of
						// a fixed 5 rather than of timeRequiredForParkingStay.
						if (triggerCounter < 4) {						
								isVehicleStayInParking = false;
								if (mHUD != null) {
										mHUD.FilledParkingSprite (0, 5);
								} else {
										mHUD = GameObject.FindGameObjectWithTag ("HUD").GetComponent<HUD> ();
										mHUD.FilledParkingSprite (0, 5);
								}
						}
				}
		}

		void OnTriggerStay (Collider other)
		{
				// This runs once per overlapping counted Vehicle collider each physics step, and
				// each call adds that step's time.
				if (isVehicleStayInParking && other.tag == "Vehicle" && IsCountedVehicle (other)) {
						// Inside OnTriggerStay, Time.deltaTime is the physics step. With four
						// colliders and a 0.02 s step, the time grows by 0.08 per step, so the
						// default 5.0 is reached after 63 steps, about 1.26 s.
						currentStayTime += Time.deltaTime;
						if (mHUD != null) {
								mHUD.FilledParkingSprite (currentStayTime, timeRequiredForParkingStay);
						} else {
								mHUD = GameObject.FindGameObjectWithTag ("HUD").GetComponent<HUD> ();
								mHUD.FilledParkingSprite (currentStayTime, timeRequiredForParkingStay);
						}
						if (currentStayTime >= timeRequiredForParkingStay) {
								isVehicleStayInParking = false;
								// The collider's grandparent is treated as the vehicle root and
								// turned to the lot's yaw plus 180, keeping the lot's x and z
								// angles. The collider therefore needs two ancestors.
								other.transform.parent.parent.transform.eulerAngles = new Vector3 (
										transform.eulerAngles.x,
										transform.eulerAngles.y + 180,
										transform.eulerAngles.z
								);
								GetComponent<bl_MiniMapItem> ().DestroyItem (true);
								// Clearing isVehicleStayInParking first blocks later stay calls in
								// the same step. Destroying every BoxCollider on the lot then
								// stops trigger calls altogether, so completion runs once.
								BoxCollider[] interactableColliders = GetComponents<BoxCollider> ();
								for (int i = 0; i < interactableColliders.Length; i++) {
										Destroy (interactableColliders [i]);
								}
								foreach (Transform child in transform) {
										child.gameObject.SetActive (false);
								}								
								StartPassengerWalkingIntoTheVehicle (other.transform);
						}
				}
		}

		/// <summary>
		/// Queues the dialog with a delay of 5, then destroys the lot, so no later trigger or
		/// counter calls reach it.
		/// </summary>
		public void StartPassengerWalkingIntoTheVehicle (Transform bus)
		{				
				mHUD.showLevelCompleteDialogWithDelay (5);
				Destroy (this.gameObject);
		}

		private IEnumerator StartPassengerGoingInsideTheVehicle (VehicleController vehicle, Transform bus)
		{
				yield return new WaitForSeconds (0.0001f);
				if (passengersUp != null && passengersUp.Length > 0) {
						vehicle.GetComponent<Rigidbody> ().isKinematic = true;
						for (int t = 0; t < passengersUp.Length; t++) {
								passengersUp [t].GetComponent<Animator> ().SetBool ("isIdle", false);
								passengersUp [t].GetComponent<Animator> ().SetTrigger ("MoveState");
								passengersUp [t].GetComponent<Animator> ().SetBool ("isWalking", true);
						}
						for (int i = 0; i < passengersUp.Length; i++) {						
								passengersUp [i].transform.parent = bus;
								passengersUp [i].GetComponent<splineMove> ().SetPath (vehicle.getInSideTheVehiclePath ());
								passengersUp [i].GetComponent<CapsuleCollider> ().enabled = false;
								passengersUp [i].GetComponent<splineMove> ().enabled = true;						
								passengersUp [i].GetComponent<Animator> ().SetBool ("isWalking", true);
								passengersUp [i].GetComponent<Animator> ().SetTrigger ("MoveState");
								passengersUp [i].GetComponent<Animator> ().SetBool ("isIdle", false);
								yield return new WaitForSeconds (Random.Range (0, 2.5f));									
						}
				}
		}

		private IEnumerator StartPassengerGoingOutsideTheVehicle (VehicleController vehicle, Transform bus)
		{
				yield return new WaitForSeconds (0.0001f);
				if (passengersDown != null && passengersDown.Length > 0) {
						vehicle.GetComponent<Rigidbody> ().isKinematic = true;

						for (int i = 0; i < passengersDown.Length; i++) {
								passengersDown [i].transform.parent = vehicle.transform.parent;
								passengersDown [i].GetComponent<splineMove> ().reverse = true;
								passengersDown [i].GetComponent<splineMove> ().StartMove ();
								passengersDown [i].GetComponent<Animator> ().SetBool ("isWalking", true);
								passengersDown [i].GetComponent<Animator> ().SetTrigger ("MoveState");
								passengersDown [i].GetComponent<Animator> ().SetBool ("isSitting", false);		
								yield return new WaitForSeconds (Random.Range (0, 2.5f));									
						}
				}
		}

		/// <summary>
		/// Once every entry in passengersUp is counted, their local rotations are zeroed. The door
		/// closes only if passengersDown is null or also fully counted. passengersUp must be
		/// non-null here, and because the test is ==, only the call that reaches the exact length
		/// acts.
		/// </summary>
		public void IncreaseUpCounter ()
		{
				upCounter++;
				if (upCounter == passengersUp.Length) {
						foreach (GameObject passanger in passengersUp) {
								passanger.transform.localEulerAngles = new Vector3 (0, 0, 0);
						}
						if (passengersDown != null) {
								if (passengersDown.Length == downCounter) {
										CloseDoor ();
								}
						} else {
								CloseDoor ();
						}
				}
		}

		/// <summary>
		/// Closes the door when passengersUp is null or its count is also complete. passengersDown
		/// must be non-null here, and only the call that hits its exact length can close the door.
		/// </summary>
		public void IncreaseDownCounter ()
		{
				downCounter++;
				if (downCounter == passengersDown.Length) {
						if (passengersUp != null) {
								if (passengersUp.Length == upCounter) {
										CloseDoor ();
								}
						} else {
								CloseDoor ();
						}
				}
		}

		/// <summary>
		/// Hands off to the next lot by activating it and hiding this one. When no next lot is set,
		/// it ends the level with the dialog after a delay of 5.
		/// </summary>
		void CloseDoor ()
		{		
				if (nextParkingLot != null) {
						nextParkingLot.SetActive (true);
						gameObject.SetActive (false);
				} else {
						mHUD.showLevelCompleteDialogWithDelay (5);
				}
		}
}
