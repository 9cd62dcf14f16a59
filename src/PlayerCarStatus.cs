/*
 * Stages of a player entering, sitting in and leaving a car.
 */
using UnityEngine;

public enum PlayerCarStatus{
	Idle,
	OpenDoor,
	inCar,
	RollDoor,
	Sit,
	OutCar,
    CloseDoor
}
