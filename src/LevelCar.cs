/*
 * Runs the car-select screen. The left and right arrows play a lower-swap-raise animation that
 * cycles the shown car among three. The buy button unlocks cars 2 and 3 for 200 coins each, and go
 * loads the race scene chosen by the "lap" preference. The index carcheck decides which car, price
 * tag, lock and buy/go button are visible, and which name goes into
 * IRDSLevelLoadVariables.selectedCar. The unlock flags "car2" and "car3" and "TotalCoins" live in
 * PlayerPrefs, and the static back records the screen to return to.
 */
using UnityEngine;

public class LevelCar : MonoBehaviour {
	public GameObject car1,car2,car3;
	public GameObject Price1,Price2,Price3;
	public GameObject left,right;
	public GameObject loading;
	public int carcheck=1;
	public Camera main,scend;
	public GameObject basee;
	/// <summary>
	/// An arrow press sets one down flag, and the matching up flag is raised when that down phase
	/// ends.
	/// </summary>
	public bool downmove=false,rightdownmove=false,upmove=false,rightupmove=false;
	/// <summary>
	/// change makes the car swap run only once per press, even though the down branch keeps running
	/// after its timer passes 2.5.
	/// </summary>
	private bool change=false,changeright=false;
	/// <summary>
	/// Seconds elapsed in the current down and up phases; both are reset to 0 by each arrow press.
	/// </summary>
	private float down=0,up;
	public GameObject buy, go;
	public TextMesh cointext;
	public GameObject lock2, lock3;
	private int coins;
	private Ray ray;
	private RaycastHit hit;
	/// <summary>
	/// Set by the calling screen: 1 returns to "pathselect", 2 to "LapSelect".
	/// </summary>
	public static int back;


	private IRDSLevelLoadVariables loadedStettings;
	// Use this for initialization
	void Start () {
		loading.SetActive (false);
		Price1.SetActive (true);Price2.SetActive (false);Price3.SetActive (false);
		coins=PlayerPrefs.GetInt ("TotalCoins");
		cointext.text = " "+PlayerPrefs.GetInt ("TotalCoins");
		// The screen opens on car 1, which needs no unlock, so both locks start hidden.
		lock2.SetActive (false);
		lock3.SetActive (false);

		loadedStettings = FindObjectOfType(typeof(IRDSLevelLoadVariables)) as IRDSLevelLoadVariables;
		loadedStettings.selectedCar ="player1";


	}
	
