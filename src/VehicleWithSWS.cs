/*
 * Moves a traffic vehicle along its spline path and halts it behind others. A trigger tagged
 * Vehicle or VehicleTraffic pauses movement and the wheel animators, and leaving it schedules a
 * resume after a random delay. The trigger handlers and the delayed coroutine share
 * isVehicleStopped, and a VehicleTraffic blocker that stays five seconds sends the vehicle back to
 * its start waypoint.
 */
using UnityEngine;
using System.Collections;
using SWS;

public class VehicleWithSWS : MonoBehaviour {

    public Transform[] wheels;
    public float vehicleMaxSpeed = 10f;
    private splineMove mSplineMove;
    private bool isVehicleStopped;
    private float stayTime;
	// Use this for initialization
	void Start () {
        mSplineMove = GetComponent<splineMove>();
        mSplineMove.speed = 15f;
        // The vehicle begins at the path's start waypoint, the same spot ResetVehicleAgain returns
        // it to.
        transform.position = mSplineMove.pathContainer.GetComponent<PathManager>().waypoints[mSplineMove.startPoint].position;
	}
    private void WheelsMovements(bool isWheelMove)
    {
        foreach (Transform obj in wheels)
        {
            obj.GetComponent<Animator>().enabled = isWheelMove;
        }
    }

    void OnTriggerEnter(Collider collider)
    {
        if (!isVehicleStopped)
        {
            if (collider.tag == "Vehicle" || collider.tag == "VehicleTraffic")
            {
                isVehicleStopped = true;
                mSplineMove.Pause();
                WheelsMovements(false);
                stayTime = 0;
            }
        }
    }
    void OnTriggerExit(Collider collider)
    {
        if (isVehicleStopped)
        {
            if (collider.tag == "Vehicle" || collider.tag == "VehicleTraffic" )
            {
                isVehicleStopped = false;
                StartCoroutine(VehicleStartAgain());
                stayTime = 0;
            }
        }
    }

    void OnTriggerStay(Collider collider)
    {
        /// <summary>
        /// Trường hợp nếu OnTriggerExit không chạy hoặc bị miss nếu lần khóa trước đã bị reset .
        /// </summary>
        if (!isVehicleStopped)
        {
            isVehicleStopped = false;
            StartCoroutine(VehicleStartAgain());
        }
        else if (isVehicleStopped && collider.tag == "VehicleTraffic")
        {
            // OnTriggerStay runs once per physics step for each overlapping collider, so two
            // VehicleTraffic colliders reach 5 twice as fast; colliders tagged Vehicle never start
            // the reset.
            stayTime += Time.deltaTime;
            if(stayTime >= 5)
            {
                isVehicleStopped = false;
                ResetVehicleAgain();
            }
        }
    }

    IEnumerator VehicleStartAgain()
    {
        yield return new WaitForSeconds(Random.Range(5f, 15f));
        // The flag is checked again after the 5 to 15 second wait, so a new stop during the delay
        // keeps the vehicle paused.
        if (!isVehicleStopped)
        {
            mSplineMove.Resume();
            WheelsMovements(true);
        }
    }
    private void ResetVehicleAgain()
    {
        transform.position = mSplineMove.pathContainer.GetComponent<PathManager>().waypoints[mSplineMove.startPoint].position;
        mSplineMove.Resume();
        WheelsMovements(true);
    }
}
