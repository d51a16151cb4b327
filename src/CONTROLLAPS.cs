/*
 * Drives the lap-select screen. Horizontal swipes step a selection index lev through 1, 2 and 3
 * and give the carousel objects s1, s2 and s3 a fresh "check" component. Clicks on named colliders
 * pick a race mode, buy a locked entry or move on to car selection. The unlock flags "level2" and
 * "level3" and the coin total "TotalCoins" live in PlayerPrefs, and the swipe handling reads the
 * flags again. The chosen mode goes into the shared IRDSLevelLoadVariables object and into static
 * fields of timer and EndingScene.
 */
using UnityEngine;

public class CONTROLLAPS : MonoBehaviour
{
	//LapSelect Screen Controller
	public static bool end = true;
	public GameObject s1,s2,s3;
	public Vector3 v1,v2,v3;
	public GameObject normal, timeinterval, servival;
	public Sprite normal1, timeinterval1, servival1;
	public Sprite normal2, timeinterval2, servival2;
	/// <summary>
	/// move blocks further swipes from a touch until that touch ends; ok blocks new swipes until
	/// end is true again.
	/// </summary>
	public bool move =false;
	private Ray ray;
	private RaycastHit hit;
	public GameObject level, buy, go;
	/// <summary>
	/// lev is the selected entry, 1 to 3, and is the value the "go" button stores as the "lap"
	/// preference.
	/// </summary>
	public int c=1, lev=1;
	public bool ok=true;
	public GameObject loading;
	public TextMesh cointext;
	public GameObject lock2, lock3;
	private int coins;
	public AudioClip clickSound;

	void Start(){
		// Fixed carousel slots; in Update only the object whose position equals v2 gets an enabled
		// collider.
		v1=new Vector3(-2.262268f ,3.419564f ,3.273458f);
		v2=new Vector3(1.830447f ,0.9824414f,-2.950652f);
		v3=new Vector3(8.047995f ,3.268265f ,2.698754f);
		loading.SetActive(false);
		// Assumes an IRDSLevelLoadVariables object exists in the scene; every later mode write
		// goes through this reference.
		loadedStettings = FindObjectOfType(typeof(IRDSLevelLoadVariables)) as IRDSLevelLoadVariables;
		loadedStettings.playerName = "Player";
		gameObject.AddComponent("AudioSource");
		gameObject.GetComponent<AudioSource>().rolloffMode = AudioRolloffMode.Linear;
		audio.Play();

		// Cached copy; the buy branch deducts from it and writes it back to "TotalCoins".
		coins=PlayerPrefs.GetInt ("TotalCoins");
		cointext.text = " "+PlayerPrefs.GetInt ("TotalCoins");

		if(PlayerPrefs.GetInt ("level2")==1){lock2.SetActive (false);}
		if(PlayerPrefs.GetInt ("level3")==1){lock3.SetActive (false);}

		// Start preselects the same defaults as tapping "n": Normal mode, 3 AI cars, 2 laps,
		// racemode 1.
		normal.GetComponent<SpriteRenderer>().sprite = normal2;
		loadedStettings.raceModes = IRDSManager.RaceModes.Normal;
		loadedStettings.numberOfAiCars = 3;
		timer.timerc = false;
		loadedStettings.laps = 2;
		EndingScene.racemode = 1;
	}

	private IRDSLevelLoadVariables loadedStettings;

