/*
 * Sets up the excavator-and-dumper scene. Start keeps only the exc entry whose index matches the
 * saved choice and freezes the dumper's Rigidbody. ChangeCar later hands driving to the dumper by
 * making it non-kinematic and enabling its CarController and ObjectRotation.
 */
using UnityEngine;

public class VehicleController : MonoBehaviour
{

	public GameObject excavator1;
	public GameObject excavator2;
	public GameObject dumper;
	public GameObject[] exc;

	void Start ()
	{
		dumper.GetComponent<Rigidbody> ().isKinematic = true;
		ActiveExc ();
		GetComponent<AudioListener>().enabled = true;
	}

	public void ActiveExc()
	{
	    for (int i = 0; i < exc.Length; i++) {
		    if (i != PlayerPrefs.GetInt ("choice")) {
				   exc [i].SetActive(false);
			    }
	    }
    }

	void Update ()
	{
	}

	public void ChangeCar ()
	{
		dumper.GetComponent<Rigidbody> ().isKinematic = false; 
		dumper.GetComponent<CarController> ().enabled = true;
		dumper.GetComponent<CarController> ().Default ();
		dumper.GetComponent<ObjectRotation> ().enabled = true;
	}

	public void ApplyBreaks (bool a)
	{
		excavator1.SendMessage ("ApplyBreaks");
		dumper.SendMessage ("ApplyBreaks");

	}
}
