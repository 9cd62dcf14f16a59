// Stand-in for the Realistic Car Controller asset (not the asset's code): its settings object, with
// the mobile controller type by default as on this mobile game, and the driver's enter/exit part,
// whose GetOut only logs that the driver got out. Nothing is driven.
using UnityEngine;

public class RCC_Settings
{
    public enum ControllerType
    {
        Keyboard,
        Mobile
    }

    public static RCC_Settings instance = new RCC_Settings();

    public static RCC_Settings Instance => instance;

    public ControllerType controllerType = ControllerType.Mobile;
    public bool useSteeringWheelForSteering;
    public bool useAccelerometerForSteering;
}

public class RCC_EnterExitCar : MonoBehaviour
{
    public bool opened;
    public bool temp;

    public void GetOut()
    {
        Debug.Log("RCC_EnterExitCar: the driver got out of the car");
    }
}
