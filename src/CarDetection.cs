/*
 * Handles one parking spot trigger. When a car-tagged object or one named FrontTrain stays inside,
 * OnTriggerStay shows the parked model, stops the vehicle, turns off its scripts, freezes its
 * rigidbodies and starts IncrementDelay. One second later IncrementDelay either hands control to
 * actualTrain (car case) or starts the prisoner sequence under ActionCamera (train case). It then
 * turns on the next entry of parkings and deactivates this trigger. The static parkingCounter,
 * isCarparked and parked fields are shared by every instance and reset in Start.
 */
#pragma warning disable 0219
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using UnityEngine.UI;

public class CarDetection : MonoBehaviour 
{

	public CarGamePlay carPlayScript;
	int reachCount;
	AudioSource audioSource;

	public AudioClip carParkedAudio;
	public GameObject popUp;

	public GameObject AligningPrisoners;
	public GameObject MainCamera;
	public GameObject ActionCamera;
	public GameObject ParkingPoint;
	public GameObject parkedTrain;
	public GameObject parkedTrain2;
	public GameObject actualTrain;
	public bool canPark;

	public bool displayParkText;
	public TextMesh parkingText;

	public  int maxParkingPoints;
	public static bool isCarparked;
	public static bool parked;

	public GameObject[] GamePlayObjects;
	public GameObject[] parkings;
	public GameObject[] parkedTrains;
	public Slider trainSlider;
	public static int parkingCounter;
	public Text levelIns;
	bool leveldisplayed;


	// Use this for initialization
	void Start ()
	{
		// The audio source is optional, so it is only cached when one is attached.
		if(GetComponent<AudioSource>())
		{
			audioSource = GetComponent<AudioSource>();
		}
		canPark = false;
		isCarparked = false;
		displayParkText = true;
		parked = false;
		// Start resets the static counter, so every instance of this script sets it back to 0 when
		// it starts.
		parkingCounter = 0;

		leveldisplayed = false;
	}
	
	// Update is called once per frame
	void Update () 
	{

	}


	void OnTriggerEnter(Collider colInfo)
	{

		Debug.Log("tarin 2 entered");
		// parkedTrain2 is optional and is only shown when the train's front enters.
		if(parkedTrain2 != null && colInfo.gameObject.name == "FrontTrain")
		{
			Debug.Log("tarin 2 entered");
			Debug.Log("tarin 2 active");
			parkedTrain2.SetActive(true);
			
		}
	}

	void OnTriggerStay(Collider colInfo)
	{
		if(colInfo.gameObject.tag == "car" || colInfo.gameObject.name == "FrontTrain")
		{
			Debug.Log("Parking");
			VehicleControl.isParked = true;
			if(VehicleControl.isParked)
			{
				Debug.Log("Parked");
				VehicleControl.isParked = false;
				displayParkText = false;
				parkedTrain.SetActive(true);
				
				Debug.Log("pARKING cOUNTER"+parkingCounter);
				trainSlider.value = 1;

				{
					parked = true;
					colInfo.gameObject.GetComponent<VehicleControl>().speed = 0.0f;
					colInfo.gameObject.GetComponent<VehicleControl>().enabled = false;
					colInfo.gameObject.GetComponent<VehicleGUI>().enabled = false;
					colInfo.gameObject.GetComponent<VehicleDamage>().enabled = false;
					// Only FrontTrain has its CarDamage turned off here; a car-tagged object keeps
					// its own.
					if(colInfo.gameObject.tag != "car" )
					{
						colInfo.gameObject.GetComponent<CarDamage>().enabled = false;
					}
					if(colInfo.gameObject.tag == "car")
					{
						colInfo.gameObject.GetComponent<Rigidbody>().isKinematic = true;
						foreach(GameObject playObject in GamePlayObjects)
						{
							playObject.SetActive(false);
						}
						// The car is expected to have a child named Arrow.
						colInfo.transform.FindChild("Arrow").gameObject.SetActive(false);
						
						StartCoroutine(IncrementDelay(1,colInfo.gameObject));
					}

					if(colInfo.gameObject.name == "FrontTrain")
					{

						// These lines expect the parent to have child 0 and child 1, each with a
						// child of its own, plus a second child under child 1. The first
						// grandchildren are hidden, and every listed rigidbody is made kinematic
						// so the train stops moving.
						colInfo.gameObject.transform.parent.GetChild(0).GetChild(0).gameObject.SetActive(false);
						colInfo.gameObject.transform.parent.GetChild(1).GetChild(0).gameObject.SetActive(false);
						colInfo.gameObject.transform.parent.GetChild(0).gameObject.GetComponent<Rigidbody>().isKinematic = true;
						colInfo.gameObject.transform.parent.GetChild(1).gameObject.GetComponent<Rigidbody>().isKinematic = true;
						colInfo.gameObject.transform.parent.GetChild(1).GetChild(1).gameObject.GetComponent<Rigidbody>().isKinematic = true;
						colInfo.gameObject.transform.parent.GetComponent<AudioSource>().enabled = false;
						
						StartCoroutine(IncrementDelay(1,colInfo.gameObject));
					}
				}
			}

		}

	}

