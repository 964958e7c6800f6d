/*
 * Moves the camera behind the cameraSwitchView transform chosen by the static cameraSwitch index,
 * damping yaw and height in LateUpdate. CameraSwitch, also bound to the C key, cycles that index,
 * and view 1 shows the Dashboard after a short delay when the current target is tagged train. Once
 * ControlSwitch sets switchControl, Update refills the three views each frame from the children of
 * targets[0]'s second child.
 */
using UnityEngine;
using System.Collections;

public class SmoothFollow : MonoBehaviour
{

	public float distance = 10.0f;
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	private Transform target;
	public Transform[] targets;
	public float rotationDamping = 3.0f;
	public CarGamePlay carPlayScript;
	public static int cameraSwitch;
	public float X;
	public float Y;
	public Transform[] cameraSwitchView;

	public GameObject Dashboard;
	public GameObject pakedTrain;
	public static bool switchControl;

	void Start ()
	{
		cameraSwitch = 0;
		switchControl = false;
	}
	
	void Update ()
	{
		Debug.Log ("Switch control " + switchControl);
		if (Input.GetKeyDown (KeyCode.C)) {
			CameraSwitch ();
		}
		if (switchControl) {
			Transform shiftTrain = targets [0];
			cameraSwitchView [0] = shiftTrain.GetChild (1).GetChild (0);
			cameraSwitchView [1] = shiftTrain.GetChild (1).GetChild (1);
			cameraSwitchView [2] = shiftTrain.GetChild (1).GetChild (2);
		}
		// Selects the view whose index equals cameraSwitch; if cameraSwitch is out of range,
		// target keeps its previous value.
		for (int i = 0; i < cameraSwitchView.Length; i++) {
			if (i == cameraSwitch) {
				target = cameraSwitchView [i];
			}
		}
	}
	IEnumerator DashboardDelay(float timeDelay)
	{

		yield return new WaitForSeconds(timeDelay);
		// Rechecked after the wait so that switching away from view 1 during the delay leaves the
		// dashboard hidden.
		if(cameraSwitch == 1)
		{
			Dashboard.SetActive(true);
		}

	}
	public void CameraSwitch ()
	{
		
		cameraSwitch += 1;

		if (cameraSwitch == cameraSwitchView.Length) {
			cameraSwitch = 0;
		}
		if (cameraSwitch == 1) {
			// target is still the view chosen in the last Update, since the new index only takes
			// effect next frame.
			if(target.tag == "train")
			{
				StartCoroutine(DashboardDelay(1.05f));
			}
		} else {
			Dashboard.SetActive (false);
		}
	}


	public void ControlSwitch()
	{
		switchControl = true;
	}

	void LateUpdate ()
	{
		if (!target)
			return;

		// Calculate the current rotation angles
		float wantedRotationAngle = target.eulerAngles.y + X;
		float wantedHeight = target.position.y + height;

		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;

		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

		// Damp the height
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		// Convert the angle into a rotation
		var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		
		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		transform.position = target.position;
		transform.position -= currentRotation * Vector3.forward * distance;

		// Set the height of the camera
		transform.position = new Vector3 (transform.position.x, currentHeight, transform.position.z);
		
		// Always look at the target
		transform.LookAt (target);

	}
}
