using UnityEngine;

public class LookAtTarget : MonoBehaviour {

    public Transform target;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        // Faces target every frame, so target must be assigned.
        transform.LookAt(target);
	}
}
