/*
 * Traffic states numbered from one: Wait is 2, Stop is 3.
 */
using UnityEngine;

public enum TrafficMode { Go = 1, Wait, Stop }
