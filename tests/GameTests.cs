/*
 * xUnit tests that play the game through the stub engine. The constructor wipes every static
 * engine list and input value and adds a fresh GameManager, and xUnit builds a new instance per
 * test, so each test starts from nothing. Load queues a level and runs the frame that builds it,
 * Frames holds a set of keys for a number of frames, and Click aims the mouse at a named object
 * and runs one frame. Each test then checks level names, velocities, joints and camera state.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GameTests
{
    public GameTests()
    {
        Engine.Clear();
        Application.buildScene = Program.BuildScene;
        new GameObject("GameManager").AddComponent<GameManager>();
    }

    private static void Load(string level)
    {
        GameManager.GetInstance().LoadLevel(level);
        // The scene is built at the end of this frame, so its behaviours get Start only in the
        // next one; for this reason, tests run one more frame before clicking.
        Frames(1);
    }

    private static void Frames(int count, params KeyCode[] keys)
    {
        // The set is replaced, so keys from an earlier call are released; Frames(3,
        // KeyCode.Return) gives a key-down only in its first frame.
        Input.keys = new HashSet<KeyCode>(keys);
        for (int i = 0; i < count; i++)
        {
            Engine.Frame();
        }
    }

    private static void Click(int button, string target)
    {
        Camera camera = Camera.main;
        Vector3 point = GameObject.Find(target).transform.position - camera.transform.position;
        // Inverts ScreenPointToRay, which takes 2 * size / 600 world units per pixel from the
        // centre (400, 300): with size 5, a target 1 unit right of the camera lands at x 460.
        Input.mousePosition = new Vector3(400, 300, 0) + point * (300 / camera.orthographicSize);
        Input.mouseButton = button;
        // EndInput resets the button after this frame, so a click lasts one frame.
        Frames(1);
    }

    private static Character Find(string name)
    {
        return GameObject.Find(name).GetComponent<Character>();
    }

    [Fact]
    public void ReturnLeadsThroughTheMenusAndEscapeQuits()
    {
        Load("InterfaceStart");
        Frames(2);
        Assert.Equal("InterfaceStart", Application.loadedLevelName);
        Frames(3, KeyCode.Return);
        Assert.Equal("InterfaceInstructions", Application.loadedLevelName);
        // A frame without Return lets Input.heldBefore drop it, so the next Return counts as a new
        // press.
        Frames(1);
        Frames(3, KeyCode.Return);
        Assert.Equal("Level1", Application.loadedLevelName);

        Load("InterfaceFail");
        Frames(3, KeyCode.Return);
        Assert.Equal("InterfaceInstructions", Application.loadedLevelName);
        Load("InterfaceWin");
        Frames(3, KeyCode.Return);
        Assert.Equal("InterfaceStart", Application.loadedLevelName);

        Assert.False(Application.hasQuit);
        Frames(1, KeyCode.Escape);
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void AllThreeInTheRingLoadTheNextLevel()
    {
        Load("Level1");
        // Sixty frames without input must not finish the level.
        Frames(60);
        Assert.Equal("Level1", Application.loadedLevelName);
        Frames(30, KeyCode.RightArrow);
        Assert.Equal("Level2", Application.loadedLevelName);

        Load("Level4");
        Frames(30, KeyCode.RightArrow);
        Assert.Equal("InterfaceWin", Application.loadedLevelName);
    }

    [Fact]
    public void WalkingIntoThePitLoadsTheFailScreen()
    {
        Load("Level1");
        Frames(1);
        Click(0, "BlueMesh");
        Frames(60, KeyCode.DownArrow);
        Assert.Equal("Level1", Application.loadedLevelName);
        Frames(60, KeyCode.DownArrow);
        Assert.Equal("InterfaceFail", Application.loadedLevelName);
    }

    [Fact]
    public void ClickingACharacterChoosesItAndTheCameraGoesOver()
    {
        Load("Level1");
        Frames(1);
        Character green = Find("GreenCharacter");
        Transform controller = GameObject.Find("CameraController").transform;
        Click(0, "GreenMesh");
        Assert.Same(green.transform, controller.parent);
        Frames(300);
        Assert.Equal(0, Vector3.Distance(green.transform.position, controller.position), 1);
        // Precision 0 rounds both values to whole degrees.
        Assert.Equal(90, controller.rotation.eulerAngles.y, 0);
        Assert.Equal(new Vector3(0, 4, 0), GameObject.Find("Sign").transform.localPosition);
        Assert.Same(GameObject.Find("GreenMesh").transform, GameObject.Find("Sign").transform.parent);

        Material floor = GameObject.Find("Floor").GetComponent<MeshRenderer>().material;
        Assert.Equal("Transparent/Diffuse", floor.shader.name);
        Assert.Equal(floor.color.r, floor.color.g);
        Assert.Equal(floor.color.r, floor.color.b);
        Assert.InRange(floor.color.r, 0, 30 / 255f);
        Assert.Equal(0.5f, floor.color.a);

        Click(0, "Floor");
        Frames(1, KeyCode.LeftArrow);
        Assert.Same(green.transform, controller.parent);
        Assert.True(green.GetComponent<Rigidbody>().velocity.z > 0);
        Assert.Equal(0, Find("RedCharacter").GetComponent<Rigidbody>().velocity.x);
    }

    [Fact]
    public void EachCharacterMovesOnItsOwnAxesAndJumpsOnlyFromTheFloor()
    {
        Load("Level1");
        Rigidbody red = Find("RedCharacter").GetComponent<Rigidbody>();
        Frames(1, KeyCode.UpArrow);
        Assert.Equal(new Vector3(0, 0, 0), red.velocity);
        Frames(20, KeyCode.RightArrow);
        Assert.InRange(red.velocity.x, 3, 3.34f);
        Frames(1, KeyCode.Space);
        Assert.Equal(10, red.velocity.y, 3);
        Frames(10);
        Frames(1, KeyCode.Space);
        Assert.Equal(10, red.velocity.y, 3);

        Click(0, "GreenMesh");
        Frames(1, KeyCode.LeftArrow);
        Rigidbody green = Find("GreenCharacter").GetComponent<Rigidbody>();
        Assert.True(green.velocity.x == 0 && green.velocity.z > 0);
        Frames(1, KeyCode.RightArrow);
        Assert.Equal(0, green.velocity.z, 3);

        Click(0, "BlueMesh");
        Frames(1, KeyCode.UpArrow, KeyCode.RightArrow);
        Rigidbody blue = Find("BlueCharacter").GetComponent<Rigidbody>();
        Assert.True(blue.velocity.x > 0 && blue.velocity.z > 0);
    }

    [Fact]
    public void ClickingANearCharacterTiesAndUntiesIt()
    {
        Load("Level1");
        Frames(1);
        // Green at (0, 0, 1) stands about 1.41 from Blue at (1, 0, 0) but about 3.16 from Red at
        // (-3, 0, 0), so only Blue is near enough in the clicks below.
        Click(0, "GreenMesh");
        Character green = Find("GreenCharacter");
        Click(1, "BlueMesh");
        SpringJoint joint = Assert.Single(green.gameObject.GetComponents<SpringJoint>());
        Assert.Same(Find("BlueCharacter").GetComponent<Rigidbody>(), joint.connectedBody);
        Assert.Equal(40, green.forceMultiplier);
        // Button 1 ties and raises the force multiplier from 20 to 40; button 2 on the tied
        // character unties it.
        Click(2, "BlueMesh");
        Assert.Empty(green.gameObject.GetComponents<SpringJoint>());
        Assert.Equal(20, green.forceMultiplier);

        Click(1, "RedMesh");
        Assert.Empty(green.gameObject.GetComponents<SpringJoint>());
        Click(2, "BlueMesh");
        Assert.Single(green.gameObject.GetComponents<SpringJoint>());
        Click(0, "RedMesh");
        Assert.Empty(green.gameObject.GetComponents<SpringJoint>());
        Assert.Equal(20, green.forceMultiplier);
        Click(0, "GreenMesh");
        Click(1, "BlueMesh");
        Assert.Single(green.gameObject.GetComponents<SpringJoint>());
    }

    [Fact]
    public void TheWheelZoomsBetweenThreeAndTwenty()
    {
        Load("Level1");
        for (int i = 0; i < 20; i++)
        {
            Input.scroll = -1;
            Frames(1);
            // The camera is built at size 5, and each scroll step changes it by 1 within 3 to 20.
            // Down steps give 4, then 3 from the second step on; up steps from 3 give 4, 5 and so
            // on, until 20 at the seventeenth.
            Assert.Equal(Mathf.Max(4 - i, 3), Camera.main.orthographicSize);
        }

        for (int i = 0; i < 20; i++)
        {
            Input.scroll = 1;
            Frames(1);
            Assert.Equal(Mathf.Min(4 + i, 20), Camera.main.orthographicSize);
        }
    }

    [Fact]
    public void ACharacterOnTheSwitchRaisesThePlatform()
    {
        Load("Level1");
        Transform platform = GameObject.Find("Platform").transform;
        Frames(70, KeyCode.LeftArrow);
        // Red starts at x -3 and must reach the switch at x -6 before the platform rises from its
        // built height of 0.1.
        Assert.InRange(platform.position.y, 2, 4.5f);
        Frames(60);
        Assert.InRange(platform.position.y, -0.1f, 0.2f);

        Load("Level1");
        // Red alone then falls short of the two needed, so the platform stays at 0.1.
        GameObject.Find("Switch").GetComponent<Switch>().neededForPlatformExecution = 2;
        Frames(70, KeyCode.LeftArrow);
        Assert.Equal(0.1f, GameObject.Find("Platform").transform.position.y, 3);
    }
}
