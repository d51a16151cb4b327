/*
 * Shows the race result. On Start it turns a finish rank into a reward of 2000, 1000 or 500 coins
 * with a gold, silver or bronze star, then adds it to "TotalCoins" in PlayerPrefs. Where the rank
 * comes from depends on the static racemode set by the lap-select screen. Update then handles the
 * exit, restart, continue and rate buttons.
 */
using UnityEngine;

public class EndingScene : MonoBehaviour {

	public TextMesh RankText;
	public TextMesh LapText;
	public TextMesh RewardText;
	/// <summary>
	/// In mode 2 this is read as 5 - counter and then reset to 0.
	/// </summary>
	public static int counter;
	private int checkcounter;
	private int reward;
	public static int laps=2;
	public static int racemode=2;
	private int coins;
	public GameObject Goldenstar;
	public GameObject Silverstar;
	public GameObject Brownsstar;
	private Ray ray;
	private RaycastHit hit;
	public GameObject loading;

	private GameObject levlod;

	// Use this for initialization
	void Start () {
		levlod = GameObject.FindWithTag ("load");
		// Removes the EndRaceForceStop component from the object tagged "load" before the result
		// is computed.
		Destroy (levlod.GetComponent ("EndRaceForceStop"));

		coins=PlayerPrefs.GetInt ("TotalCoins");

		Goldenstar.SetActive (false);
		Silverstar.SetActive (false);
		Brownsstar.SetActive (false);
		
		switch (racemode) {
		case 1: 
			print ("curcit");
			// Any rank other than 1 to 3 leaves reward at 0 and shows no star, but the rank is
			// still displayed.
			if(CheckPosition.position==1){reward=2000;Goldenstar.SetActive (true);}
			else if(CheckPosition.position==2){reward=1000;Silverstar.SetActive (true);}
			else if(CheckPosition.position==3){reward=500;Brownsstar.SetActive (true);}
			RankText.text=" "+CheckPosition.position;
			LapText.text=" "+laps;
			RewardText.text=" "+reward;
			coins=coins+reward;
			PlayerPrefs.SetInt ("TotalCoins", coins) ;
			break;
		case 2:
			print ("timeinterval");
			// E.g. counter 4 gives rank 1 and 2000 coins, and counter 2 gives rank 3 and 500.
			checkcounter=5-counter; 
			if(checkcounter==1){reward=2000;Goldenstar.SetActive (true);}
			else if(checkcounter==2){reward=1000;Silverstar.SetActive (true);}
			else if(checkcounter==3){reward=500;Brownsstar.SetActive (true);}
			counter=0;
			RankText.text=" "+checkcounter;
			LapText.text=" "+laps;
			RewardText.text=" "+reward;
			coins=coins+reward;
			PlayerPrefs.SetInt ("TotalCoins", coins) ;
			break;
		case 3:
			print ("alone");
			// The time bands depend on the "lap" preference: for lap 1, under 45 is gold, under 55
			// silver and under 60 bronze; for lap 2 the cuts are 145, 200 and 300.
			if(PlayerPrefs.GetInt ("lap")==1)
			{
				if(timer.time <45f){reward=2000;checkcounter=1;Goldenstar.SetActive (true);}
				else if(timer.time <55f){checkcounter=2;reward=1000;Silverstar.SetActive (true);}
				else if(timer.time <60f){checkcounter=3;reward=500;Brownsstar.SetActive (true);}
			}
			else if(PlayerPrefs.GetInt ("lap")==2)
			{
				if(timer.time <145f){reward=2000;checkcounter=1;Goldenstar.SetActive (true);}
				else if(timer.time <200f){checkcounter=2;reward=1000;Silverstar.SetActive (true);}
				else if(timer.time <300f){checkcounter=3;reward=500;Brownsstar.SetActive (true);}
			}
			
			RankText.text=" "+checkcounter;
			LapText.text=" 1";
			RewardText.text=" "+reward;
			coins=coins+reward;
			PlayerPrefs.SetInt ("TotalCoins", coins) ;
			
			break;
			
			
		}

	}
	
	// Update is called once per frame
	void Update () {
		ray = Camera.main.ScreenPointToRay(Input.mousePosition);

		if(Physics.Raycast(ray, out hit)){if(Input.GetMouseButtonUp(0)){

				if(hit.collider.name=="exit"){
				
					Application.Quit();
				}

				if(hit.collider.name=="restart"){
				
				
					AdController.initAdWithSectionId("YOUR_AD_SECTION_ID",AdController.TYPE_DISPLAY);
					AdController.loadAd();
					ChampionShipSystem.end=false;
					// timer.time is set to -4 before the race scene reloads: "lap" 1 loads "final"
					// and 2 loads "nightfinal".
					timer.time=-4.0f;
					loading.SetActive (true);
					if(PlayerPrefs.GetInt ("lap")==1){Application.LoadLevel ("final");}
					else if(PlayerPrefs.GetInt ("lap")==2){Application.LoadLevel ("nightfinal");}
				}
				if(hit.collider.name=="continue"){
					AdController.initAdWithSectionId("YOUR_AD_SECTION_ID",AdController.TYPE_DISPLAY);
					AdController.loadAd();
					timer.time=-4.0f;
					loading.SetActive (true);
					ChampionShipSystem.end=false;
						// Returns to the screen recorded in LevelCar.back: 1 goes to path select,
						// 2 to lap select.
						if(LevelCar.back ==1){Application.LoadLevel ("pathselect");}
						else if(LevelCar.back ==2){Application.LoadLevel ("LapSelect");}

				}

				if(hit.collider.name=="rate"){
						
						Application.OpenURL("market://details?id=com.example.racinggame");
				}

				}



		}
	}
}
