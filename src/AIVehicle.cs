using UnityEngine;

/// <summary>
/// A vehicle of the town's traffic; the parking lot reads its type.
/// </summary>
public class AIVehicle : MonoBehaviour {

	public enum VehicleType {
		AISimpleCar,
		van,
		taxi,
		policecar,
		policeMotorcycle
	}

	public VehicleType currentVehicleType;
}
