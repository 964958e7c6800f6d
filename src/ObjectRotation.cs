using UnityEngine;


	
	public class ObjectRotation : MonoBehaviour {
	
        public float speed;
		public bool x;
		public bool y;
		public bool z;
		
	// Use this for initialization
	void Start () {
	
	// An object named "Bullet" always spins at 500, which overrides the inspector speed.
	if(gameObject.name=="Bullet")
	{
	speed=500;
	}
	}
	
	// Update is called once per frame
	void Update () {
	
		    // Each enabled axis turns by speed degrees per second, independent of frame rate.
		    if(x==true)
			{
		     transform.Rotate (speed*Time.deltaTime,0,0); //Rotate 
			}
			
			if(y==true)
			{
			transform.Rotate (0,speed*Time.deltaTime,0);
		    }
			
		if(z==true)
			{
		     transform.Rotate (0,0,speed*Time.deltaTime);
			}
	
	}
}
