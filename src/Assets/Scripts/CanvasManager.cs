/*
 * Wires the host, client and server buttons to start Unity Netcode in that mode. When the IP field
 * has text, each button first sets the transport's address and port from the input fields;
 * otherwise the transport keeps its existing connection data.
 */
using Unity.Netcode;
using UnityEngine;
using UnityEngine.UI;
using Unity.Netcode.Transports.UTP;
using TMPro;

public class CanvasManager: MonoBehaviour
{
    public TMP_InputField IP;
    public TMP_InputField PORT;
    public TMP_InputField LISTENPORT;
    
    [SerializeField] private Button startHost;
    [SerializeField] private Button startClient;
    [SerializeField] private Button startServer;

    private void Awake()
    {
        startHost.onClick.AddListener(() =>
        {
            if(!string.IsNullOrEmpty(IP.text))
                NetworkManager.Singleton.GetComponent<UnityTransport>().SetConnectionData(IP.text, (ushort)int.Parse(PORT.text), LISTENPORT.text);
            NetworkManager.Singleton.StartHost();
        });
        
        startClient.onClick.AddListener(() =>
        {
            if(!string.IsNullOrEmpty(IP.text))
                NetworkManager.Singleton.GetComponent<UnityTransport>().SetConnectionData(IP.text, (ushort)int.Parse(PORT.text));
            NetworkManager.Singleton.StartClient();
        });
        
        startServer.onClick.AddListener(() =>
        {
            if(!string.IsNullOrEmpty(IP.text))
                NetworkManager.Singleton.GetComponent<UnityTransport>().SetConnectionData(IP.text, (ushort) int.Parse(PORT.text), LISTENPORT.text);
            NetworkManager.Singleton.StartServer();
        });
    }
}
