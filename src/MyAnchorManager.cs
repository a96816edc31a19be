using UnityEngine;

public class MyAnchorManager : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		// Snaps to the parent's origin once at start; later moves are kept.
		transform.localPosition = Vector3.zero;
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
