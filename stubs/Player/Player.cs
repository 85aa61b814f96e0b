// Stand-in for the Unity player: builds the first scene, runs frames and reads taps and drags
// from standard input, one command a line, until its end or Application.Quit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Player
{
    public static void Main()
    {
        Scene.Build();
        string line;
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
        {
            Run(line);
        }
        PlayerPrefs.Save();
    }

    /// <summary>Runs one command; one that throws prints the exception, as the engine's console would.</summary>
    public static void Run(string line)
    {
        string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        try
        {
            switch (words[0])
            {
                case "wait":
                    Frames.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                case "click":
                    // A tap lands in a frame, after the scripts enabled since the last one have started.
                    Frames.Run(Frames.FrameTime);
                    // Click calls the named public method by reflection on the object, the top
                    // menu or any active object, without the Button's onClick listeners, which a
                    // tap in Unity invokes instead.
                    Click(words);
                    break;
                case "drag":
                    Frames.Run(Frames.FrameTime);
                    Drag(Find(words[1]), Find(words[2]));
                    break;
                case "show":
                    Console.Write(Show());
                    break;
                default:
                    Console.WriteLine("commands: wait S | click [object] Method [argument] | drag object target | show");
                    break;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine(e is TargetInvocationException ? e.InnerException : e);
        }
    }

    static IEnumerable<GameObject> Tree(GameObject root, HashSet<GameObject> leaveOut = null)
    {
        if (leaveOut != null && leaveOut.Contains(root))
        {
            yield break;
        }
        yield return root;
        for (int i = 0; i < root.transform.childCount; i++)
        {
            foreach (GameObject go in Tree(root.transform.GetChild(i).gameObject, leaveOut))
            {
                yield return go;
            }
        }
    }

    /// <summary>Active objects a tap can reach: the menus under the top one are covered by it.</summary>
    static IEnumerable<GameObject> Active()
    {
        List<BaseMenu> menus = Menus();
        HashSet<GameObject> covered = new HashSet<GameObject>();
        for (int i = 0; i < menus.Count - 1; i++)
        {
            covered.Add(menus[i].gameObject);
        }
        foreach (GameObject root in Scene.roots)
        {
            foreach (GameObject go in Tree(root, covered))
            {
                if (go.activeInHierarchy)
                {
                    yield return go;
                }
            }
        }
    }

    public static GameObject Find(string name)
    {
        foreach (GameObject go in Active())
        {
            if (go.name == name)
            {
                return go;
            }
        }
        throw new ArgumentException("no active object named " + name);
    }

    static List<BaseMenu> Menus()
    {
        List<BaseMenu> menus = new List<BaseMenu>();
        foreach (object menu in MenuManager.Instance.navigationManager.navigationStacks["menus"])
        {
            menus.Insert(0, (BaseMenu)menu);
        }
        return menus;
    }

    /// <summary>The game's public method of that name on one of the object's scripts, taking the argument given.</summary>
    static bool Call(GameObject go, string method, string argument)
    {
        foreach (Component script in go.GetComponents<Component>())
        {
            MethodInfo m = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public);
            if (m == null || m.DeclaringType.Assembly == typeof(MonoBehaviour).Assembly || m.GetParameters().Length != (argument == null ? 0 : 1))
            {
                continue;
            }
            object[] args = null;
            if (argument != null)
            {
                args = new object[] { m.GetParameters()[0].ParameterType == typeof(int) ? (object)int.Parse(argument) : argument };
            }
            m.Invoke(script, args);
            return true;
        }
        return false;
    }

    /// <summary>
    /// click object Method [argument] taps that object, unless its Button is not interactable;
    /// click Method [argument] looks on the top menu and its children, then on any active object.
    /// </summary>
    static void Click(string[] words)
    {
        GameObject named = null;
        foreach (GameObject go in Active())
        {
            if (words.Length > 2 && go.name == words[1])
            {
                named = go;
                break;
            }
        }
        int at = named == null ? 1 : 2;
        string method = words[at];
        string argument = words.Length > at + 1 ? words[at + 1] : null;
        if (named != null)
        {
            Button button = named.GetComponent<Button>();
            if (button != null && !button.interactable)
            {
                Console.WriteLine(named.name + " is not interactable");
                return;
            }
            if (Call(named, method, argument))
            {
                return;
            }
        }
        List<BaseMenu> menus = Menus();
        if (menus.Count > 0)
        {
            foreach (GameObject go in Tree(menus[menus.Count - 1].gameObject))
            {
                if (go.activeInHierarchy && Call(go, method, argument))
                {
                    return;
                }
            }
        }
        foreach (GameObject go in Active())
        {
            if (Call(go, method, argument))
            {
                return;
            }
        }
        Console.WriteLine("nothing to click for " + string.Join(" ", words, 1, words.Length - 1));
    }

    static List<T> Handlers<T>(GameObject go)
    {
        List<T> handlers = new List<T>();
        foreach (T handler in go.GetComponents<T>())
        {
            if (((Behaviour)(object)handler).enabled)
            {
                handlers.Add(handler);
            }
        }
        return handlers;
    }

    /// <summary>Drags the object onto the target: begin, pointer onto the target, drag, a frame, end, a frame.</summary>
    static void Drag(GameObject item, GameObject target)
    {
        if (Handlers<IBeginDragHandler>(item).Count == 0)
        {
            Console.WriteLine(item.name + " can't be dragged");
            return;
        }
        // Only the dragged object's own enabled handlers get these events, and nothing gets
        // OnDrop; Unity's event system also looks up parent objects for handlers and calls
        // IDropHandler on the object under the pointer.
        PointerEventData data = new PointerEventData();
        foreach (IBeginDragHandler handler in Handlers<IBeginDragHandler>(item))
        {
            handler.OnBeginDrag(data);
        }
        // Unity's Input.mousePosition is read-only and follows the device; here it is set to the
        // target's position.
        Input.mousePosition = target.transform.position;
        foreach (IDragHandler handler in Handlers<IDragHandler>(item))
        {
            handler.OnDrag(data);
        }
        Frames.Run(Frames.FrameTime);
        foreach (IEndDragHandler handler in Handlers<IEndDragHandler>(item))
        {
            handler.OnEndDrag(data);
        }
        Frames.Run(Frames.FrameTime);
    }

    /// <summary>
    /// The open menus, the states, the player's stats, and the Texts and Buttons under the top menu.
    /// </summary>
    public static string Show()
    {
        StringBuilder text = new StringBuilder();
        List<BaseMenu> menus = Menus();
        List<string> names = new List<string>();
        foreach (BaseMenu menu in menus)
        {
            names.Add(menu.state.ToString());
        }
        GameManager game = GameManager.Instance;
        text.AppendLine("menus: " + string.Join(" > ", names));
        text.AppendLine("currentState: " + game.currentState + ", previousState: " + game.previousState);
        text.AppendLine(string.Format("coins {0}, bags {1}, candies {2}, icecreams {3}, level {4}, category {5}, currentLevel {6}, currentCategory {7}, cardReader {8}, barcodeReader {9}, removeAds {10}, stars {11}",
            game.coins, game.bags, game.candies, game.icecreams, game.level, game.category, game.currentLevel,
            game.currentCategory, game.cardReader, game.barcodeReader, game.removeAds, game.stars));
        if (menus.Count > 0)
        {
            foreach (GameObject go in Tree(menus[menus.Count - 1].gameObject))
            {
                string hidden = go.activeInHierarchy ? "" : " (hidden)";
                foreach (Component c in go.GetComponents<Component>())
                {
                    if (c is Text)
                    {
                        text.AppendLine("  " + go.name + ": " + ((Text)c).text + hidden);
                    }
                    else if (c is Button)
                    {
                        text.AppendLine("  [" + go.name + "] " + (((Button)c).interactable ? "interactable" : "not interactable") + hidden);
                    }
                }
            }
        }
        return text.ToString();
    }
}