	// Update is called once per frame
	void Update () {
		// Reread every frame, so purchases show up here too.
		cointext.text = " "+PlayerPrefs.GetInt ("TotalCoins");


		// Clicks are cast through the scend camera rather than Camera.main.
		ray = scend.ScreenPointToRay(Input.mousePosition);
		if(Physics.Raycast(ray, out hit)){
			if(Input.GetMouseButtonDown(0)) {
				if(hit.collider.name=="left"){}
				}
			if(Input.GetMouseButtonUp(0)){
				// Turning off both arrow colliders blocks another press until the up phase
				// finishes and turns them back on.
				if(hit.collider.name=="left"){left.GetComponent<BoxCollider>().enabled=false;
					right.GetComponent<BoxCollider>().enabled=false;
					down=0;downmove=true;upmove=false;
					rightupmove=false;rightdownmove=false;
					change=true;up=0;
					print ("down "+down+" "+up);}
				if(hit.collider.name=="right"){

					left.GetComponent<BoxCollider>().enabled=false;
					right.GetComponent<BoxCollider>().enabled=false;
					down=0;rightupmove=false;rightdownmove=true;downmove=false;upmove=false;change=true;up=0;}
				if(hit.collider.name=="back"){
					AdController.initAdWithSectionId("YOUR_AD_SECTION_ID",AdController.TYPE_DISPLAY);
					AdController.loadAd();
					loading.SetActive (true);
					if(back ==1){Application.LoadLevel ("pathselect");}
					else if(back ==2){Application.LoadLevel ("LapSelect");}


				}
				if(hit.collider.name=="go"){
					AdController.initAdWithSectionId("YOUR_AD_SECTION_ID",AdController.TYPE_DISPLAY);
					AdController.loadAd();
					loading.SetActive (true);
					if(PlayerPrefs.GetInt ("lap")==1){Application.LoadLevel ("final");}
					else if(PlayerPrefs.GetInt ("lap")==2){Application.LoadLevel ("nightfinal");}
					
					
				}
				if(hit.collider.name=="buy"){
					// Each locked car costs 200 coins; e.g. 350 coins buys car 2 and leaves 150,
					// which is saved to "TotalCoins".
					if(carcheck==2){
						if(coins>=200 && PlayerPrefs.GetInt("car2")==0){
							coins=coins-200;
							cointext.text = " "+coins;
							lock2.SetActive (false);
							buy.SetActive (false);
							go.SetActive (true);
							PlayerPrefs.SetInt ("car2", 1);
							PlayerPrefs.SetInt ("TotalCoins", coins) ;
						}						
					}
					else if(carcheck==3){
						if(coins>=200 && PlayerPrefs.GetInt("car3")==0){
							coins=coins-200;
							cointext.text = " "+coins;
							lock3.SetActive (false);
							buy.SetActive (false);
							go.SetActive (true);
							PlayerPrefs.SetInt ("car3", 1) ;
							PlayerPrefs.SetInt ("TotalCoins", coins) ;

						}	

					}
					
					
				}
				
			}
			
		}
		if(Input.GetKeyDown(KeyCode.Escape)) {
			AdController.initAdWithSectionId("YOUR_AD_SECTION_ID",AdController.TYPE_DISPLAY);
			AdController.loadAd();
			if(back ==1){Application.LoadLevel ("pathselect");}
			else if(back ==2){Application.LoadLevel ("LapSelect");}
		}

		// Spins the cars and base by 0.3 degrees per frame, so the speed follows the frame rate.
		car1.transform.Rotate (0, 0.3f, 0);
		car2.transform.Rotate (0, 0.3f, 0);
		car3.transform.Rotate (0, 0.3f, 0);
		basee.transform.Rotate (0, 0.3f, 0);

		if(downmove==true)
		{
			// Down phase: about 2.5 seconds at 1.8 units per second lowers everything roughly 4.5
			// units, and the up phase raises it by the same rule.
			if(down<=2.5f)
			{down=down+Time.deltaTime;
				basee.transform.Translate (0, -Time.deltaTime*1.8f, 0);
				car1.transform.Translate (0, -Time.deltaTime*1.8f, 0);
				car2.transform.Translate (0, -Time.deltaTime*1.8f, 0);
				car3.transform.Translate (0, -Time.deltaTime*1.8f, 0);}
			else{
				// Once down passes 2.5 the up phase starts, and on that first frame only the left
				// arrow steps carcheck backward: 1 to 3, 3 to 2, 2 to 1.
				upmove=true;
				if(change==true){
					switch(carcheck){
					case 1: change=false;car1.SetActive(false);car3.SetActive(true);Price1.SetActive(false);Price3.SetActive(true);carcheck=3;
						loadedStettings.selectedCar =  "player3";lock2.SetActive (false);
						if(PlayerPrefs.GetInt("car3")==0){buy.SetActive (true);go.SetActive (false);
							lock3.SetActive (true);}
						break;
						
					case 2: change=false;car2.SetActive(false);car1.SetActive(true);Price2.SetActive(false);Price1.SetActive(true);carcheck=1;
						loadedStettings.selectedCar =  "player1";buy.SetActive (false);go.SetActive (true);lock2.SetActive (false);
						lock3.SetActive (false);
						break;
						
					case 3: change=false;car3.SetActive(false);car2.SetActive(true);Price3.SetActive(false);Price2.SetActive(true);carcheck=2;
						loadedStettings.selectedCar =  "player2";lock3.SetActive (false);
						if(PlayerPrefs.GetInt("car2")==0){buy.SetActive (true);go.SetActive (false);
							lock2.SetActive (true);}
						else{buy.SetActive (false);go.SetActive (true);}
						break;}
					
					
					
					
				}
			}
		}
		
		if(upmove==true)
		{
			if(up<=2.5f)
			{up=up+Time.deltaTime;
				basee.transform.Translate (0, Time.deltaTime*1.8f, 0);
				car1.transform.Translate (0, Time.deltaTime*1.8f, 0);
				car2.transform.Translate (0, Time.deltaTime*1.8f, 0);
				car3.transform.Translate (0, Time.deltaTime*1.8f, 0);}
			else{
				// The arrows become clickable again; the flags stay set, but both timers are past
				// 2.5, so nothing moves until the next press resets them.
				left.GetComponent<BoxCollider>().enabled=true;
				right.GetComponent<BoxCollider>().enabled=true;
				
			}
			
			
			
			
		}
		// The same animation for the right arrow, which steps carcheck forward: 1 to 2, 2 to 3, 3
		// to 1.
		if(rightdownmove==true)
		{
			if(down<=2.5f)
			{down=down+Time.deltaTime;
				basee.transform.Translate (0, -Time.deltaTime*1.8f, 0);
				car1.transform.Translate (0, -Time.deltaTime*1.8f, 0);
				car2.transform.Translate (0, -Time.deltaTime*1.8f, 0);
				car3.transform.Translate (0, -Time.deltaTime*1.8f, 0);}
			else{
				rightupmove=true;
				if(change==true){
					switch(carcheck){
					case 1: 
						change=false;
						car1.SetActive(false);
						car2.SetActive(true);
						Price1.SetActive(false);
						Price2.SetActive(true);
						carcheck=2;
						loadedStettings.selectedCar =  "player2";lock3.SetActive (false);
						if(PlayerPrefs.GetInt("car2")==0){buy.SetActive (true);go.SetActive (false);
							lock2.SetActive (true);}
						break;
						
					case 2: change=false;
						car2.SetActive(false);car3.SetActive(true);
						Price2.SetActive(false);Price3.SetActive(true);
						carcheck=3;loadedStettings.selectedCar =  "player3";lock2.SetActive (false);
						if(PlayerPrefs.GetInt("car3")==0){buy.SetActive (true);go.SetActive (false);
							lock3.SetActive (true);}
						else{buy.SetActive (false);go.SetActive (true);}
						break;
						
					case 3: change=false;
						car3.SetActive(false);car1.SetActive(true);Price3.SetActive(false);Price1.SetActive(true);carcheck=1;
						loadedStettings.selectedCar = "player1";
						buy.SetActive (false);go.SetActive (true);lock2.SetActive (false);
						lock3.SetActive (false);
						break;}
					
					
					
					
				}
			}
		}
		
		if(rightupmove==true)
		{
			if(up<=2.5f)
			{up=up+Time.deltaTime;
				basee.transform.Translate (0, Time.deltaTime*1.8f, 0);
				car1.transform.Translate (0, Time.deltaTime*1.8f, 0);
				car2.transform.Translate (0, Time.deltaTime*1.8f, 0);
				car3.transform.Translate (0, Time.deltaTime*1.8f, 0);}
			else{
				left.GetComponent<BoxCollider>().enabled=true;
				right.GetComponent<BoxCollider>().enabled=true;
				
			}
			
			
			
			
		}
		
		
	}
}
