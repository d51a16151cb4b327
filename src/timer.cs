/*
 * Runs a race timer and the click handling for the race buttons. The timer counts up from -4
 * seconds once started and shows minutes and seconds only after passing zero. Each left click is
 * raycast from the ui camera and acted on by the hit collider's name: start, pause, continue,
 * restart or exit. time is static, so it keeps its value across scene loads unless reset.
 */
using UnityEngine;

public class timer : MonoBehaviour {
    public TextMesh timetext;
    public bool timerstart ;
    public static bool timerc;
    Ray ray;
    RaycastHit hit;
    public Camera ui;
    public GameObject pause;
    public GameObject loading;

    /// <summary>
    /// The negative start gives a four-second lead-in before the display appears.
    /// </summary>
    public static float time = -4;
    GameObject levlod ;
    void Start () {
        // An object tagged "load" must exist, or AddComponent below runs on null.
        levlod = GameObject.FindWithTag("load");
       timetext.gameObject.SetActive(false);
        loading.SetActive(false);
        
        levlod.AddComponent<EndRaceForceStop>();
        
	}
	
	// Update is called once per frame
	void Update () {
        if(timerstart == true)
        {
            time += Time.deltaTime;
        }
        // Example: time 125.7 gives minutes 2 and seconds 5, shown as "02:05".
        int minutes = (int)(time / 60f);
        int seconds = (int)(time % 60f);
        if (time > 0)
        {
            timetext.gameObject.SetActive(true);
            timetext.text = string.Format("{0:00}:{1:00}", minutes, seconds);
        }

        ray = ui.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray, out hit))
        {
            if (Input.GetMouseButtonDown(0))
            {
                if (hit.collider.name == "to")
                {
                    if(timerc == true)
                    {
                         timerstart = true;
                   }
                    // The object is removed even when timerc was false, so that click cannot start
                    // the timer later.
                    Destroy(hit.collider.gameObject);
                }
                if (hit.collider.name == "pause")
                {
                    pause.SetActive(true);
                    // A zero time scale makes Time.deltaTime zero, freezing the count while Update
                    // keeps handling clicks.
                    Time.timeScale = 0f;
                    AudioListener.volume = 0;
                }
                if (hit.collider.name == "continue")
                {
AdController.initAdWithSectionId ("YOUR_AD_SECTION_ID_1", AdController.TYPE_DISPLAY);
AdController.loadAd ();
                    pause.SetActive(false);
                    Time.timeScale = 1f;
                    AudioListener.volume = 1;
                }
                if (hit.collider.name == "restart")
                {
                    AdController.initAdWithSectionId ("YOUR_AD_SECTION_ID_2", AdController.TYPE_DISPLAY);
                    AdController.loadAd ();
                    pause.SetActive(false);
                    Time.timeScale = 1f;
                    AudioListener.volume = 1;
                    // Reset here because the static value would otherwise carry into the reloaded
                    // scene.
                    time = -4;
                    loading.SetActive(true);
                    Application.LoadLevel(Application.loadedLevelName);

                }
                if (hit.collider.name == "exit")
                {
                    Time.timeScale = 1f;
                    AudioListener.volume = 1;
                    time = -4;
                    loading.SetActive(true);
                    Application.LoadLevel("menu");
AdController.initAdWithSectionId ("YOUR_AD_SECTION_ID_1", AdController.TYPE_DISPLAY);
AdController.loadAd ();

                }
            }
        }
    }
}
