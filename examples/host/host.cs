// The start. It does the engine's part for the game's scripts: builds each scene that a script of src/ sits in, its
// objects named after the scripts' public fields and wired to them as the editor would, calls Awake then Start, runs
// frames until no coroutine waits, follows SceneManager.LoadScene, presses the buttons named on the command line and
// prints what the screen shows.
// dotnet run --project examples/host -- SCENE [class.field=value | prefs.KEY=value | photon.room=NAME | METHOD] ...
using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class host
{
    // The scene on screen, built here or, when no script of src/ sits in it, only named.
    public static string scene;

    public static void Main(string[] args)
    {
        if (args.Length == 0)
        {
            Console.WriteLine("usage: dotnet run --project examples/host -- SCENE [class.field=value | prefs.KEY=value | photon.room=NAME | BUTTON] ...");
            return;
        }
        for (int i = 1; i < args.Length; i++)
        {
            if (args[i].Contains('='))
            {
                set(args[i]);
                continue;
            }
            if (scene == null)
            {
                load(args[0]);
            }
            press(args[i]);
        }
        if (scene == null)
        {
            load(args[0]);
        }
    }

    // class.field=value sets a static field of the game's classes, prefs.KEY=value a PlayerPrefs string,
    // photon.room=NAME opens a room in the Photon stand-in where another player waits.
    public static void set(string arg)
    {
        string[] pair = arg.Split('=', 2);
        string[] owner = pair[0].Split('.', 2);
        if (owner[0] == "prefs")
        {
            PlayerPrefs.SetString(owner[1], pair[1]);
        }
        else if (owner[0] == "photon")
        {
            PhotonNetwork.rooms.Add(new Room { Name = pair[1], PlayerCount = 1, MaxPlayers = 2 });
        }
        else
        {
            FieldInfo field = typeof(free_chose_color).Assembly.GetType(owner[0]).GetField(owner[1]);
            field.SetValue(null, Convert.ChangeType(pair[1], field.FieldType, CultureInfo.InvariantCulture));
        }
    }

    public static void load(string name)
    {
        Engine.clear();
        scene = name;
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "[{0:F1} s] scene {1}", Engine.time, name));
        if (build(name))
        {
            Engine.start();
            settle();
        }
        else
        {
            Console.WriteLine("  (no script of this project sits in it)");
        }
    }

    static void settle()
    {
        Engine.run();
        if (SceneManager.loaded != null)
        {
            load(SceneManager.loaded);
        }
        else
        {
            Console.Write(screen());
        }
    }

    // Presses a button: calls the public method of that name of a script in the scene.
    public static void press(string method)
    {
        Console.WriteLine("> " + method);
        foreach (GameObject o in Engine.objects.ToArray())
        {
            foreach (Component script in o.GetComponents())
            {
                MethodInfo button = script.GetType().GetMethod(method, Type.EmptyTypes);
                if (script is MonoBehaviour && button != null)
                {
                    button.Invoke(script, null);
                    settle();
                    return;
                }
            }
        }
        Console.WriteLine("  no button " + method + " here");
    }

    public static GameObject find(string name)
    {
        return Engine.objects.Find(o => o.name == name);
    }

    public static string screen()
    {
        StringBuilder shown = new StringBuilder();
        foreach (GameObject o in Engine.objects)
        {
            if (!o.activeInHierarchy)
            {
                continue;
            }
            shown.Append("  " + o.name);
            if (o.GetComponent<Text>() != null)
            {
                shown.Append(": \"" + o.GetComponent<Text>().text + "\"");
            }
            if (o.GetComponent<Image>() != null)
            {
                shown.Append(": " + o.GetComponent<Image>().color);
            }
            if (o.GetComponent<Button>() != null)
            {
                shown.Append(o.GetComponent<Button>().interactable ? ": enabled" : ": disabled");
            }
            shown.AppendLine();
        }
        if (player_status.type[0] != null)
        {
            shown.Append("  seats:");
            for (int i = 0; i < 4; i++)
            {
                shown.Append(" " + (i + 1) + " " + player_status.type[i] + " " + player_status.name1[i] + ";");
            }
            shown.AppendLine();
        }
        return shown.ToString();
    }

    static GameObject add(string name, GameObject parent)
    {
        GameObject o = new GameObject(name);
        o.transform.SetParent(parent.transform, false);
        return o;
    }

    static void pot<T>(GameObject root, string name) where T : Component, new()
    {
        GameObject o = add(name, root);
        o.AddComponent<Image>();
        o.AddComponent<T>();
    }

    static bool build(string name)
    {
        GameObject root = new GameObject(name);
        switch (name)
        {
            case "instruction":
                root.AddComponent<instruction_close>();
                break;
            case "game_history":
                root.AddComponent<game_history_sc>();
                break;
            case "game_hist_2player":
            case "game_hist_4players":
                GameObject row = add("prefabButton", add("mRect", root));
                add("frame", row);
                foreach (string part in new[] { "prize", "win_lose", "date" })
                {
                    add(part, row).AddComponent<Text>();
                }
                add("loading", root);
                add("pop_text", add("pop", root)).AddComponent<Text>();
                if (name == "game_hist_2player")
                {
                    root.AddComponent<gs_two>();
                }
                else
                {
                    root.AddComponent<gs_four>();
                }
                break;
            case "choose_color":
                add("player_2", root).SetActive(false);
                add("player_4", root).SetActive(false);
                foreach (string part in new[] { "s_red", "s_yellow", "s_green", "s_blue", "loading", "assign" })
                {
                    add(part, root);
                }
                add("pop_text", add("pop", root)).AddComponent<Text>();
                GameObject vs = add("vs", root);
                vs_details details = root.AddComponent<vs_details>();
                details.names = new Text[4];
                for (int i = 0; i < 4; i++)
                {
                    details.names[i] = add("vs_name_" + (i + 1), vs).AddComponent<Text>();
                }
                add("btn_play", root).AddComponent<Button>();
                root.AddComponent<free_chose_color>();
                root.AddComponent<photon_mp>();
                break;
            case "new game play":
                pot<pot_1_color>(root, "pot_1");
                pot<pot_2_color>(root, "pot_2");
                pot<pot_3_color>(root, "pot_3");
                pot<pot_4_color>(root, "pot_4");
                break;
            default:
                return false;
        }
        wire();
        return true;
    }

    // As the editor does: each public field of a script takes the object of the scene that bears its name,
    // or that object's component of the field's type.
    static void wire()
    {
        foreach (GameObject o in Engine.objects)
        {
            foreach (Component script in o.GetComponents())
            {
                foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    GameObject target = find(field.Name);
                    if (script is MonoBehaviour && target != null)
                    {
                        field.SetValue(script, field.FieldType == typeof(GameObject) ? target : target.GetComponent(field.FieldType));
                    }
                }
            }
        }
    }
}
