// A stand-in for the Unity engine: network discovery listening for UDP broadcasts.
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace UnityEngine.Networking {

    public class NetworkDiscovery : MonoBehaviour {
        public int broadcastPort = 47777;
        UdpClient socket;
        bool initialized;

        public bool isClient { get; private set; }
        public bool running { get; private set; }

        public bool Initialize() {
            initialized = true;
            return true;
        }

        // Binds a UDP socket on the broadcast port; false when it can't.
        public bool StartAsClient() {
            if (!initialized) return false;
            try {
                socket = new UdpClient(broadcastPort);
            } catch (SocketException) {
                return false;
            }
            isClient = running = true;
            return true;
        }

        public virtual void OnReceivedBroadcast(string fromAddress, string data) { }

        // Each frame hands every datagram that arrived to OnReceivedBroadcast.
        void Update() {
            while (socket != null && socket.Available > 0) {
                var from = new IPEndPoint(IPAddress.Any, 0);
                var data = socket.Receive(ref from);
                OnReceivedBroadcast(from.Address.ToString(), Encoding.UTF8.GetString(data));
            }
        }

        // The socket closes when its object goes, so the next scene can bind the port again.
        void OnDestroy() {
            socket?.Dispose();
            socket = null;
            isClient = running = false;
        }
    }
}
