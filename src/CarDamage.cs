/*
 * Ends the game three seconds after this object hits anything not tagged parking, enters a
 * sideColliders trigger, or, when named TrainBody, stays in ground. GameOverDelay then sets the
 * gameOver flag on the MainCamera object's GameSetup. While CarGamePlay.isCarFly is set, touching
 * ground asks the CarGamePlay on MainCamera to switch back to driving, and hitting an Untagged
 * object sets health to zero.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.UI;

public class CarDamage : MonoBehaviour {
	
	public float maxHealth;
	public float currentHealth;
	public int theDamage;
	public Image healthBar;
	// Use this for initialization
	void Start () {
		currentHealth = maxHealth;
	}
	
	// Update is called once per frame
	void Update () {

	}
	void OnCollisionEnter(Collision colInfo)
	{
		
		if(colInfo.gameObject.tag != "parking")
		{
			StartCoroutine( GameOverDelay(3) );
		}
		if(CarGamePlay.isCarFly)
		{
			if(colInfo.gameObject.tag != "ground" ||colInfo.gameObject.tag != "ground" )
			{
				StartCoroutine( GameOverDelay(3) );
			}
			if(colInfo.gameObject.tag == "ground")
			{
				
				GameObject.Find("MainCamera").GetComponent<CarGamePlay>().SwitchControl();
			}
			if(colInfo.gameObject.tag == "Untagged")
			{
				currentHealth = 0;
			}

		}



	}
	void OnTriggerEnter(Collider colInfo)
	{

		if(colInfo.gameObject.tag == "sideColliders")
		{

			StartCoroutine( GameOverDelay(3) );
		}

	}
	void OnTriggerStay(Collider colInfo)
	{
		
		if(this.gameObject.name == "TrainBody" && colInfo.gameObject.tag == "ground")
		{
			
			StartCoroutine( GameOverDelay(3) );
			
		}
		
	}

	IEnumerator GameOverDelay(float time)
	{

		yield return new WaitForSeconds(time);
		// TrainFront's parent holds the train's AudioSource, so the sound is turned off before
		// game over is flagged.
		if(this.gameObject.name == "TrainFront")
		{
			this.gameObject.transform.parent.GetComponent<AudioSource>().enabled = false;
		}
		GameObject.Find("MainCamera").GetComponent<GameSetup>().gameOver = true;



	}
}