	void Update ()
	{
		//Touch Pad Control
		if (Input.touchCount > 0)
		{
			
			foreach (Touch t in Input.touches)
			{
				switch(t.phase){
					
				case TouchPhase.Moved:
					// A move of more than 1 pixel to the right in one frame counts as a swipe; lev
					// steps 1 to 3 to 2 to 1, and buy is shown when the new entry's unlock flag is
					// 0.
					if (t.deltaPosition.x >1)
					{
						if(move == false && ok==true ){
							// Direction code 2 for a rightward swipe (1 for leftward) is stored on
							// the static check.movecheck before each carousel object loses and
							// regains its check component.
							check.movecheck=2;
							move = true;
							end=false;
							ok = false;
							Destroy (s1.GetComponent ("check"));
							Destroy (s2.GetComponent ("check"));
							Destroy (s3.GetComponent ("check"));
							s1.AddComponent ("check");
							s2.AddComponent ("check");
							s3.AddComponent ("check");
							if(lev==1){
								if(PlayerPrefs.GetInt("level3")==0){ buy.SetActive (true); go.SetActive (false);}
							lev=3;}
							else if(lev==2){buy.SetActive (false); go.SetActive (true);lev=1;}
							else if(lev==3){
								if(PlayerPrefs.GetInt("level2")==0){ buy.SetActive (true); go.SetActive (false);}
								else{ buy.SetActive (false); go.SetActive (true);}
								lev=2;}
						}
						print ("Touch index " + t.fingerId + " has moved by " + t.deltaPosition);
						
					}
					// A leftward swipe steps lev the other way, 1 to 2 to 3 to 1, with the same
					// buy/go rule.
					if (t.deltaPosition.x <-1)
					{
						if(move == false && ok==true ){
							check.movecheck=1;
							move = true;
							ok = false;
							end=false;
							Destroy (s1.GetComponent ("check"));
							Destroy (s2.GetComponent ("check"));
							Destroy (s3.GetComponent ("check"));
							s1.AddComponent ("check");
							s2.AddComponent ("check");
							s3.AddComponent ("check");
							if(lev==1){
								if(PlayerPrefs.GetInt("level2")==0){ buy.SetActive (true); go.SetActive (false);}
							lev=2;}
							else if(lev==2){
								if(PlayerPrefs.GetInt("level3")==0){ buy.SetActive (true); go.SetActive (false);}
								else{ buy.SetActive (false); go.SetActive (true);}
								lev=3;}
							else if(lev==3){buy.SetActive (false); go.SetActive (true);lev=1;}
						}
						print ("Touch index " + t.fingerId + " has moved by " + t.deltaPosition);
						
					}
					break;
					
				case TouchPhase.Ended:
					// Lifting the finger clears move, so a later swipe can start once ok has been
					// re-armed.
					move=false; 
					break;
					
				}
				
			}
		}


		if(Input.GetKeyDown(KeyCode.Escape)) 
			Application.LoadLevel ("menu");


		// Only the object sitting in the middle slot v2 can be clicked; the other two have their
		// BoxCollider turned off every frame.
		if(s1.transform.position == v2)
		{s1.GetComponent<BoxCollider>().enabled=true;}
		else
		{s1.GetComponent<BoxCollider>().enabled =false;}

		if(s2.transform.position == v2)
		{s2.GetComponent<BoxCollider>().enabled =true;}
		else
		{s2.GetComponent<BoxCollider>().enabled =false;}

		if(s3.transform.position == v2)
		{s3.GetComponent<BoxCollider>().enabled= true;}
		else
		{s3.GetComponent<BoxCollider>().enabled =false;}

		if (end==true)
		{ok=true;}

		//Raycast
		ray = Camera.main.ScreenPointToRay(Input.mousePosition);

		if(Physics.Raycast(ray, out hit)){
			if(Input.GetMouseButtonDown(0)) {
				if(hit.collider != null){}
			}
			if(Input.GetMouseButtonUp(0)){
				// Stores lev as the "lap" preference and sets LevelCar.back to 2, so the
				// car-select screen's back button returns here.
				if(hit.collider.name=="go"){
					if(lev==1){PlayerPrefs.SetInt ("lap", 1);}
					else if(lev==2){PlayerPrefs.SetInt ("lap", 2);}
					else if(lev==3){PlayerPrefs.SetInt ("lap", 3);}
					loading.SetActive (true);
					LevelCar.back=2;
					Application.LoadLevel ("CarSelect");


				}
				if(hit.collider.name=="back"){loading.SetActive (true);Application.LoadLevel ("menu");}


				if(hit.collider.name=="buy"){
					switch(lev){
					case 2:
						// Level 2 costs 200 coins and level 3 costs 500; e.g. with 650 coins,
						// buying level 3 leaves 150, which is shown on cointext and saved.
						if(coins>=200 && PlayerPrefs.GetInt("level2")==0){
							coins=coins-200;
							cointext.text = " "+coins;
							lock2.SetActive (false);
							buy.SetActive (false);
							go.SetActive (true);
							PlayerPrefs.SetInt ("level2", 1) ;
							PlayerPrefs.SetInt ("TotalCoins", coins);
						}

						break;
						
					case 3:
						if(coins>=500 && PlayerPrefs.GetInt("level3")==0){
							coins=coins-500;
							cointext.text = " "+coins;
							lock3.SetActive (false);
							buy.SetActive (false);
							go.SetActive (true);
							PlayerPrefs.SetInt ("level3", 1);
							PlayerPrefs.SetInt ("TotalCoins", coins) ;
						}

						break;
					}

				}
			}


			if(Input.GetMouseButtonUp(0)){
				if(hit.collider.name=="n"){
					// Each mode button switches the chosen mode's sprite to its 2 variant and the
					// other two to their 1 variant.
					normal.GetComponent<SpriteRenderer>().sprite = normal2;
					servival.GetComponent<SpriteRenderer>().sprite = servival1;
					timeinterval.GetComponent<SpriteRenderer>().sprite = timeinterval1;
					loadedStettings.raceModes = IRDSManager.RaceModes.Normal;
					loadedStettings.numberOfAiCars = 3;
					timer.timerc = false;
					loadedStettings.laps = 2;
					EndingScene.racemode = 1;
				}

				if(hit.collider.name=="s"){
					normal.GetComponent<SpriteRenderer>().sprite = normal1;
					servival.GetComponent<SpriteRenderer>().sprite = servival2;
					timeinterval.GetComponent<SpriteRenderer>().sprite = timeinterval1;
					// This mode keeps whatever lap count was set before.
					loadedStettings.raceModes = IRDSManager.RaceModes.Alone;
					timer.timerc = false;
					loadedStettings.numberOfAiCars = 3;
					EndingScene.racemode = 2;
				}

				if(hit.collider.name=="t"){
					// Timed mode: timer.timerc on, no AI cars, 1 lap, racemode 3.
					timer.timerc = true;
					normal.GetComponent<SpriteRenderer>().sprite = normal1;
					servival.GetComponent<SpriteRenderer>().sprite = servival1;
					timeinterval.GetComponent<SpriteRenderer>().sprite = timeinterval2;
					loadedStettings.numberOfAiCars = 0;
					loadedStettings.raceModes = IRDSManager.RaceModes.Normal;
					loadedStettings.laps = 1;
					EndingScene.racemode = 3;
				}
			}
		}

	}


}
