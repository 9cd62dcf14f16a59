/*
 * Stages of a player mounting, riding and leaving a bike.
 */
using UnityEngine;

public enum PlayerBikeStatus{
	Idle,
	GettingOn,
	Sit,
	GettingOff
}