	void OnTriggerExit(Collider colInfo)
	{
		if(colInfo.gameObject.tag == "car")
		{
			canPark = false;

		}
		// The text is cleared on every exit, whatever object leaves, so parkingText must be
		// assigned.
		parkingText.text = string.Empty;
	}

	IEnumerator IncrementDelay(float time, GameObject collidingObject)
	{
		yield return new WaitForSeconds(time);

	// levelIns is optional; the Unity null check skips it when it is not assigned.
	if(levelIns )
		{
			levelIns.text = string.Empty;
		}

		if(collidingObject.tag == "car")
		{
			parkedTrain.SetActive(false);
			actualTrain.SetActive(true);
			actualTrain.transform.GetChild(0).gameObject.GetComponent<VehicleControl>().enabled = true;
			actualTrain.transform.GetChild(0).gameObject.GetComponent<VehicleGUI>().enabled = true;
			actualTrain.transform.GetChild(0).gameObject.GetComponent<VehicleDamage>().enabled = true;
			actualTrain.transform.GetChild(0).gameObject.GetComponent<CarDamage>().enabled = true;
			SmoothFollow.switchControl = true;
			actualTrain.GetComponent<AudioSource>().enabled = true;
			foreach(GameObject playObject in GamePlayObjects)
			{
				playObject.SetActive(true);
			}
			// The instruction is written at most once for each instance, because leveldisplayed
			// stays true afterwards.
			if(levelIns && !leveldisplayed)
			{
				leveldisplayed = true;
				levelIns.text = "Prisoners are on board now take them to the prison!";
			}
			
		}
		else
		{
			isCarparked = true;
			AligningPrisoners.SetActive(true);
			ActionCamera.SetActive(true);
			
			foreach(GameObject playObject in GamePlayObjects)
			{
				playObject.SetActive(false);
			}
			MainCamera.GetComponent<Camera>().enabled = false;
		}
		
		// Example: with three parkings and parkingCounter at 0, the counter becomes 1 and only
		// parkings[1] is activated. Earlier spots are left as they are.
		if(parkings.Length != 0)
		{
			parkingCounter++;
			for(int i = 0; i < parkings.Length; i++)
			{
				if(i == parkingCounter)
				{
					parkings[i].SetActive(true);
				}
			} 
		}
		// Turning off this trigger stops it from firing again.
		this.gameObject.SetActive(false);
	}


	/// <summary>
	/// Unlike IncrementDelay, this does not check levelIns before writing to it.
	/// </summary>
	IEnumerator TextDelay(float time)
	{
		Debug.Log("before incremetn");
		yield return new WaitForSeconds(time);
		Debug.Log("after incremetn");
		levelIns.text = string.Empty;
	}

}
