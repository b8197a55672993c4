using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Network discovery component with no behaviour of its own.
/// </summary>
public class NetManager : NetworkDiscovery {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
