/*
 * Keeps the child objects of this transform, each carrying a NavMeshAgent, circulating near
 * currentVehicle. A repeating coroutine moves any child farther than
 * distanceBWFootPathTrafficAndVehicle to a random spot around the vehicle and sends it toward its
 * own first child. Meanwhile, LateUpdate nudges every child each frame.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.AI;

public class MyTrafficController : MonoBehaviour
{

		public Transform currentVehicle;
		public float DelayForFootPathTraffic = 5.0f,  distanceBWFootPathTrafficAndVehicle = 20.0f;		
		/// <summary>
		/// Built in Start from DelayForFootPathTraffic, so changing that field later does not alter
		/// the pause between passes.
		/// </summary>
		WaitForSeconds footPathDelay;
		private Vector3 trafficDumyPath = new Vector3(0, 0, 0), pathRotation;
		private WaitForSeconds tempDelay = new WaitForSeconds(0.15f);
	
		void Start ()
		{
		
				footPathDelay = new WaitForSeconds (DelayForFootPathTraffic);
				StartCoroutine (ManageFootPathTraffic ());
		}

		private IEnumerator ManageFootPathTraffic ()
		{
				// Computed once per pass, so every child relocated in that pass gets the same
				// heading: the vehicle's yaw plus 75 degrees.
				pathRotation = new Vector3 (0.0f, currentVehicle.localEulerAngles.y + 75.0f, 0.0f);
				foreach (Transform traffic in transform) {
						if (Vector3.Distance (traffic.position, currentVehicle.position) > distanceBWFootPathTrafficAndVehicle) {
								traffic.gameObject.SetActive (false);
								// The object and its agent stay off while the position is written
								// directly, and both are turned back on afterward.
								traffic.GetComponent<NavMeshAgent> ().enabled = false;
								// Random.Range(0, 100000) yields 0 to 99999. Since 100000 divides
								// by 4, each of the four diagonal quadrants around the vehicle is
								// equally likely.
								switch (Random.Range (0, 100000) % 4) {				
								case 0:				
										// Each of the x and z offsets falls between 10 and
										// distance - 1, which is 10 to 19 at the default of 20; y
										// is set to -100.
										traffic.position = new Vector3 (
												currentVehicle.position.x + Random.Range (10.0f, distanceBWFootPathTrafficAndVehicle - 1),
				                                                                             -100f,
												currentVehicle.position.z + Random.Range (10.0f, distanceBWFootPathTrafficAndVehicle - 1)
										);
										break;
								case 1:	
										traffic.position = new Vector3 (
												currentVehicle.position.x - Random.Range (10.0f, distanceBWFootPathTrafficAndVehicle - 1),
							                                                                -100f,
												currentVehicle.position.z - Random.Range (10.0f, distanceBWFootPathTrafficAndVehicle - 1)
										);
										break;
								case 2:	
										traffic.position = new Vector3 (
												currentVehicle.position.x - Random.Range (10.0f, distanceBWFootPathTrafficAndVehicle - 1),
							                                                                -100f,
												currentVehicle.position.z + Random.Range (10.0f, distanceBWFootPathTrafficAndVehicle - 1)
										);
										break;

								case 3:	
										traffic.position = new Vector3 (
												currentVehicle.position.x + Random.Range (10.0f, distanceBWFootPathTrafficAndVehicle - 1),
				                                                                          -100f,
												currentVehicle.position.z - Random.Range (10.0f, distanceBWFootPathTrafficAndVehicle - 1)
										);
										break;
								}
		
								traffic.GetComponent<NavMeshAgent> ().enabled = true;
								traffic.gameObject.SetActive (true);
								// Heading and destination are set only when y is above zero after
								// re-enabling. The destination is the child's own first child, so
								// every traffic child needs one.
								if (traffic.position.y > 0) {						
										traffic.localEulerAngles = pathRotation;
										traffic.GetComponent<NavMeshAgent> ().SetDestination (traffic.GetChild (0).position);
								}
								// Waits 0.15 s after each relocation, spreading one pass over
								// several frames.
								yield return tempDelay;
						}
				}
				yield return footPathDelay;
				// The pass ends by starting a fresh coroutine after the delay and then finishing
				// itself, so one loop runs at a time.
				StartCoroutine (ManageFootPathTraffic ());
		}

		void LateUpdate ()
		{
				foreach (Transform traffic in transform) {
		
						// Every child, active or not, moves 0.5 units per second along each of its
						// local axes.
						traffic.Translate (Vector3.one * 0.5f * Time.deltaTime);
				}
		}
}
