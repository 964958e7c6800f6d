/*
 * Walks an object along the waypoints in targertArray, moving on to the next one once within 1
 * unit and wrapping to the first after the last. The object's tag picks an ending. A
 * RidingPassengers object is destroyed on reaching a waypoint. A LastRidingPassenger re-enables
 * the camera's SmoothFollow and GameSetup, the dialogues and the controls after a full lap. A
 * LastAligningPassenger sets GameSetup.isLevelFinish.
 */
using UnityEngine;

public class MoveTowards : MonoBehaviour
{
	public float moveSpeed = 5.0f;
	public float damping = 6.0f;
	public float gravity = 6.0f;
	private Transform target;
	public Transform[] targertArray;
	/// <summary>
	/// This walker's own waypoint index; Start sets it to 0.
	/// </summary>
	private int pointCount;
	public int maxPointCount;
	private float distance;
	public bool isMove;
	private Animation characterAnimation;
	public GameObject MainCamera;
	public GameObject ActionCamera;
	public GameObject Dialogues;
	public GameObject Controls;
	void Start ()
	{
		isMove = true;
		pointCount = 0;	
		characterAnimation = GetComponent<Animation> ();
		Time.timeScale = 1.0f;
	}

	void Update ()
	{
		target = targertArray [pointCount];
		distance = Vector3.Distance (transform.position, target.position);
		if (distance < 1.0f) {
			pointCount++;
			if (gameObject.tag == "RidingPassengers") {
				Destroy (gameObject);
			}
		}
		// This check comes after the increment so the next frame never reads past the array: with
		// 4 points, reaching the last makes pointCount 4, and it wraps to 0 here.
		if (pointCount == targertArray.Length) {
			pointCount = 0;
			if (gameObject.tag == "LastRidingPassenger") {
				Debug.Log ("Passenegers are rided");
				MainCamera.GetComponent<SmoothFollow> ().enabled = true;
				MainCamera.GetComponent<GameSetup> ().enabled = true;
				Dialogues.SetActive (true);
				Controls.SetActive (true);
				Destroy (gameObject);
			} else if (gameObject.tag == "LastAligningPassenger") {
				Debug.Log ("Finishde");
				GameObject.Find("MainCamera").GetComponent<GameSetup>().isLevelFinish = true;
				Destroy (gameObject);
			}
		
			
		}
		if (isMove) {
			Quaternion rotation = Quaternion.LookRotation (target.position - transform.position);
			transform.rotation = Quaternion.Slerp (transform.rotation, rotation, Time.deltaTime * damping);

			transform.position = Vector3.MoveTowards (transform.position, target.position, moveSpeed * Time.deltaTime);
			transform.LookAt (transform.position);
		}
	}
}
