// Does the Unity player's part: builds each scene's objects in code and runs one frame per line of input.
// The layout is this example's own, not the game's scenes.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        // Input floats are parsed and the status line is printed with the current culture, so
        // invariant culture keeps a dot as the decimal point.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Engine.Frame calls this hook for a pending level load, so it must be set before the
        // first frame.
        Application.buildScene = BuildScene;
        new GameObject("GameManager").AddComponent<GameManager>();
        GameManager.GetInstance().LoadLevel("InterfaceStart");
        // Loads take effect only at the end of Engine.Frame, so this frame builds the first scene.
        Engine.Frame();

        string line;
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
        {
            int frames = 1;
            // Keys are held only for the line that names them; a key named on consecutive lines
            // stays in Input.heldBefore and gives no new key-down.
            Input.keys.Clear();
            // Words: mouseN:x,y presses button N at screen point (x, y), scroll:d scrolls, a bare
            // number sets the frame count, a KeyCode name holds that key, and anything else is
            // ignored.
            foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = word.Split(':', ',');
                if (parts[0].StartsWith("mouse"))
                {
                    Input.mouseButton = int.Parse(parts[0].Substring(5));
                    Input.mousePosition = new Vector3(float.Parse(parts[1]), float.Parse(parts[2]), 0);
                }
                else if (parts[0] == "scroll")
                {
                    Input.scroll = float.Parse(parts[1]);
                }
                else if (int.TryParse(word, out int count))
                {
                    frames = count;
                }
                else if (Enum.TryParse(word, out KeyCode key))
                {
                    Input.keys.Add(key);
                }
            }

            // EndInput clears the mouse button and scroll after the first frame while keys stay
            // held, so "mouse0:400,300 5" clicks only once in its five frames.
            for (int i = 0; i < frames && !Application.hasQuit; i++)
            {
                Engine.Frame();
            }

            Console.WriteLine(Status());
        }
    }

    private static string Status()
    {
        World world = World.GetInstance();
        // With no World yet, or no character followed because the camera controller has no parent,
        // only the level name is printed.
        if (!world || !world.cameraController.transform.parent)
        {
            return Application.loadedLevelName;
        }

        Character followed = world.cameraController.transform.parent.GetComponent<Character>();
        return string.Join(" ", Application.loadedLevelName, followed.name, "force", followed.forceMultiplier,
            "joints", followed.gameObject.GetComponents<SpringJoint>().Length, "red", world.red.transform.position,
            "green", world.green.transform.position, "blue", world.blue.transform.position,
            "zoom", Camera.main.orthographicSize, "platform", GameObject.Find("Platform").transform.position.y.ToString("F1"));
    }

    public static void BuildScene(string scene)
    {
        // Other scenes become one object carrying the component whose type in the game's assembly
        // has exactly the scene's name.
        if (!scene.StartsWith("Level"))
        {
            new GameObject(scene).AddComponent(typeof(GameManager).Assembly.GetType(scene));
            return;
        }

        // A centre at y -0.5 and a height of 1 put the floor's top at y 0.
        GameObject floor = Create("Floor", new Vector3(0, -0.5f, 0), null);
        floor.transform.localScale = new Vector3(20, 1, 20);
        floor.AddComponent<Collider>();
        floor.AddComponent<MeshRenderer>();
        floor.AddComponent<Block>();

        GameObject cameraController = Create("CameraController", new Vector3(0, 0, 0), null);
        cameraController.AddComponent<CameraController>();
        Create("Camera", new Vector3(0, 0, -10), cameraController.transform).AddComponent<Camera>().orthographicSize = 5;

        World world = Create("World", new Vector3(0, 0, 0), null).AddComponent<World>();
        world.cameraController = cameraController.GetComponent<CameraController>();
        world.red = CreateCharacter("Red", new Vector3(-3, 0, 0), CharacterType.RED);
        world.green = CreateCharacter("Green", new Vector3(0, 0, 1), CharacterType.GREEN);
        world.blue = CreateCharacter("Blue", new Vector3(1, 0, 0), CharacterType.BLUE);

        Create("Sign", new Vector3(0, 0, 0), null);
        Create("Ring", new Vector3(0, 0, 0), null).AddComponent<Ring>();

        GameObject platformSwitch = Create("Switch", new Vector3(-6, 0.5f, 0), null);
        platformSwitch.AddComponent<Collider>().isTrigger = true;
        platformSwitch.AddComponent<Switch>();
        Create("Platform", new Vector3(-6, 0.1f, 3), null).AddComponent<SwitchPlatform>().platformSwitch = platformSwitch.GetComponent<Switch>();

        // A trigger strip 20 wide along x and 1 deep, spanning z -6.5 to -5.5.
        GameObject pit = Create("Pit", new Vector3(0, 0.5f, -6), null);
        pit.transform.localScale = new Vector3(20, 1, 1);
        pit.layer = 8;
        pit.AddComponent<Collider>().isTrigger = true;
        pit.AddComponent<FailFloor>();
    }

    private static Character CreateCharacter(string colour, Vector3 position, CharacterType type)
    {
        GameObject body = Create(colour + "Character", position, null);
        body.AddComponent<Rigidbody>();
        Character character = body.AddComponent<Character>();
        character.type = type;
        // The collider sits on this child, so clicks and triggers find the mesh object, not the
        // body holding the Character.
        Create(colour + "Mesh", new Vector3(0, 0.5f, 0), body.transform).AddComponent<Collider>();
        return character;
    }

    private static GameObject Create(string name, Vector3 localPosition, Transform parent)
    {
        GameObject gameObject = new GameObject(name);
        // The parent setter keeps the world position, so setting the parent before localPosition
        // makes the given offset relative to the parent.
        gameObject.transform.parent = parent;
        gameObject.transform.localPosition = localPosition;
        return gameObject;
    }
}
