// Stand-in for the car physics kit the game drives its vehicles with: the components the scripts
// switch on and off, and the fields and calls they use. They drive nothing.
using UnityEngine;

public class VehicleControl : MonoBehaviour
{
	public float speed;
	public static bool isParked;
}

public class VehicleGUI : MonoBehaviour
{
}

public class VehicleDamage : MonoBehaviour
{
}

public class CarController : MonoBehaviour
{
	public bool braking;

	public void Default()
	{
		braking = false;
	}

	public void ApplyBreaks()
	{
		braking = true;
	}
}
