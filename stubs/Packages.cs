// Plain stand-ins for Unity UI, TextMeshPro, Netcode (no sockets), its transport and Cinemachine: called members only.
using System;
using UnityEngine;

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public ButtonClickedEvent onClick = new();

        public class ButtonClickedEvent
        {
            Action listeners;
            public void AddListener(Action call) => listeners += call;
            public void Invoke() => listeners?.Invoke();
        }
    }
}

namespace TMPro { public class TMP_InputField : MonoBehaviour { public string text; } }

namespace Unity.Netcode
{
    /// <summary>
    /// IsOwner is a writable field here and is set directly by Scene.Main; in Netcode it is a
    /// read-only property taken from the network object.
    /// </summary>
    public class NetworkBehaviour : MonoBehaviour { public bool IsOwner; }

    public class NetworkManager : MonoBehaviour
    {
        public static NetworkManager Singleton;
        public bool IsServer, IsClient;
        void Awake() => Singleton = this;
        public bool StartHost() => IsServer = IsClient = true;
        public bool StartClient() => IsClient = true;
        public bool StartServer() => IsServer = true;
    }
}

namespace Unity.Netcode.Transports.UTP
{
    public class UnityTransport : MonoBehaviour
    {
        public string Address = "127.0.0.1", ServerListenAddress;
        public ushort Port = 7777;
        public void SetConnectionData(string ipv4Address, ushort port, string listenAddress = null) => (Address, Port, ServerListenAddress) = (ipv4Address, port, listenAddress);
    }
}

namespace Cinemachine { public class CinemachineFreeLook : MonoBehaviour { public int Priority; } }
