/*
 * Starts Unity network discovery as a listening client on Start and ignores any broadcast it
 * receives.
 */
using UnityEngine;

using UnityEngine.Networking;

public class NetClient : NetworkDiscovery {

    void Start()
    {
        startClient();
    }

    public void startClient()
    {
        Initialize();
        StartAsClient();
    }

    public override void OnReceivedBroadcast(string fromAddress, string data)
    {
    }
}
