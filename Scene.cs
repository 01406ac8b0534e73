// Does the engine's part for one run: builds the scene, clicks a menu button, runs a second of frames.
using System;
using System.Reflection;
using Cinemachine;
using TMPro;
using Unity.Netcode;
using Unity.Netcode.Transports.UTP;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds a small scene by hand, runs it the way the engine would for one run, and takes seven
/// command-line arguments. Private serialized fields are filled through reflection, and Awake and
/// Start are sent with SendMessage in setup order, so NetworkManager.Singleton is set before the
/// menu wakes. It clicks the chosen button and runs 60 Update frames of fixed input. Then it prints
/// the network state, the camera priority, the position and the heading.
/// </summary>
public static class Scene
{
    // a private [SerializeField] field, as the engine's scene loading sets it
    static FieldInfo Field(object script, string name) => script.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);

    // dotnet run -- BUTTON IP PORT LISTENPORT HORIZONTAL VERTICAL CAMERA_YAW
    public static void Main(string[] args)
    {
        GameObject camera = new();
        camera.transform.rotation = Quaternion.Euler(0, float.Parse(args[6]), 0);
        // GameObject.tags and Input.axes are static, so each run in the same process overwrites
        // the previous run's entries through the indexer rather than adding new ones.
        GameObject.tags["MainCamera"] = camera;

        GameObject network = new();
        UnityTransport transport = network.AddComponent<UnityTransport>();
        NetworkManager manager = network.AddComponent<NetworkManager>();
        network.SendMessage("Awake");

        GameObject menu = new();
        CanvasManager canvas = menu.AddComponent<CanvasManager>();
        canvas.IP = new TMP_InputField { text = args[1] };
        canvas.PORT = new TMP_InputField { text = args[2] };
        canvas.LISTENPORT = new TMP_InputField { text = args[3] };
        foreach (string button in new[] { "startHost", "startClient", "startServer" })
            Field(canvas, button).SetValue(canvas, menu.AddComponent<Button>());
        menu.SendMessage("Awake");
        ((Button)Field(canvas, args[0]).GetValue(canvas)).onClick.Invoke();
        Console.WriteLine($"server {manager.IsServer}, client {manager.IsClient}, {transport.Address}:{transport.Port}, listen {transport.ServerListenAddress}");

        GameObject player = new();
        player.AddComponent<CharacterController>();
        PlayerScript script = player.AddComponent<PlayerScript>();
        CinemachineFreeLook freeLook = player.AddComponent<CinemachineFreeLook>();
        Field(script, "myCamera").SetValue(script, freeLook);
        script.IsOwner = manager.IsClient;
        player.SendMessage("Start");

        Input.axes["Horizontal"] = float.Parse(args[4]);
        Input.axes["Vertical"] = float.Parse(args[5]);
        // 60 frames at the fixed deltaTime of 1/60 make one second; with Vertical 1 and yaw 0, the
        // host run ends at z 6.00.
        for (int frame = 0; frame < 60; frame++)
            player.SendMessage("Update");
        Vector3 p = player.transform.position;
        Console.WriteLine($"camera {freeLook.Priority}, position {p.x:F2} {p.y:F2} {p.z:F2}, facing {player.transform.eulerAngles.y:F0}");
    }
}
