using UnityEngine;

/// <summary>
/// Makes the player leave a car on the mobile control scheme only.
/// </summary>
public class EnterExitHandler : MonoBehaviour
{
	private RCC_EnterExitCar rcc_car;
	public GameObject playerRefrence;

	// Use this for initialization
	void Start ()
	{}

	// Update is called once per frame
	void Update ()
	{}

	public void GetOutFromCar(){
		rcc_car = playerRefrence.GetComponent<RCC_EnterExitCar> ();
		if (RCC_Settings.Instance.controllerType == RCC_Settings.ControllerType.Mobile) {			
			rcc_car.GetOut ();
			// Clears the enter/exit state after GetOut so the next enter starts fresh.
			rcc_car.opened = false;
			rcc_car.temp = false;
		}
	}
}
