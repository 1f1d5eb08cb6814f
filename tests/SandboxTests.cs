/*
 * xUnit tests for the sandbox scenes, each started alone through Game and played frame by frame.
 * An input line either lists the keys held that frame, as in "W D", or sets controls and names
 * events, as in "Resolution=2" or "Dialogue.NextTest". The assertions check the object named
 * "Player", meaning its transform and its Animator parameters. Some tests also check drawn GUI
 * rects, printed lines, settings statics or shared assets. Distances and angles are given as
 * ranges or exact values reached after a set number of frames.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The sandbox scenes' character controllers, UI and small scripts.
/// </summary>
public class SandboxTests
{
    /// <summary>
    /// Looks the object up on every use, so each test sees the Player of the scene it started.
    /// </summary>
    static GameObject Player
    {
        get { return GameObject.Find("Player"); }
    }

    static Animator Animator
    {
        get { return Player.GetComponent<Animator>(); }
    }

    [Fact]
    public void HeavyMovementJogsTowardTheInputAndRaisesTheShield()
    {
        Game.Start("HeavyMovement");
        // Holding W and D sets Vertical to 1 and turns yaw into 20 to 45 within ten frames. W with
        // A gives Horizontal 0, because strafing stops while jogging.
        Game.Frames(10, "W D");
        Assert.Equal(1, Animator.GetFloat("Vertical"));
        Assert.InRange(Player.transform.eulerAngles.y, 20, 45);
        Game.Frames(1, "W A");
        Assert.Equal(0, Animator.GetFloat("Horizontal"));
        // The shield is up in the frame Mouse1 is held and down in the next frame without it.
        Game.Frames(1, "Mouse1");
        Assert.True(Animator.GetBool("isShieldUp"));
        Game.Frames(1);
        Assert.False(Animator.GetBool("isShieldUp"));
    }

    [Fact]
    public void HeavyMovementStrafesOnlyWhenNotJoggingAndHoldsTheShield()
    {
        Game.Start("HeavyMovement");
        // A alone for 20 frames strafes with Horizontal -1 while yaw settles between 15 and 18.
        Game.Frames(20, "A");
        Assert.Equal(-1, Animator.GetFloat("Horizontal"));
        Assert.InRange(Player.transform.eulerAngles.y, 15, 18);
        Game.Frames(1, "W A");
        Assert.Equal(0, Animator.GetFloat("Horizontal"));
        Assert.Equal(1, Animator.GetFloat("Vertical"));
        // Three frames of holding Mouse1 keep the shield up.
        Game.Frames(3, "Mouse1");
        Assert.True(Animator.GetBool("isShieldUp"));
    }

    [Fact]
    public void ControllerManagerWalksRunsAndSwitchesToCombat()
    {
        Game.Start("Test_PlayerControllerManager");
        // Player starts at z = 10. Twenty frames of W walk 1.6 to 2 with speed 0.5, and 20 frames
        // with LeftShift run another 5 to 6.1 with speed 1.
        Game.Frames(20, "W");
        Assert.InRange(Player.transform.position.z - 10, 1.6f, 2f);
        Assert.Equal(0.5f, Animator.GetFloat("freeLocomotionStateMovementSpeed"), 2);
        Vector3 start = Player.transform.position;
        Game.Frames(20, "W LeftShift");
        Assert.InRange(Player.transform.position.z - start.z, 5f, 6.1f);
        Assert.Equal(1f, Animator.GetFloat("freeLocomotionStateMovementSpeed"), 2);
        // Twenty idle frames, then one frame of E and one idle frame, switch to combat.
        Game.Frames(20);
        Game.Frames(1, "E");
        Game.Frames(1);
        Assert.True(Animator.GetBool("isInCombat"));
        start = Player.transform.position;
        // In combat, 10 frames of W move forward 1 to 1.5 and 11 frames of S move back 1 to 1.6.
        Game.Frames(10, "W");
        Assert.InRange(Player.transform.position.z - start.z, 1f, 1.5f);
        start = Player.transform.position;
        Game.Frames(11, "S");
        Assert.InRange(Player.transform.position.z - start.z, -1.6f, -1f);
        Game.Frames(1, "Mouse1");
        Assert.True(Animator.GetBool("isShieldUp"));
        // Pressing E while Mouse1 is held leaves combat, and in the frame after, both combat and
        // shield are off.
        Game.Frames(1, "Mouse1 E");
        Game.Frames(1, "Mouse1");
        Assert.False(Animator.GetBool("isInCombat"));
        Assert.False(Animator.GetBool("isShieldUp"));
    }

    [Fact]
    public void FlightMovesTurnsAndLifts()
    {
        Game.Start("Flight");
        Game.Frames(20, "W");
        // Twenty frames of W move z exactly 20, so one unit a frame. One frame of D turns yaw to
        // 5, and one frame of Space lifts by 0.45 and sets isFlying.
        Assert.Equal(20, Player.transform.position.z, 3);
        Game.Frames(1, "D");
        Assert.Equal(5, Player.transform.eulerAngles.y, 3);
        float height = Player.transform.position.y;
        Game.Frames(1, "Space");
        Assert.Equal(height + 0.45f, Player.transform.position.y, 3);
        Assert.True(Animator.GetBool("isFlying"));
    }

    [Fact]
    public void FlightControllerManagerDrivesClimbsFallsAndTurns()
    {
        Game.Start("FlightControllerManager");
        // One idle frame first. Twenty frames of W then move z to exactly 16, that is 0.8 a frame.
        Game.Frames(1);
        Game.Frames(20, "W");
        Assert.Equal(16, Player.transform.position.z, 3);
        Game.Frames(1, "Space");
        // Space lifts above 0.3; 20 frames later the player is back at height 0, and one frame of
        // D turns yaw to 6.
        Assert.True(Player.transform.position.y > 0.3f);
        Game.Frames(20);
        Assert.Equal(0, Player.transform.position.y);
        Game.Frames(1, "D");
        Assert.Equal(6, Player.transform.eulerAngles.y, 3);
    }

    [Fact]
    public void DashCarriesTheObjectForwardForItsDuration()
    {
        Game.Start("Dash");
        // One LeftShift frame and 20 more frames carry the player 9.9 to 11.1 along z. Two
        // LeftShift frames in a row then add about 2 more.
        Game.Frames(1, "LeftShift");
        Game.Frames(20);
        Assert.InRange(Player.transform.position.z - 10, 9.9f, 11.1f);
        Game.Frames(1, "LeftShift");
        Game.Frames(1, "LeftShift");
        Assert.InRange(Player.transform.position.z - 10, 11.9f, 13.1f);
    }

    [Fact]
    public void MeshSwapCopiesTheOtherMeshOnEachPress()
    {
        Game.Start("MeshSwap");
        // The Other object's mesh is read first, to show below that it stays the same object.
        Mesh other = GameObject.Find("Other").GetComponent<MeshFilter>().sharedMesh;
        Game.Frames(1, "V");
        Mesh first = Player.GetComponent<MeshFilter>().sharedMesh;
        // A frame without V separates the two presses.
        Game.Frames(1);
        Game.Frames(1, "V");
        Mesh second = Player.GetComponent<MeshFilter>().sharedMesh;
        // Each press gives Player a new clone of Other's mesh, named "OtherMesh(Clone)", while
        // Other keeps its own mesh.
        Assert.Equal("OtherMesh(Clone)", first.name);
        Assert.NotSame(other, first);
        Assert.NotSame(first, second);
        Assert.Same(other, GameObject.Find("Other").GetComponent<MeshFilter>().sharedMesh);
    }

    [Fact]
    public void CrossHairIsDrawnAtTheObjectRaisedByItsLookHeight()
    {
        Game.Start("CrossHair");
        Game.Frames(1);
        // The first drawn rect is 32 by 32 at (640, 360).
        Assert.Equal(new Rect(640, 360, 32, 32), GUI.drawn[0].Key);
        // LookHeight takes a string. After "20", y moves from 360 to 340, and after "15" then
        // "-55" it is still 340.
        Player.SendMessage("LookHeight", "20");
        Game.Frames(1);
        Assert.Equal(340, GUI.drawn[0].Key.y);
        Player.SendMessage("LookHeight", "15");
        Player.SendMessage("LookHeight", "-55");
        Game.Frames(1);
        Assert.Equal(340, GUI.drawn[0].Key.y);
    }

    [Fact]
    public void RotatePlayerPitchesAndMapsTheAngle()
    {
        Game.Start("CrossHair");
        RotatePlayer rotate = Player.GetComponent<RotatePlayer>();
        // SetRotation "10" pitches the player to x = 350, which Unity reports in 0 to 360.
        // GetAngle maps that back to -10. CheckAngle keeps 10 and maps 190 to 190 - 360 = -170.
        Player.SendMessage("SetRotation", "10");
        Assert.Equal(350, Player.transform.eulerAngles.x, 3);
        Assert.Equal(-10, rotate.GetAngle(), 3);
        Assert.Equal(10, rotate.CheckAngle(10));
        Assert.Equal(-170, rotate.CheckAngle(190));
    }

    [Fact]
    public void DialogueTypesEachSentenceAndStopsAtTheLast()
    {
        Game.Start("Dialogue");
        Text text = GameObject.Find("Dialogue").GetComponent<Text>();
        // The text types out frame by frame: "H" after one frame, "Hello" after five, the whole
        // first sentence after fifteen.
        Game.Frames(1);
        Assert.Equal("H", text.text);
        Game.Frames(4);
        Assert.Equal("Hello", text.text);
        Game.Frames(10);
        Assert.Equal("Hello there.", text.text);
        // Dialogue.NextTest starts the next sentence, shown as "Sh" in the same frame.
        Game.Frames(1, "Dialogue.NextTest");
        Assert.Equal("Sh", text.text);
        Game.Frames(3);
        Assert.Equal("Shall", text.text);
        Game.Frames(1, "Dialogue.NextTest");
        Game.Frames(5);
        Assert.Equal("Bye.", text.text);
        // "Bye." is the last sentence, so one more NextTest leaves it in place.
        Game.Frames(1, "Dialogue.NextTest");
        Game.Frames(5);
        Assert.Equal("Bye.", text.text);
    }

    [Fact]
    public void SettingsApplyEachControlsOwnSetting()
    {
        Game.Start("Settings");
        // Each setting is named with its value in the input line, as a player would set that
        // control.
        Game.Frames(1, "Fullscreen=true");
        Assert.True(Screen.fullScreen);
        Assert.Equal(1, QualitySettings.vSyncCount);
        Game.Frames(1, "Resolution=2");
        Assert.Equal(1920, Screen.width);
        Assert.True(Screen.fullScreen);
        // TextureQuality 1 gives masterTextureLimit 1, Antialiasing 2 gives 4 samples and VSync 2
        // gives vSyncCount 2. The width stays 1920, so these controls leave the resolution alone.
        Game.Frames(1, "TextureQuality=1 Antialiasing=2 VSync=2 MusicVolume=0.3");
        Assert.Equal(1, QualitySettings.masterTextureLimit);
        Assert.Equal(4, QualitySettings.antiAliasing);
        Assert.Equal(2, QualitySettings.vSyncCount);
        Assert.Equal(0.3f, GameObject.Find("Music").GetComponent<AudioSource>().volume);
        Assert.Equal(1920, Screen.width);
        Game.Frames(1, "Resolution=0 Fullscreen=false");
        Assert.Equal(800, Screen.width);
        // Option 0 of the resolution dropdown reads "800 x 600 @ 60Hz" and sets the width to 800.
        Assert.Equal("800 x 600 @ 60Hz", GameObject.Find("Resolution").GetComponent<Dropdown>().options[0].text);
        SettingManager settings = GameObject.Find("Settings").GetComponent<SettingManager>();
        // Turns the manager off and on, then shows that choosing option 4 still sets 1920.
        settings.enabled = false;
        settings.enabled = true;
        Game.Frames(1, "Resolution=4");
        Assert.Equal(1920, Screen.width);
    }

    [Fact]
    public void KeyBindingRebindsStabToR()
    {
        Game.Start("KeyBinding");
        Game.Frames(1, "R");
        // The output is split into lines, so only a line that is exactly "True" counts.
        Assert.DoesNotContain("True", Game.Printed.Split(Environment.NewLine));
        // A frame with F prints "True", and the stab binding is then R.
        Game.Frames(1, "F");
        Assert.Contains("True", Game.Printed.Split(Environment.NewLine));
        Assert.Equal(KeyCode.R, inputManager.instance.keyBinding.keyBindingVariable);
        // Clears the shared output so the checks that follow see only new lines.
        Game.Output.GetStringBuilder().Clear();
        Game.Frames(1);
        // After the rebinding, F prints no "True" line and R does. "Jump" has no key bound.
        Game.Frames(1, "F");
        Assert.DoesNotContain("True", Game.Printed.Split(Environment.NewLine));
        Game.Frames(1, "R");
        Assert.Contains("True", Game.Printed.Split(Environment.NewLine));
        Assert.Equal(KeyCode.None, inputManager.instance.keyBinding.SkillBindingKeys("Jump"));
    }

    [Fact]
    public void EmitterHandlerSetsTheSharedSpeeds()
    {
        Game.Start("EmitterHandler");
        Game.Frames(1);
        // The scene prints "7 2 1", and the emitter asset it shares now holds run speed 7 and walk
        // speed 2.
        Assert.Contains("7 2 1", Game.Printed);
        LocalPlayerDataEmitter asset = UnityEngine.Object.FindObjectsOfType<EmitterHandler>()[0].PlayerDataEmitter;
        Assert.Equal(7, asset.runSpeed);
        Assert.Equal(2, asset.walkSpeed);
    }

    [Fact]
    public void ChangeTestCopiesOnlyTheOtherIdentitysId()
    {
        Game.Start("ChangeTest");
        // The input "Player?" makes the scene print both identities. myIdentity shows PlayerOne
        // and Forest, and myOtherIdentity shows 9 with an empty core.
        Game.Frames(1, "Player?");
        Assert.Contains("myIdentity = {GlobalPlayerID = PlayerOne, core = Forest}", Game.Printed);
        Assert.Contains("ID = PlayerOne", Game.Printed);
        Assert.Contains("myOtherIdentity = {GlobalPlayerID = 9, core = }", Game.Printed);
    }
}
