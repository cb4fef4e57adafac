// The two scenes that the scripts load by name, built as the engine would load them: only the
// objects, components and field values that the scripts look up and use.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        // These sizes are set before any scene is built, because Camera.ScreenToWorldPoint and
        // Program's on-screen check read them.
        Screen.width = 480;
        Screen.height = 800;
        // The keys are the names given to Engine.Load and SceneManager.LoadScene.
        Engine.builders["tables"] = Tables;
        Engine.builders["airtable"] = Airtable;
    }

    // The menu.
    static void Tables()
    {
        GameObject controllerObject = new GameObject("Controller");
        Controller controller = controllerObject.AddComponent<Controller>();
        controllerObject.AddComponent<AudioSource>();
        controller.ntables = 6;
        // Only Table0 starts active. Main0 to Main3 are active, and Main4, the panel of mallet
        // buttons, is hidden.
        controller.tables = Objects("Table", 6, i => i == 0);
        controller.mains = Objects("Main", 5, i => i < 4);
        string[] names = { "OnePlayer", "TwoPlayers", "NoAds", "Leaderboard", "Restore", "Novice", "Rookie", "Champion" };
        Action[] handlers = { controller.Button1, controller.Button2, controller.BuyNoAds, controller.Button4, controller.Button5,
            controller.Button1, controller.Button2, controller.Button3 };
        // Names and handlers pair by index. The first five buttons are active at y 300, 220, 140,
        // 60 and -20. Because of i % 5, Novice, Rookie and Champion are hidden and placed back at
        // 300, 220 and 140, sharing Button1 to Button3.
        controller.mbuttons = names.Select((name, i) => Button(name, handlers[i], null, i < 5, 300 - 80 * (i % 5))).ToArray();
        Action[] mallets = { controller.Button1, controller.Button2, controller.Button3, controller.Button4 };
        GameObject panel = controller.mains[4];
        // SButton[0] is the panel's own Image, and SButton[1] to [4] are those of Mallet1 to
        // Mallet4. These buttons are children of the hidden panel, so they are hidden with it.
        controller.SButton = new[] { panel.AddComponent<Image>() }
            .Concat(mallets.Select((handler, i) => Button("Mallet" + (i + 1), handler, panel).GetComponent<Image>())).ToArray();
        controller.TSelect = new Sprite { name = "TSelect" };
        controller.TPlayer = Text("TPlayer", "Player 1", panel);
        controller.left = Button("Left", controller.TablesMinus);
        controller.right = Button("Right", controller.TablesPlus);
        // Buy starts hidden, while Left, Right and Start are active.
        controller.buttonBuy = Button("Buy", controller.BuyT, null, false);
        controller.buttonStart = Button("Start", controller.Button0);
        Purchaser purchaser = new GameObject("Purchaser").AddComponent<Purchaser>();
        // The Purchaser and the Controller each hold the other's object.
        purchaser.controlerObject = controllerObject;
        controller.purchaserObject = purchaser.gameObject;
    }

    // The match, on a table from x -1.224 to 1.224 and z 1.683 to 6.324, its surface at y 1.66.
    static void Airtable()
    {
        Game game = new GameObject("Game").AddComponent<Game>();
        game.tables = Objects("Table", 6, i => false);
        game.Colls = Objects("Colls", 2, i => false);
        // Cam3D is made first, so it is Camera.main here, the first active object with a camera.
        Camera cam3D = Camera("Cam3D", new Vector3(0, 5, 2));
        Camera cam2D = Camera("Cam2D", new Vector3(0, 10, 4));
        // Player one's four mallets stand active at z 2.2, with colliders MP1-0 to MP1-3; player
        // two's stand hidden at z 5.8.
        game.MP1 = Enumerable.Range(0, 4).Select(i => Mallet("M" + i, "MP1-" + i, 2.2f, true)).ToArray();
        game.MP2 = Enumerable.Range(0, 4).Select(i => Mallet("P2M" + i, "MP2-" + i, 5.8f, false)).ToArray();
        foreach (GameObject mallet in game.MP1)
        {
            NewPlayer1 player = mallet.AddComponent<NewPlayer1>();
            player.cam2D = cam2D;
            player.cam3D = cam3D;
        }
        foreach (GameObject mallet in game.MP2)
        {
            NewPlayer2 player = mallet.AddComponent<NewPlayer2>();
            player.cam2D = cam2D;
            player.cam3D = cam3D;
        }
        // The device mallet stands active at z 6.1, near the far end.
        game.MD = Mallet("MD", "Device", 6.1f, true);
        game.MD.AddComponent<MalletDevice>();

        // The puck rests at y 1.69, just above the surface at 1.66, and at z 3.2, on the near half
        // of a table whose middle is about 4.0.
        GameObject puckObject = Body("Puck01", new Vector3(0, 1.69f, 3.2f));
        puckObject.AddComponent<Rigidbody>();
        Puck puck = puckObject.AddComponent<Puck>();
        puck.source = puckObject.AddComponent<AudioSource>();
        puck.source2 = puckObject.AddComponent<AudioSource>();
        // Resources.Load here gives an AudioClip named by the path, so these casts hold.
        puck.malletChoc = (AudioClip)Resources.Load("malletChoc");
        puck.tableChoc = (AudioClip)Resources.Load("tableChoc");
        puck.publicChoc = (AudioClip)Resources.Load("publicChoc");
        // The goals lie just past the table's ends: z 6.4 is beyond 6.324 and z 1.6 is before
        // 1.683. Only the near goal is marked player.
        Body("GoalDevice", new Vector3(0, 1.66f, 6.4f)).AddComponent<DeviceGoal>().player = false;
        Body("GoalPlayer", new Vector3(0, 1.66f, 1.6f)).AddComponent<DeviceGoal>().player = true;
        // The borders sit at x ±1.3, just past the table's ±1.224.
        Body("BordLeft", new Vector3(-1.3f, 1.66f, 4));
        Body("BordRight", new Vector3(1.3f, 1.66f, 4));

        game.T2D = new Sprite { name = "T2D" };
        game.T3D = new Sprite { name = "T3D" };
        game.D2D3D = Button("View", game.DChange);
        game.DButton = game.D2D3D.GetComponent<Image>();
        game.DButton.sprite = game.T2D;
        // No field keeps Exit; only its listener refers to the Game.
        Button("Exit", game.Exit);
        game.scoreText = Text("Score", "0 - 0");
        // The goal banner and both win texts start hidden.
        game.goal = Text("Goal", "GOAL", null, false).gameObject;
        game.winText1 = Text("WinText1", "", null, false);
        game.winText2 = Text("WinText2", "", null, false);
    }

    /// <summary>
    /// Each object is named with its index, so Objects("Table", 6, …) gives Table0 to Table5.
    /// </summary>
    static GameObject[] Objects(string name, int count, Func<int, bool> active) =>
        Enumerable.Range(0, count).Select(i => Object(name + i, null, active(i))).ToArray();

    static GameObject Object(string name, GameObject parent = null, bool active = true)
    {
        GameObject gameObject = new GameObject(name, parent);
        // A hidden object hides its children too, since activeInHierarchy checks the parents.
        gameObject.SetActive(active);
        return gameObject;
    }

    // A UI object: a RectTransform, an Image, a Button wired to its handler.
    static GameObject Button(string name, Action onClick, GameObject parent = null, bool active = true, float y = 0)
    {
        GameObject gameObject = Object(name, parent, active);
        // Every button has anchored x 0, so it counts as on screen until a script moves it.
        gameObject.AddComponent<RectTransform>().anchoredPosition = new Vector2(0, y);
        gameObject.AddComponent<Image>();
        gameObject.AddComponent<Button>().onClick.AddListener(onClick);
        return gameObject;
    }

    static Text Text(string name, string text, GameObject parent = null, bool active = true)
    {
        GameObject gameObject = Object(name, parent, active);
        gameObject.AddComponent<RectTransform>();
        Text component = gameObject.AddComponent<Text>();
        component.text = text;
        return component;
    }

    static Camera Camera(string name, Vector3 position)
    {
        Camera camera = Object(name).AddComponent<Camera>();
        camera.transform.position = position;
        return camera;
    }

    // An object that the puck can touch: its collider bears its name.
    static GameObject Body(string name, Vector3 position, GameObject parent = null)
    {
        GameObject gameObject = Object(name, parent);
        gameObject.transform.position = position;
        // AddComponent gives the collider its object's name, and the hit command passes this
        // collider to the first object's scripts.
        gameObject.AddComponent<Collider>();
        return gameObject;
    }

    // A mallet with its body, and a collider named as Puck tells the players apart.
    static GameObject Mallet(string name, string collider, float z, bool active)
    {
        GameObject mallet = Object(name, null, active);
        mallet.transform.position = new Vector3(0, 1.66f, z);
        mallet.AddComponent<Rigidbody>();
        // The collider child copies the mallet's position once. Transform here keeps no link to
        // its parent, so the child does not follow later moves of the mallet.
        Body(collider, mallet.transform.position, mallet);
        return mallet;
    }
}
