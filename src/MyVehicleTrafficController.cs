/*
 * Recycles the child vehicles of this transform around currentVehicle. A self-restarting coroutine
 * takes each child farther than distanceBWFootPathTrafficAndVehicle and places it at a random
 * point in one of four diagonal quadrants around the vehicle. When the child ends up above ground
 * level, the coroutine points it at its first child and routes its NavMeshAgent there. LateUpdate
 * shifts every child slightly each frame.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.AI;

public class MyVehicleTrafficController : MonoBehaviour
{
		public Transform currentVehicle;
		public float DelayForFootPathTraffic = 5.0f,  distanceBWFootPathTrafficAndVehicle = 20.0f;		
		/// <summary>
		/// Created from DelayForFootPathTraffic in Start; later edits to that field do not change
		/// the wait.
		/// </summary>
		WaitForSeconds footPathDelay;	
		private Vector3 trafficDumyPath = new Vector3(0, 0, 0);
		private WaitForSeconds tempDelay = new WaitForSeconds(0.15f);
	
		void Start ()
		{
		
				footPathDelay = new WaitForSeconds (DelayForFootPathTraffic);
				StartCoroutine (ManageFootPathTraffic ());
		}

		void Update ()
		{
		}

		private IEnumerator ManageFootPathTraffic ()
		{
				foreach (Transform traffic in transform) {
						if (Vector3.Distance (traffic.position, currentVehicle.position) > distanceBWFootPathTrafficAndVehicle) {
								traffic.gameObject.SetActive (false);
								// The agent is off while the position is set directly.
								traffic.GetComponent<NavMeshAgent> ().enabled = false;
								// Gives a uniform choice of 0 to 3, since 100000 is a multiple of
								// 4; the case decides the signs of the x and z offsets.
								switch (Random.Range (0, 100000) % 4) {				
								case 0:				
										// Offsets on x and z each fall between 10 and distance - 1
										// (10 to 19 at the default of 20); y is -100.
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
								// The heading comes from LookAt toward the first child rather than
								// from one shared yaw, so each vehicle faces its own target.
								if (traffic.position.y > 0) {																
										traffic.GetComponent<NavMeshAgent> ().SetDestination (traffic.GetChild (0).position);
										traffic.LookAt (traffic.GetChild (0));
								}
								// Waits 0.15 s between relocations within one pass.
								yield return tempDelay;						
						}
				}
				yield return footPathDelay;
				// After the full pass and the delay, a new coroutine instance takes over and this
				// one ends.
				StartCoroutine (ManageFootPathTraffic ());
		}

		void LateUpdate ()
		{
				foreach (Transform traffic in transform) {
		
						// Every child drifts 0.5 units per second on each local axis, whether or
						// not it was moved.
						traffic.Translate (Vector3.one * 0.5f * Time.deltaTime);
				}
		}
}
