/*
 * At Start, positions or shows this level's object, taking level n from referenceObjects[n - 1].
 * When ObjectReposition is set, this object copies that entry's position and rotation. When
 * ObjectActivation is set, only that entry stays active. A level past the array moves nothing and
 * deactivates every entry.
 */
using UnityEngine;

public class ObjectRepositioning : MonoBehaviour {
public Transform[] referenceObjects;
public int selectedObject;
public bool ObjectActivation;
public bool ObjectReposition;
	// Use this for initialization
	void Start () {

selectedObject=LevelSelection.levelSeleted;
        if(ObjectReposition){		
	    for(int j=0;j<referenceObjects.Length;j++){
	if(j==selectedObject-1){
				    transform.position=referenceObjects[j].position;
					transform.eulerAngles=referenceObjects[j].eulerAngles;
				    }
				    
				}
		}
				 if(ObjectActivation){
	    for(int j=0;j<referenceObjects.Length;j++){
	if(j==selectedObject-1){
				   referenceObjects[j].gameObject.SetActive(true);
				    }
				 else{
				  referenceObjects[j].gameObject.SetActive(false);
				   }   
				}
		 }
	}
	
	// Update is called once per frame
	void Update () {
	}
}
