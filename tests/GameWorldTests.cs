/*
 * xUnit tests for the example's network scenes: the Splash fade, Login against a live node Server,
 * and the GameWorld with its local and remote players. Most tests start Login through Game and
 * wait until the local player's object, named by the id the server gives, exists. SecondPlayer
 * then connects raw socket.io clients that stand in for other players. Those clients send the same
 * events a game client would, and the tests wait for the matching remote objects with Remote.
 * Assertions read three things: the server's packet log, what the program printed and the objects
 * in the scene. WithDecimalComma reruns checks under a comma-decimal culture to show that numbers
 * cross the network the same either way.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using _CalnoNex_NeverRage;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Splash, login, and the game world with local and remote players.
/// </summary>
public class GameWorldTests
{
    /// <summary>
    /// A second player without a game: a raw socket.io client.
    /// </summary>
    sealed class SecondPlayer : IDisposable
    {
        /// <summary>
        /// The client's Id is the name the game gives this player's remote object.
        /// </summary>
        public readonly SocketIOClient.SocketIO Socket;

        /// <summary>
        /// Connects synchronously. With loadWorld, it sends "LoadedLevel", the event the local
        /// client is shown to send after spawning, so the game creates an object for it. Without
        /// it, the socket is connected but has no object.
        /// </summary>
        public SecondPlayer(Server server, bool loadWorld = true)
        {
            Socket = new SocketIOClient.SocketIO(new Uri(server.Url));
            Socket.ConnectAsync().Wait();
            if (loadWorld)
            {
                Emit("LoadedLevel");
            }
        }

        /// <summary>
        /// A null data sends the event with no payload; otherwise data is wrapped in a one-element
        /// array and sent as the event's only argument.
        /// </summary>
        public void Emit(string name, object data = null)
        {
            (data == null ? Socket.EmitAsync(name) : Socket.EmitAsync(name, new[] { data })).Wait();
        }

        public void Dispose()
        {
            Socket.Dispose();
        }
    }

    static GameObject LocalModel()
    {
        // The local model is the LocalPlayerModel found among the children of the client instance.
        return Client.LocalClientInstance.GetComponentInChildren<LocalPlayerModel>().gameObject;
    }

    static void LogIn(Server server)
    {
        Game.Start("Login", server.Url);
        // The id stays null until the server assigns one; ?? keeps Find from being given null
        // while waiting.
        Assert.True(Game.Until(() => GameObject.Find(LoginCleint.NetworkPlayerID ?? "") != null));
    }

    static GameObject Remote(SecondPlayer other)
    {
        GameObject remote = null;
        // The assignment inside the lambda keeps the object that was found. One more frame is
        // played after it appears, so the test inspects it after a full frame.
        Assert.True(Game.Until(() => (remote = GameObject.Find(other.Socket.Id)) != null));
        Game.Frames(1);
        return remote;
    }

    /// <summary>
    /// Runs the body where numbers are written and read with a decimal comma, as in many locales.
    /// </summary>
    static void WithDecimalComma(Action body)
    {
        CultureInfo previous = CultureInfo.CurrentCulture;
        // A clone of the invariant culture with the decimal and group separators swapped, so 3.5
        // formats as "3,5". The finally block restores the culture even when an assertion inside
        // throws.
        var culture = (CultureInfo)CultureInfo.InvariantCulture.Clone();
        culture.NumberFormat.NumberDecimalSeparator = ",";
        culture.NumberFormat.NumberGroupSeparator = ".";
        CultureInfo.CurrentCulture = culture;
        try
        {
            body();
        }
        finally
        {
            CultureInfo.CurrentCulture = previous;
        }
    }

    [Fact]
    public void SplashFadesInAndOutThenLoadsLogin()
    {
        // Starting windowed lets the next asserts show that the splash turns full screen on.
        Screen.fullScreen = false;
        Game.Start("Splash");
        Image image = GameObject.Find("Splash").GetComponent<Image>();
        Game.Frames(1);
        Assert.True(Screen.fullScreen);
        // The fade-in has only begun after one frame. It reaches full alpha within 31 frames, is
        // fading out again 60 frames later, and 10 more frames load Login, whose Client and UI
        // objects then exist.
        Assert.InRange(image.canvasRenderer.GetAlpha(), 0.01f, 0.1f);
        Game.Frames(30);
        Assert.Equal(1f, image.canvasRenderer.GetAlpha());
        Game.Frames(60);
        Assert.InRange(image.canvasRenderer.GetAlpha(), 0.01f, 0.5f);
        Game.Frames(10);
        Assert.Null(GameObject.Find("Splash"));
        Assert.NotNull(GameObject.Find("Client"));
        Assert.NotNull(GameObject.Find("UI"));
    }

    [Fact]
    public void LoginGetsTheIdAndLoadsTheWorld()
    {
        using var server = new Server();
        Game.Start("Login", server.Url);
        Assert.True(Game.Until(() => GameObject.Find("GameWorld") != null));
        // The server prints "connected" with each socket id, so the log ties the client's id to a
        // real connection.
        Assert.Contains("connected " + LoginCleint.NetworkPlayerID, server.Log);
        LocalClientIdentity identity = Client.LocalClientInstance.GetComponent<LocalClientIdentity>();
        Assert.True(identity.isMine());
        Assert.Equal(LoginCleint.NetworkPlayerID, identity.LocalPlayerID());
    }

    [Fact]
    public void LoginWithoutServerLogsTheErrorAndStays()
    {
        Game.Start("Login");
        // The result of Until is ignored; the five extra frames show that the scene stays on Login
        // after the error.
        Game.Until(() => Game.Printed.Contains("could not connect"));
        Game.Frames(5);
        Assert.Contains("Error: SocketIO: could not connect to http://127.0.0.1:9", Game.Printed);
        Assert.NotNull(GameObject.Find("Client"));
        Assert.Null(GameObject.Find("GameWorld"));
    }

    [Fact]
    public void WorldSpawnsTheLocalPlayerAtSpawnPointAndSaysLoadedLevel()
    {
        using var server = new Server();
        LogIn(server);
        GameObject player = GameObject.Find(LoginCleint.NetworkPlayerID);
        Assert.Same(Client.LocalClientInstance.transform, player.transform.parent);
        // The local player spawns at (5, 0, 10) facing yaw 90, and its GlobalPlayer, used for
        // remote players, is off.
        Assert.Equal(new Vector3(5, 0, 10), player.transform.position);
        Assert.Equal(90, player.transform.eulerAngles.y, 3);
        Assert.False(player.GetComponent<GlobalPlayer>().enabled);
        // The exact packet text that socket.io-parser logs for an event with no arguments.
        Assert.True(Game.Until(() => server.Log.Contains("[\"LoadedLevel\"]")));
    }

    [Fact]
    public void RemotePlayerAppearsWithLocalOnlyPartsOff()
    {
        using var server = new Server();
        LogIn(server);
        using var other = new SecondPlayer(server);
        GameObject remote = Remote(other);
        Assert.Equal("NetworkPlayersContainer", remote.transform.parent.gameObject.name);
        Assert.Equal(other.Socket.Id, remote.GetComponentInChildren<GlobalPlayerModel>().ModelID);
        // A remote copy has no camera, and its input, movement, controller and LocalPlayer parts
        // are off. The static localPlayerModel still points at the local model.
        Assert.Null(remote.GetComponentInChildren<Camera>());
        Assert.False(remote.GetComponentInChildren<KeyboardInput>().enabled);
        Assert.False(remote.GetComponentInChildren<FreeMovement>().enabled);
        Assert.False(remote.GetComponentInChildren<CharacterController>().enabled);
        Assert.False(remote.GetComponentInChildren<LocalPlayer>().enabled);
        Assert.Same(LocalModel().GetComponent<LocalPlayerModel>(), LocalPlayerModel.localPlayerModel);
    }

    [Fact]
    public void RemotePlayerMovesToItsTransform()
    {
        using var server = new Server();
        LogIn(server);
        using var other = new SecondPlayer(server);
        Transform model = Remote(other).GetComponentInChildren<GlobalPlayerModel>().transform;
        WithDecimalComma(() =>
        {
            // The values are sent as strings with dots while the culture uses commas. The model
            // reaching (1, 2, 3.5) shows they are read the same in any culture.
            other.Emit("Transform_Request", new Dictionary<string, string>
            {
                ["positionx"] = "1", ["positiony"] = "2", ["positionz"] = "3.5", ["rotationx"] = "0", ["rotationy"] = "45", ["rotationz"] = "0"
            });
            Assert.True(Game.Until(() => model.position == new Vector3(1, 2, 3.5f)));
            Assert.Equal(45, model.eulerAngles.y, 3);
            other.Emit("HorizontalVerticalInput_Request", new Dictionary<string, string> { ["horizontal"] = "0", ["vertical"] = "1" });
            // Vertical 1 sent for the remote player must raise its animator's movement speed above
            // zero.
            Assert.True(Game.Until(() => model.GetComponent<Animator>().GetFloat("freeLocomotionStateMovementSpeed") > 0));
        });
        Assert.Equal(new Vector3(1, 2, 3.5f), model.position);
    }

    [Fact]
    public void RemotePlayerAnimatesFromItsInput()
    {
        using var server = new Server();
        LogIn(server);
        using var other = new SecondPlayer(server);
        Animator animator = Remote(other).GetComponentInChildren<Animator>();
        var input = new Dictionary<string, string> { ["horizontal"] = "0", ["vertical"] = "1" };
        other.Emit("HorizontalVerticalInput_Request", input);
        // A walk input settles the speed at 0.5. After "LeftShift", the same input settles it at
        // 1, the run value.
        Assert.True(Game.Until(() => Math.Abs(animator.GetFloat("freeLocomotionStateMovementSpeed") - 0.5f) < 0.01f));
        other.Emit("LeftShift");
        other.Emit("HorizontalVerticalInput_Request", input);
        Assert.True(Game.Until(() => Math.Abs(animator.GetFloat("freeLocomotionStateMovementSpeed") - 1f) < 0.01f));
    }

    [Fact]
    public void LocalPlayerAnimatesFromTheServersCommand()
    {
        using var server = new Server();
        LogIn(server);
        // The first DataHandler's DataBase holds the state that comes back for the local player.
        DataBase data = UnityEngine.Object.FindObjectsOfType<DataHandler>()[0].DataBaseInstance;
        // Holding W and LeftShift each frame must end with running set, vector (0, 1) and speeds 2
        // and 6, and "True" printed. W alone must then clear running and leave the local animator
        // at 0.5.
        Assert.True(Game.Until(() => data.isRunning, "W LeftShift"));
        Assert.Equal(new Vector2(0, 1), data.vector_data);
        Assert.Equal(2, data.walkSpeed);
        Assert.Equal(6, data.runSpeed);
        Assert.Contains("True", Game.Printed);
        Assert.True(Game.Until(() => !data.isRunning, "W"));
        Assert.Equal(0.5f, LocalModel().GetComponent<Animator>().GetFloat("freeLocomotionStateMovementSpeed"), 2);
    }

    [Fact]
    public void LocalPlayerWalksRunsJumpsAndTurns()
    {
        using var server = new Server();
        LogIn(server);
        Transform model = LocalModel().transform;
        // Two idle frames come first. At yaw 90 forward is +x, so 20 frames of W move x by 1.6 to
        // 2 from the spawn. After 20 more frames with LeftShift, the total distance from the spawn
        // is 6.5 to 8.
        Game.Frames(2);
        Game.Frames(20, "W");
        Assert.InRange(model.position.x - 5, 1.6f, 2f);
        Game.Frames(20, "W LeftShift");
        Assert.InRange(model.position.x - 5, 6.5f, 8f);
        // One frame of Space lifts the model above 0.3 within three frames. Thirty frames later it
        // is back on the ground, and 20 frames of A turn yaw from 90 down into 0 to 10.
        Game.Frames(1, "Space");
        Game.Frames(3);
        Assert.True(model.position.y > 0.3f);
        Game.Frames(30);
        Assert.Equal(0, model.position.y);
        Game.Frames(20, "A");
        Assert.InRange(model.eulerAngles.y, 0, 10);
    }

    [Fact]
    public void KeysAxesTransformAndMouseGoToTheServerEachFrame()
    {
        using var server = new Server();
        LogIn(server);
        WithDecimalComma(() =>
        {
            // One frame with W, right mouse and two number keys, under a comma-decimal culture. It
            // is followed by waiting for the mouse packet.
            Game.Frames(1, "W Mouse1 Alpha3 Alpha0");
            Assert.True(Game.Until(() => server.Log.Contains("[\"MouseInput_Request\",{\"mouseright\":\"1\",\"mouseleft\":\"0\"}]")));
        });
        string log = server.Log;
        Assert.Contains("[\"W\"]", log);
        Assert.Contains("[\"Fire2\"]", log);
        Assert.Contains("[\"number_3\"]", log);
        Assert.Contains("[\"number_0\"]", log);
        Assert.Contains("[\"HorizontalVerticalInput_Request\",{\"horizontal\":\"0\",\"vertical\":\"1\"}]", log);
        Assert.Contains("[\"Transform_Request\",{\"positionx\":\"", log);
        // No position or rotation string may contain a comma, so the transform is sent with dot
        // decimals even under the comma culture.
        Assert.DoesNotMatch("\"(position|rotation)[xyz]\":\"[^\"]*,", log);
        // DeltaTime goes out as a JSON number, not as a string like the other values.
        Assert.Contains("[\"DeltaTime\",0.05]", log);
        Assert.Contains("[\"LeftShift_up\"]", log);
    }

    [Fact]
    public void RemotePlayerLeavesOnDisconnect()
    {
        using var server = new Server();
        LogIn(server);
        using var other = new SecondPlayer(server);
        GameObject remote = Remote(other);
        other.Socket.DisconnectAsync().Wait();
        // remote == null becomes true once the object is destroyed, through UnityEngine.Object's
        // equality. The dictionary of network players must then be empty.
        Assert.True(Game.Until(() => remote == null));
        Assert.Empty(NeverRageGameWorld.GameWorld.localNetworkPlayersContainerDictionary);
    }

    [Fact]
    public void OfflineWorldSwitchesItsNetworkPartsOff()
    {
        // GameWorld is started directly with no Login, so no Client exists. The network parts
        // print their offline messages, the emitter is off and no LocalPlayer is created.
        Game.Start("GameWorld");
        Game.Frames(2, "W");
        Assert.Contains("Client Not Found By GameWorld", Game.Printed);
        Assert.Contains("EMITTER OFFLINE", Game.Printed);
        Assert.Contains("DATAHANDLER OFFLINE", Game.Printed);
        Assert.Contains("TRANSFORM RECEIVER TURNED OFF", Game.Printed);
        Assert.False(UnityEngine.Object.FindObjectsOfType<DataEmiter>()[0].enabled);
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<LocalPlayer>());
    }

    [Fact]
    public void MovesReachOnlyThePlayerWithThatId()
    {
        using var server = new Server();
        LogIn(server);
        using var first = new SecondPlayer(server);
        using var second = new SecondPlayer(server);
        Transform firstModel = Remote(first).GetComponentInChildren<GlobalPlayerModel>().transform;
        Transform secondModel = Remote(second).GetComponentInChildren<GlobalPlayerModel>().transform;
        first.Emit("Transform_Request", new Dictionary<string, string>
        {
            ["positionx"] = "-4", ["positiony"] = "0", ["positionz"] = "0", ["rotationx"] = "0", ["rotationy"] = "0", ["rotationz"] = "0"
        });
        Assert.True(Game.Until(() => firstModel.position == new Vector3(-4, 0, 0)));
        // The second remote still stands at the spawn point, so the move went only to the object
        // named by the sender's id.
        Assert.Equal(new Vector3(5, 0, 10), secondModel.position);
    }

    [Fact]
    public void UnknownDisconnectIsLoggedAndPlayGoesOn()
    {
        using var server = new Server();
        LogIn(server);
        // The stranger never sends "LoadedLevel", so the game has no object for it when it
        // disconnects.
        var stranger = new SecondPlayer(server, loadWorld: false);
        string id = stranger.Socket.Id;
        stranger.Socket.DisconnectAsync().Wait();
        // The disconnect of an unknown id is printed with that id, no exception is printed, and
        // the local player can still walk.
        Assert.True(Game.Until(() => Game.Printed.Contains("Disconnect LoggedInClient" + id)));
        Assert.DoesNotContain("Exception", Game.Printed);
        Vector3 start = LocalModel().transform.position;
        Game.Frames(10, "W");
        Assert.NotEqual(start, LocalModel().transform.position);
    }

    [Fact]
    public void IdentityIsMineOnlyForThisPlayersId()
    {
        // Sets the static id directly, without a server, so isMine is checked only against the id
        // given by NetworkViewID.
        LoginCleint.NetworkPlayerID = "me";
        var identity = new GameObject("Identity").AddComponent<LocalClientIdentity>();
        identity.NetworkViewID("someone else");
        Assert.False(identity.isMine());
        identity.NetworkViewID("me");
        Assert.True(identity.isMine());
    }
}
