/*
 * Drives the level-select screen: Awake clamps the saved LevelOpen progress to 1–5 and copies it
 * into levelOpen, and Update unlocks that many level buttons each frame and raycasts the mouse
 * from the main camera. A click on a level button parses that object's name as the level number,
 * stores it in the static levelSeleted and loads scene number + 2. A click on backBtn, or Escape,
 * loads the previous scene.
 */
using System;
using UnityEngine;

public class LevelSelection : MonoBehaviour
{
    private AudioSource audioSource;
    public AudioClip buttonSound;
    public bool check;
    public GameObject[] levels;
    public GameObject backBtn;
    public GameObject loading;
    private RaycastHit hit;
    public static int levelSeleted;
    [Range(0, 10)]
    public int levelOpen;
    void Awake()
    {
        Debug.Log(PlayerPrefs.GetInt("LevelOpen"));
        MoPubAds.loadAd(MoPubAds._interstitialOnSelectionId);
        // A missing key reads as 0, so on a first run level 1 starts open.
        if (PlayerPrefs.GetInt("LevelOpen") == 0)
        {
            PlayerPrefs.SetInt("LevelOpen", 1);
        }
        if (PlayerPrefs.GetInt("LevelOpen") >= 6)
        {
            PlayerPrefs.SetInt("LevelOpen", 5);
        }
        levelOpen = PlayerPrefs.GetInt("LevelOpen");
    }

    void Start()
    {
        MoPubAds.showAd(MoPubAds._interstitialOnSelectionId);
        if (GetComponent<AudioSource>())
        {
            audioSource = GetComponent<AudioSource>();
        }
        buttonSound = Resources.Load<AudioClip>("button");
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.LoadLevel(Application.loadedLevel - 1);
        }
        // Only the first levelOpen entries are touched: with levelOpen 3, levels[0..2] get their
        // colliders on and their sprites hidden, and the rest stay unclickable.
        for (int i = 0; i < levelOpen; i++)
        {
            levels[i].GetComponent<BoxCollider>().enabled = true;
            levels[i].GetComponent<SpriteRenderer>().enabled = false;
        }
        check = Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit);
        if (check)
        {
            if (Input.GetMouseButtonDown(0))
            {
                if (hit.collider != null && hit.collider.gameObject != backBtn)
                {
                    GetComponent<AudioSource>().PlayOneShot(buttonSound);
                    loading.SetActive(true);
                    // The collider's name must be an integer string, or Convert.ToInt32 throws;
                    // level 1 loads scene 3.
                    levelSeleted = Convert.ToInt32(hit.collider.name);
                    Application.LoadLevel(levelSeleted + 2);
                }
                else {
                    GetComponent<AudioSource>().PlayOneShot(buttonSound);
                    Application.LoadLevel(Application.loadedLevel - 1);
                }
            }
        }
    }
}
