using UnityEngine;

/// <summary>
/// Showcase mover on the lap-select screen: CONTROLLAPS adds one to each showcase on a swipe. It
/// moves its showcase one slot left (movecheck 1) or right (movecheck 2) in half a second, and sets
/// CONTROLLAPS.end when it arrives.
/// </summary>
public class check : MonoBehaviour {
	public static int movecheck;
	private Vector3 from, to;
	private float t=0;

	void Start () {
		CONTROLLAPS lapSelect = FindObjectOfType(typeof(CONTROLLAPS)) as CONTROLLAPS;
		from = transform.position;
		// Left: v2 to v1, v3 to v2, v1 to v3. Right: v1 to v2, v2 to v3, v3 to v1.
		if(movecheck==1){
			if(from==lapSelect.v2){to=lapSelect.v1;}
			else if(from==lapSelect.v3){to=lapSelect.v2;}
			else{to=lapSelect.v3;}
		}
		else{
			if(from==lapSelect.v1){to=lapSelect.v2;}
			else if(from==lapSelect.v2){to=lapSelect.v3;}
			else{to=lapSelect.v1;}
		}
	}

	void Update () {
		// The three showcases start on the same frame and take the same time, so they arrive
		// together, exactly on their slots.
		t=t+Time.deltaTime*2;
		if(t<1)
		{transform.position=Vector3.Lerp (from, to, t);}
		else
		{transform.position=to;
			CONTROLLAPS.end=true;
			enabled=false;}
	}
}
