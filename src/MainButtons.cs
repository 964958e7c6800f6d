/*
 * Btn_Play loads the scene after the current one.
 */
using UnityEngine;

public class MainButtons : MonoBehaviour {

	void Start () {
		
	}
	
	void Update () {
		
	}
    public void Btn_Play()
    {
        Application.LoadLevel(Application.loadedLevel + 1);
    }
}
