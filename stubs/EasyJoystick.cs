// Stand-in for the touch joystick package: the transforms a stick steers. It reads no touches.
using UnityEngine;

public class EasyJoystick : MonoBehaviour
{
	public Transform XAxisTransform;
	public Transform YAxisTransform;
}
