using UnityEngine;

/// <summary>
/// Trigger-based rank counter: passing s1 resets position to 0, and each pass of s2 adds one.
/// </summary>
public class CheckPosition : MonoBehaviour {
	public static int position;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider coll){
		if(coll.gameObject.name=="s1"){position=0;print ("ok "); }

		if(coll.gameObject.name=="s2"){position++; print ("ok "+position);}
	}
	

}
