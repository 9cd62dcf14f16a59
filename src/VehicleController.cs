/*
 * Controls a vehicle's body texture, door animations and entrance paths. Start makes one occupancy
 * flag per entrance path and picks the texture by the current vehicle index. The door methods swap
 * door animator controllers, and getInSideTheVehiclePath returns a random free path, marking it
 * taken.
 */
using UnityEngine;
using SWS;

public class VehicleController : MonoBehaviour {

    public Texture[] vehicleBodyTxtr;
    public Material vehicleBodyMtr;
    public RuntimeAnimatorController[] doorOpenCloseAnimatior;
    public GameObject[] doors;

    public Transform vehicleEneterencePaths;
    public Transform passengerDirection;
    /// <summary>
    /// One flag per entrance path; set when a path is handed out and never cleared in this class.
    /// </summary>
    private bool[] ocupiedSeatList;
    private int randIndex;
	// Use this for initialization
	void Start () {
        ocupiedSeatList = new bool[vehicleEneterencePaths.childCount];
        vehicleBodyMtr.mainTexture = vehicleBodyTxtr[GameContants.currentVehicle];
	}

   public void OpenDoors()
    {
        if (doors != null)
        {
            for (int i = 0; i < doors.Length;i++ )
            {
                // The first half of the doors uses controller 0 and the rest use controller 1;
                // with 5 doors, 5/2 is 2, so doors 0-1 get the first and doors 2-4 the second.
                if (i < doors.Length / 2)
                {
                    doors[i].GetComponent<Animator>().runtimeAnimatorController = doorOpenCloseAnimatior[0];
                }
                else
                {
                    doors[i].GetComponent<Animator>().runtimeAnimatorController = doorOpenCloseAnimatior[1];
                }

                doors[i].GetComponent<Animator>().enabled = true;
            }
        }
    }

    /// <summary>
    /// Uses the same half split as OpenDoors, but with controllers 2 and 3.
    /// </summary>
    public void CloseDoors()
    {
        if (doors != null)
        {
            for (int i = 0; i < doors.Length; i++)
            {
                if (i < doors.Length / 2)
                {
                    doors[i].GetComponent<Animator>().runtimeAnimatorController = doorOpenCloseAnimatior[2];
                }
                else
                {
                    doors[i].GetComponent<Animator>().runtimeAnimatorController = doorOpenCloseAnimatior[3];
                }

                doors[i].GetComponent<Animator>().enabled = true;
            }
        }
    }

    public PathManager getInSideTheVehiclePath()
    {
        while (true)
        {
            // Integer Random.Range excludes 100000, and the modulo turns the roll into a child
            // index; for example, 41 % 3 is 2. Callers need at least one free seat left, because
            // only finding one ends the loop.
            randIndex = Random.Range(0, 100000) % vehicleEneterencePaths.childCount;
            if (!ocupiedSeatList[randIndex])
            {
                ocupiedSeatList[randIndex] = true;
                break;
            }
        }
       
        return vehicleEneterencePaths.GetChild(randIndex).GetComponent<PathManager>();
    }
}
