/*
 * Runs a stop-the-train level from a trigger beside the track. While the train is inside, an
 * instruction is shown. Once its VehicleControl speed drops below 1, the train camera and controls
 * are switched off, the train bodies are frozen and the escapingObjects are revealed. If the train
 * leaves the trigger instead, gameOver is set on GameSetup.
 */
using UnityEngine;
using UnityEngine.UI;

//This script us used on trigger near train
public class TrainDetection : MonoBehaviour {

    public Text levelIns;//Canvas text
    public TextMesh GameOverText;
    public GameObject MainCamera;//Train camera
    public GameObject Train;//Train Parent object

    public GameObject CanvasControls;//Controls on touch deviceses
    public GameObject[] escapingObjects;//Obkects reveled when once train is stopped
    // Use this for initialization
    void Start()
    { 
        
    }

    // Update is called once per frame
    void Update()
    {

        if (GameSetup.pauseActive) { levelIns.text = string.Empty; }

        // Needs at least two entries. The check runs every frame, even before the objects are
        // revealed. When the first two come within 4 units, the level finishes.
        float distanceBetweenObjects= Vector3.Distance(escapingObjects[0].transform.position, escapingObjects[1].transform.position);
        if (distanceBetweenObjects < 4f) { MainCamera.GetComponent<GameSetup>().isLevelFinish = true; }
    }
    void OnTriggerStay(Collider colInfo)
    {
        if (colInfo.tag == "train")
        {
            levelIns.text = "Stop the train and catch the escaped prisoner !";

            Debug.Log("Sped of train" + Train.GetComponent<VehicleControl>().speed);
            // Speeds from 0 up to just under 1 count as stopped, so a negative speed never
            // triggers the stop.
            if (Train.GetComponent<VehicleControl>().speed >= 0.0f && Train.GetComponent<VehicleControl>().speed < 1.0f)
            {
                Debug.Log("TrainISsTOPPED");

                levelIns.text = string.Empty;
                MainCamera.GetComponent<Camera>().enabled = false;
                Train.GetComponent<Rigidbody>().isKinematic = true;
                Train.transform.parent.GetChild(1).GetComponent<Rigidbody>().isKinematic = true;
                Train.transform.parent.GetChild(1).GetComponent<Rigidbody>().isKinematic = true;
                Train.transform.parent.GetChild(1).GetChild(1).GetComponent<Rigidbody>().isKinematic = true;
                CanvasControls.SetActive( false);
                foreach (GameObject escapingObject in escapingObjects) { escapingObject.SetActive(true); }
            }
        }
    }
    void OnTriggerExit(Collider colInfo)
    {
        if(colInfo.tag=="train")
        {
            levelIns.text = string.Empty;
            GameOverText.text = "Prisoner is Escaped !";
            MainCamera.GetComponent<GameSetup>().gameOver = true;
        }
    }
}
