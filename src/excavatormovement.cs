/*
 * Runs the digging step: a click on the joystick sprite plays the dig animation, counts a pick and
 * sets status, so that Update swings the excavator body and fills the dumper. After the
 * animation's length, SwitchVehicle resets the joystick. Once the count reaches the scene's
 * howManyTimesPick, it shows the dumper arrow, hides the joystick and tells the main camera's
 * VehicleController to hand control to the dumper; otherwise it shows the fill-again text.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class excavatormovement : MonoBehaviour
{
    /// <summary>
    /// Indexed by the loaded scene's build index, so a scene index past these 18 entries throws in
    /// Start.
    /// </summary>
    private int[] pickTimesPerScene = new int[] { 0, 0, 0, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1 };
	private bool status;
	private bool isjoystickup;
	private float yamount;
	private RaycastHit hit;
	private RaycastHit hit2;
	public Camera hcamera;
	private Ray ray; 
	public GameObject excavatorinsand;
	public GameObject sandindumper;
	public GameObject excavatorbody;
	public GameObject joystick;
	public GameObject sandpar;
	public GameObject dumperArrow;
	public Sprite joyForward;
	public Sprite joyReverse;
	public GameObject fillAgainTextMesh;
	private Vector3 fillAgainTextMeshPos;
	public int howManyTimesPick;
	private int Counter;
	private bool dumped;
	private bool isJoyStickPressed;

	void Start ()
	{
		if (sandpar) {
			sandpar.SetActive(false);
		}
	    howManyTimesPick = pickTimesPerScene[Application.loadedLevel]; 
		fillAgainTextMeshPos = fillAgainTextMesh.transform.localPosition;
		
		yamount = 0;
		isjoystickup = true;
		dumped = false;
	}
	
	void Update ()
	{
		// While status is set, yamount rises 0.005 per frame and the body turns by that growing
		// angle, until it passes 0.69 after about 139 frames. Then status clears and the block
		// below unwinds the turn with falling steps.
		if (status && yamount <= 0.7f) {
			excavatorinsand.SetActive (true);
			
			yamount = yamount + 0.005f;
			if (yamount > 0.69) {
				if (Counter > 1 && !dumped) {
					sandindumper.transform.localScale = new Vector3 (sandindumper.transform.localScale.x, sandindumper.transform.localScale.y+0.5f, sandindumper.transform.localScale.z);
					dumped = true;
				}
				
				Debug.Log (yamount);
				status = false;
				excavatorinsand.SetActive (false);
				sandindumper.SetActive (true);
			}
			excavatorbody.transform.Rotate (0, yamount, 0);
		}

		if (!status && yamount >= 0) {
			yamount = yamount - 0.005f;
			excavatorbody.transform.Rotate (0, -yamount, 0);
		}
		ray = hcamera.ScreenPointToRay (Input.mousePosition);

		// isJoyStickPressed blocks further clicks until SwitchVehicle clears it after the
		// animation.
		if (Physics.Raycast (ray, out hit) && Input.GetMouseButtonDown (0) && hit.collider.gameObject == joystick && isJoyStickPressed == false) {
			fillAgainTextMesh.transform.localPosition = fillAgainTextMeshPos;
			fillAgainTextMesh.SetActive (false);
			Debug.Log ("new " + hit.collider.gameObject.name);
			status = !status;
			hit.collider.gameObject.GetComponent<SpriteRenderer> ().sprite = joyReverse;
			isjoystickup = !isjoystickup;
			isJoyStickPressed = true;
			GetComponent<Animation>().Play("Take 001");
			Counter++;
			StartCoroutine("SwitchVehicle",GetComponent<Animation>()["Take 001"].length);
		}
	}
	IEnumerator SwitchVehicle(float t)
	{
	    yield  return new WaitForSeconds (t);
		isJoyStickPressed = false;
		joystick.GetComponent<SpriteRenderer>().sprite = joyForward;
		if(Counter == howManyTimesPick)
		{
			dumperArrow.SetActive(true);
			joystick.SetActive(false);
			GameObject.FindWithTag("MainCamera").SendMessageUpwards("ControlSwitch");


			GameObject.FindWithTag("MainCamera").GetComponent<VehicleController> ().ChangeCar (); 
			Debug.Log("Car Change");
			dumped = true;
		}
		else
		{
			fillAgainTextMesh.SetActive(true);
			dumped = false;

		}

	}
}
