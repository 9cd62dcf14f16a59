/*
 * Small shared enums; WayMove starts at one, so Right is 2.
 */
using UnityEngine;

public enum GizmoShape { Cube, Sphere }

public enum ItemEffect { Pulsing, Fade, None }

public enum WayMove { Center = 1, Right, Left }

public enum VehicleStatus { EmptyOff, EmptyOn, AI, Player }
