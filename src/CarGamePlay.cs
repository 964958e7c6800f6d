/*
 * Runs a sequence of cars indexed by carReachCount. Each frame, car[carReachCount] gets its
 * control, GUI and damage scripts turned on, its physics freed and the joysticks bound to it,
 * while every other car's scripts are turned off; only the matching destination and icon are
 * shown. SwitchControl swaps between driving and flying: it flips isCarFly, which CarDamage reads,
 * swaps the control UI, plays the flying clip forward or backward and toggles the nitrous effects.
 * WingsAnimDelay then blocks further switches for the clip's length, and during that time a flying
 * car rises. Start records the spawn transforms that CarReset restores.
 */
#pragma warning disable 0618
#pragma warning disable 0219
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class CarGamePlay : MonoBehaviour {

	public GameObject[] car;
	public GameObject[] destination;
	public GameObject[] carIcons;
	public GameObject[] Nitrouses;
	public int carReachCount;
	public static bool isCarFly;
	public static bool isShifingControl;
	public GameObject carControls;
	public GameObject joysticks;
	public GameObject flyBtn;
	
	public GameObject joyStickLeft;
	public GameObject joyStickRight;

	GameObject currentCar;
	Animation currentCarAnimation;
	public Slider gearSlider ;
	bool canSwitchControl;

	Vector3[] carResetPositions;
	Vector3[] carResetRotation;
	// Use this for initialization
	void Start ()
	{
		// These arrays match car in size, so CarReset can index them with carReachCount.
		carResetPositions = new Vector3[car.Length];
		carResetRotation = new Vector3[car.Length];

		for(int i = 0; i < car.Length; i++)
		{
			carResetPositions[i] = car[i].transform.position;
			carResetRotation[i] = car[i].transform.eulerAngles;
		}
		carReachCount = 0;
		canSwitchControl = true;
		isShifingControl = false;
		isCarFly = false;
	}
	
	// Update is called once per frame
	void Update () 
	{

		for(int i = 0; i < car.Length; i ++)
		{
			// While flying or paused this test fails for every index, so even the current car's
			// scripts are turned off and currentCar keeps its last value.
			if(i == carReachCount && !GameSetup.pauseActive && !isCarFly)
			{
				currentCar = car[i];
				currentCarAnimation = currentCar.transform.FindChild("carFinal").GetComponent<Animation>();
				
				
				car[i].GetComponent<VehicleControl>().enabled = true;
				car[i].GetComponent<VehicleGUI>().enabled = true;
				
				
				car[i].GetComponent<CarDamage>().enabled = true;
				
				car[i].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
				car[i].GetComponent<Rigidbody>().useGravity = true;
				
				
				joyStickLeft.GetComponent<EasyJoystick>().XAxisTransform = currentCar.transform;
				joyStickLeft.GetComponent<EasyJoystick>().YAxisTransform = currentCar.transform;
				joyStickRight.GetComponent<EasyJoystick>().YAxisTransform = currentCar.transform;
			}
			else
			{
				car[i].GetComponent<VehicleControl>().enabled = false;
				car[i].GetComponent<VehicleGUI>().enabled = false;
				car[i].GetComponent<VehicleDamage>().enabled = false;
				
				
				car[i].GetComponent<CarDamage>().enabled = false;
			}
		}


		if(isShifingControl && isCarFly)
		{
			// The car rises 0.5 units per second; at 60 fps that is about 0.0083 per frame. The
			// rigidbody is kinematic during the switch, so physics does not fight this.
			currentCar.transform.position = new Vector3(currentCar.transform.position.x,(currentCar.transform.position.y +0.5f * Time.deltaTime),currentCar.transform.position.z);
		}

		for(int i = 0; i < destination.Length; i ++)
		{
			if(i == carReachCount )
			{
				destination[i].SetActive(true);
				carIcons[i].SetActive(true);
			}
			else
			{
				destination[i].SetActive(false);
				carIcons[i].SetActive(false);
			}
		}
	}




	public void SwitchControl()
	{
		// This guard ignores presses until WingsAnimDelay has waited out the current animation.
		if(canSwitchControl)
		{
			isCarFly = !isCarFly;
			canSwitchControl = false;
			isShifingControl = true;
			flyBtn.SetActive(false);
			if(isCarFly)
			{
				carControls.SetActive(false);
				joysticks.SetActive(true);

				gearSlider.value = 2;

				currentCarAnimation["flying"].speed = 1;
				currentCarAnimation.CrossFade("flying");

				currentCar.GetComponent<Rigidbody>().isKinematic = true;
				currentCar.GetComponent<Rigidbody>().useGravity = false;

				StartCoroutine(WingsAnimDelay(currentCarAnimation["flying"].length));
				foreach(GameObject nitrous in Nitrouses)
				{
					nitrous.GetComponent<ParticleSystem>().enableEmission = true;
				}
			}
			else if(!isCarFly)
			{
				carControls.SetActive(true);
				joysticks.SetActive(false);

				gearSlider.value = 2;

				// Playing in reverse from the clip's end folds the wings back.
				currentCarAnimation["flying"].speed = -1;
				currentCarAnimation["flying"].time = currentCarAnimation["flying"].length;
				currentCarAnimation.CrossFade("flying");

				StartCoroutine(WingsAnimDelay(currentCarAnimation["flying"].length));

				foreach(GameObject nitrous in Nitrouses)
				{
					nitrous.GetComponent<ParticleSystem>().enableEmission = false;
				}

				GetComponent<AudioSource>().clip = null;


			}

		}


	}

	IEnumerator WingsAnimDelay(float timeDelay)
	{
		yield return new WaitForSeconds(timeDelay);
		
		canSwitchControl = true;
		isShifingControl = false;
		// Only isKinematic is restored here. Gravity returns through Update once isCarFly is
		// false, and it stays off while flying.
		currentCar.GetComponent<Rigidbody>().isKinematic = false;
	}


	public void CarReset()
	{
		// carReachCount must be less than car.Length, or these lookups go out of range.
		car[carReachCount].transform.position = carResetPositions[carReachCount];
		car[carReachCount].transform.eulerAngles = carResetRotation[carReachCount];

		gearSlider.value = 2;
	}
}
