// The engine's part for the game: builds the scene "Main" in code and runs it a frame at a time
// on typed input, one step a line: [frames] [keys held] [@x,y for the mouse in screen pixels].
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        // Invariant culture makes float.TryParse in Step read "1.5" with a dot and makes At print
        // F2 values with a dot, whatever the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Load();
        string line;
        // Input ends when ReadLine gives null. Each line advances the game and then prints one
        // State line, so output has one line per input line, plus any messages printed during the
        // step.
        while ((line = Console.ReadLine()) != null)
        {
            Step(line);
            Console.WriteLine(State());
        }
    }

    public static void Load()
    {
        // The builder must be registered before Load, because Engine.Load looks the name up in
        // Scenes and only prints a message for a name it does not know.
        Engine.Scenes["Main"] = Scene;
        Engine.Load("Main");
    }

    static void Scene()
    {
        Camera camera = Make("Main Camera", 0, 0).AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 0, -10);
        // With orthographicSize 5 and 800x500 pixels the aspect is 1.6, so the view spans x -8..8
        // and y -5..5. Screen pixel (400,250) maps to world (0,0), and (650,250) maps to x =
        // (650/800*2-1)*5*1.6 = 5.
        camera.orthographicSize = 5;
        camera.pixelWidth = 800;
        camera.pixelHeight = 500;
        Make("Win", 0, 0).AddComponent<Win>();
        Make("FoodManage", 0, 0).AddComponent<FoodManage>();
        for (int x = -2; x <= 2; x++)
        {
            // Five 0.5x0.5 food pieces sit at x = -2, -1, 0, 1, 2 on y = 0.
            GameObject food = Make("Food", x, 0, 0.5f, 0.5f);
            food.layer = LayerMask.NameToLayer("Food");
            food.AddComponent<Food>();
        }
        foreach (var (x, y) in new[] { (-7, 4), (7, 4), (7, -4) })
        {
            GameObject hand = Make("Enemy hand", x, y, 1, 1);
            // State, Win and the tests find the enemy hands by this tag, so the tag is what they
            // are counted and stopped by.
            hand.tag = "PlayerHand";
            hand.layer = LayerMask.NameToLayer("Hand");
            HandAI ai = hand.AddComponent<HandAI>();
            ai.DisJudge = 0.1f;
            ai.CanSkillEffect = true;
            ai.StopSkillTime = 3;
        }
        GameObject player = Make("Player hand", 0, -3, 1, 1);
        player.AddComponent<AudioSource>();
        LeftHandCtrl ctrl = player.AddComponent<LeftHandCtrl>();
        ctrl.Speed = 5;
        ctrl.HitKey = KeyCode.Space;
        GameObject frame = Make("Photo frame", 0, 0, 3, 2);
        frame.AddComponent<AudioSource>();
        PlayerCamera photo = frame.AddComponent<PlayerCamera>();
        photo.CameraCD = 1;
        photo.WinNeedFood = 3;
        Make("PlayerSkill", 0, 0).AddComponent<PlayerSkill>().SkillKey = KeyCode.E;
        LevelManage level = Make("LevelManage", 0, 0).AddComponent<LevelManage>();
        level.key = KeyCode.R;
        level.LevelName = "Main";
    }

    static GameObject Make(string name, float x, float y, float width = 0, float height = 0)
    {
        GameObject g = new GameObject(name);
        g.transform.position = new Vector3(x, y, 0);
        // A collider is added only when a width is given, so Main Camera, Win, FoodManage,
        // PlayerSkill and LevelManage take no part in trigger checks.
        if (width > 0)
        {
            g.AddComponent<Collider2D>().size = new Vector3(width, height, 0);
        }
        return g;
    }

    public static void Step(string line)
    {
        // With no number in the line, it steps one frame. If a line holds several numbers, the
        // last one counts, and a count of 0 or less steps no frame.
        int frames = 1;
        List<KeyCode> keys = new List<KeyCode>();
        foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            // "@" is tested first and int before KeyCode. Enum.TryParse would also accept a
            // numeric string, so checking int first makes "5" a frame count rather than a key. The
            // key match ignores case, so "space" works.
            string[] xy = word.Substring(1).Split(',');
            if (word[0] == '@' && xy.Length == 2 && float.TryParse(xy[0], out float x) && float.TryParse(xy[1], out float y))
            {
                // Input.mousePosition is static, so the position stays in force for later lines
                // until another @x,y sets it.
                Input.mousePosition = new Vector3(x, y, 0);
            }
            else if (int.TryParse(word, out int n))
            {
                frames = n;
            }
            else if (Enum.TryParse(word, true, out KeyCode key))
            {
                keys.Add(key);
            }
            else
            {
                Console.WriteLine($"'{word}' is no frame count, key name or @x,y");
            }
        }
        for (int i = 0; i < frames; i++)
        {
            // The same held keys go to every frame of the line. GetKeyDown is therefore true only
            // in the line's first frame, and only if the key was not held in the last frame before
            // it.
            Engine.Frame(1 / 60f, keys.ToArray());
        }
    }

    public static string State()
    {
        IEnumerable<string> hands = GameObject.FindGameObjectsWithTag("PlayerHand")
            .Select(h => h.GetComponent<HandAI>().stage + " " + At(h));
        return $"hands: {string.Join(" ", hands)} | food: {GameObject.FindGameObjectsWithTag("Food").Length}"
            + $" | player: {At(GameObject.FindObjectOfType<LeftHandCtrl>().gameObject)}"
            + $" | frame: {At(GameObject.FindObjectOfType<PlayerCamera>().gameObject)}";
    }

    /// <summary>
    /// F2 rounds each coordinate to two decimals, so small moves can look unchanged in State.
    /// </summary>
    static string At(GameObject g) => $"({g.transform.position.x:F2}, {g.transform.position.y:F2})";
}
