/*
 * When a truck tagged "truck" enters this trigger, it and backTruck snap to fixed parking poses.
 * Both are made kinematic so physics leaves them there. After two seconds of game time,
 * isLevelFinish is set on the GameSetup of the object named "MainCamera".
 */
using UnityEngine;
using System.Collections;

public class TruckDetection : MonoBehaviour {

    public GameObject parkingPoint;
    public GameObject backParkingPoint;

    AudioSource audioSource;
    public AudioClip truckParkedAudio;
    public GameObject backTruck;
	// Use this for initialization
	void Start ()
    {
     
       
     if (GetComponent<AudioSource>())
        { audioSource = GetComponent<AudioSource>(); }
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    void OnTriggerEnter(Collider colInfo)
    {
       
        if (colInfo.gameObject.tag=="truck")
        {
            // Each entry starts its own delay, so later entries set isLevelFinish again; GameSetup
            // ignores this once pauseActive is set.
            StartCoroutine(FinishDelay(2));
            colInfo.gameObject.transform.position = parkingPoint.transform.position;
            colInfo.gameObject.transform.rotation = parkingPoint.transform.rotation;
            backTruck.transform.rotation = backParkingPoint.transform.rotation;
            backTruck.transform.position = backParkingPoint.transform.position;
            colInfo.gameObject.GetComponent<Rigidbody>().isKinematic = true;
            backTruck.GetComponent<Rigidbody>().isKinematic = true;

        }
    }
    IEnumerator FinishDelay(float time)
    {
        yield return new WaitForSeconds(time);
        GameObject.Find("MainCamera").GetComponent<GameSetup>().isLevelFinish = true;
    }
}
