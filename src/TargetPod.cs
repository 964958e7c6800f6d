/*
 * Turns this object each frame so its forward axis points at arrowTarget.
 */
using UnityEngine;

public class TargetPod : MonoBehaviour
{
	public GameObject arrowTarget;

	void Start ()
	{
	
	}
	
	void Update ()
	{
		transform.LookAt (arrowTarget.transform);

	}
}
