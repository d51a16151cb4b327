using UnityEngine;

/// <summary>
/// Keeps the first instance across scene loads and destroys any later copy, so only one survives.
/// </summary>
public class Forever : MonoBehaviour {

	public static Forever newf;

	void Awake(){

		if (newf) { 
			Destroy (gameObject);
		}
		else {
			newf = this;
			DontDestroyOnLoad (transform.gameObject);
		}
		
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Scenes with build index below 4 follow the camera tagged MainCamera, and others follow
		// the one tagged testCamera.
		if(Application.loadedLevel < 4)
		{transform.position = GameObject.FindWithTag ("MainCamera").transform.position;}
		else
		{transform.position = GameObject.FindWithTag ("testCamera").transform.position;}
	}
}
