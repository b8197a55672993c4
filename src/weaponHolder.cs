using UnityEngine;

/// <summary>
/// Holds an index with no behaviour of its own.
/// </summary>
public class weaponHolder : MonoBehaviour {

	public int currIndex;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
