/*
 * Drives the game without an engine. It builds the scene's object tree from the installer's
 * serialized fields, adds the rooms, locks and things, places the puzzle pieces, and sends Start
 * so GameInstaller can wire its screens. Run then turns each text command into input, advances one
 * frame, and lists the active screens under Root. Objects are later found by slash paths made of
 * field names, such as Root/_doorLock/_pins/0, so those paths depend on the names Fill gives the
 * children.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Acme.Gui;
using Obneria;
using Obneria.Components;
using Obneria.Gameplay;
using Obneria.Items;
using Obneria.Ui;
using UnityEngine;

/// <summary>
/// Plays the engine's part: builds the scene in code as a scene load would, sends Start, then runs
/// one frame for each command.
/// </summary>
public class Host
{
    /// <summary>
    /// DeclaredOnly limits each lookup to one class level, so Fill and Set walk BaseType themselves
    /// to reach private fields of base classes.
    /// </summary>
    private const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    /// <summary>
    /// Length of each serialized array, keyed by field name; an array field not listed gets length
    /// zero and no child objects.
    /// </summary>
    private static readonly Dictionary<string, int> ArrayCounts = new Dictionary<string, int>
    {
        { "_cells", 6 }, { "_levels", 2 }, { "_pins", 3 }, { "_digits", 10 }, { "_sounds", 3 }, { "_tiles", 16 }, { "_points", 5 }
    };

    private readonly GameObject _root;

    public Host(int width = 1920, int height = 1080)
    {
        Screen.width = width;
        Screen.height = height;
        _root = new GameObject("Root");
        var installer = _root.AddComponent<GameInstaller>();
        Fill(installer);
        // Rooms are parented under the child that Fill created for the installer's _game field.
        var game = Find("Root/_game").transform;
        // _rooms is not in ArrayCounts, so Fill left it empty and it is replaced here. Each puzzle
        // string must equal a controller's class name, because WindowManager keys its screens by
        // GetType().Name.
        Set(installer, "_rooms", new[]
        {
            Room(game, "room1", "Look under the clock.", ("code", "CodeLockController", "1234")),
            Room(game, "room2", "Count the steps.", ("CodeOther", "CodeLockControllerOther", "4321"),
                ("curbstone", "CurbstoneLockController", "789"), ("compass", "CompassLockController", "NES"),
                ("door", "DoorLockController", "102"), ("hatch", "DoorLockController", "012"),
                ("dials", "ControllerLockController", ""), ("rings", "RingLockController", ""),
                ("wires", "WiresLockController", ""), ("fifteen", "BarleyBreakLockController", ""))
        });
        Item(Find("Root/_game/room1").transform, "handle");
        Item(Find("Root/_game/room1").transform, "blade");
        // Must run after Fill, because it finds the children Fill created by their paths.
        SetUpLocks();
        // Sent last, once rooms and locks are in place; SendMessage reaches the components on
        // Root, where GameInstaller sits.
        _root.SendMessage("Start");
    }

    /// <summary>
    /// Runs one command and its frame, and tells which windows are shown after it.
    /// </summary>
    public string Run(string command)
    {
        // Splits only at the first space, so a path may contain spaces. A blank line yields no
        // words, FirstOrDefault returns null, and the switch falls to default.
        var words = command.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        var argument = words.Length > 1 ? words[1] : string.Empty;
        var said = string.Empty;
        switch (words.FirstOrDefault())
        {
            case "click":
                said = Click(argument);
                break;
            case "key":
                // Enum.Parse throws when the name is not a KeyCode member.
                Input.PressKey(Enum.Parse<KeyCode>(argument));
                break;
            case "show":
                said = Show(argument);
                break;
            case "offline":
            case "online":
                Application.internetReachability = words[0] == "offline" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
                break;
            case "frame":
                break;
            default:
                // An unknown command returns the help line without running a frame.
                return "commands: click PATH, key Escape, frame, show PATH, offline, online";
        }
        // Every handled command advances exactly one frame before the windows are listed,
        // including frame, which does nothing else.
        Scene.Frame();
        // Only Root's direct children are checked, by their own active flag and a Prefab
        // component; names come out in child order.
        var windows = _root.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf && t.gameObject.GetComponent<Prefab>() != null);
        return said + "windows: " + string.Join(", ", windows.Select(t => t.gameObject.name));
    }

    private static string Click(string path)
    {
        var target = Find(path);
        // A target that is missing, or hidden itself or through a parent, is refused, as a real
        // tap could not reach it.
        if (target == null || !target.activeInHierarchy)
        {
            return path + " is not shown\n";
        }
        // The message reaches the target's components, including the listener that ListenClick
        // attached.
        target.SendMessage("OnClick");
        return string.Empty;
    }

    private static string Show(string path)
    {
        var target = Find(path);
        if (target == null)
        {
            return path + " does not exist\n";
        }
        var label = target.GetComponent<UILabel>();
        var sprite = target.GetComponent<UISprite>();
        // The label and sprite parts appear only when those components exist; z is the world
        // rotation, which SetUpLocks sets on the dials.
        return $"{path}: {(target.activeInHierarchy ? "shown" : "hidden")}" +
               (label != null ? $", text \"{label.text}\"" : string.Empty) +
               (sprite != null ? $", sprite \"{sprite.spriteName}\"" : string.Empty) +
               $", at {target.transform.localPosition}, z {target.transform.eulerAngles.z}\n";
    }

    private static GameObject Find(string path) => GameObject.Find(path);

    /// <summary>
    /// Fills each serialized object field with a child named after it, as the engine's scene load does.
    /// </summary>
    private static void Fill(Component component)
    {
        // Stops before MonoBehaviour so that only project classes are filled, each level adding
        // its own declared fields.
        for (var type = component.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
        {
            foreach (var field in type.GetFields(Fields).Where(f => f.IsDefined(typeof(SerializeField))))
            {
                var parent = component.transform;
                if (field.FieldType.IsArray)
                {
                    // For example, _pins gives 3: a holder child named _pins with children 0, 1
                    // and 2, one per element.
                    var count = ArrayCounts.GetValueOrDefault(field.Name);
                    var array = Array.CreateInstance(field.FieldType.GetElementType(), count);
                    if (count > 0)
                    {
                        parent = Child(parent, field.Name).transform;
                    }
                    for (var i = 0; i < count; i++)
                    {
                        array.SetValue(Make(field.FieldType.GetElementType(), Child(parent, i.ToString())), i);
                    }
                    field.SetValue(component, array);
                }
                else if (field.FieldType != typeof(string))
                {
                    field.SetValue(component, Make(field.FieldType, Child(parent, field.Name)));
                }
            }
        }
    }

    private static object Make(Type type, GameObject target)
    {
        // A GameObject field takes the child itself. Any other type is added as a component and
        // filled in turn, so nested views get children of their own.
        if (type == typeof(GameObject))
        {
            return target;
        }
        var component = target.AddComponent(type);
        Fill(component);
        return component;
    }

    private static GameObject Child(Transform parent, string name)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent);
        return child;
    }

    private static void Set(object target, string field, object value)
    {
        // Sets the field at every class level that declares that name; a name found at no level is
        // passed over silently.
        for (var type = target.GetType(); type != null; type = type.BaseType)
        {
            type.GetField(field, Fields)?.SetValue(target, value);
        }
    }

    private static Room Room(Transform parent, string name, string hint, params (string Uid, string Puzzle, string Password)[] locks)
    {
        var room = Child(parent, name).AddComponent<Room>();
        Set(room, "_hint", hint);
        foreach (var (uid, puzzle, password) in locks)
        {
            // Each lock is a child named by its uid, reachable at paths such as
            // Root/_game/room2/door.
            var trigger = Child(room.transform, uid).AddComponent<LockTrigger>();
            Set(trigger, "_uid", uid);
            Set(trigger, "_puzzle", puzzle);
            Set(trigger, "_password", password);
        }
        return room;
    }

    private static void Item(Transform room, string thing)
    {
        Set(Child(room, thing).AddComponent<Item>(), "_thing", thing);
    }

    /// <summary>
    /// What the scene sets up for the puzzles: compass letters, neighbours and places, dial angles,
    /// pin places, and the wires' start sprites.
    /// </summary>
    private static void SetUpLocks()
    {
        var points = Enumerable.Range(0, 5).Select(i => Find("Root/_compassLock/_points/" + i).GetComponent<CompassPoint>()).ToArray();
        var letters = new[] { "C", "N", "E", "S", "W" };
        // N is above, E to the right, S below and W to the left, each 100 units from C at the
        // origin.
        var places = new[] { new Vector3(0, 0), new Vector3(0, 100), new Vector3(100, 0), new Vector3(0, -100), new Vector3(-100, 0) };
        for (var i = 0; i < 5; i++)
        {
            // Point 0 is the centre and has all four others as neighbours. Each outer point gets
            // the centre and two outer points: for i = 1 (N) these are points 2 (E) and 4 (W), and
            // for i = 3 (S) they are 4 (W) and 2 (E). So each outer point neighbours the two
            // beside it.
            var ring = i == 0 ? new CompassPoint[0] : new[] { points[0], points[i % 4 + 1], points[(i + 2) % 4 + 1] };
            Set(points[i], "_character", letters[i]);
            Set(points[i], "_neighbours", i == 0 ? points.Skip(1).ToArray() : ring);
            points[i].transform.localPosition = places[i];
        }

        // Starting z angles of the four dials, found by the child names Fill gave them.
        var dials = new[] { ("_firstController", 135), ("_secondController", 45), ("_threeController", 180), ("_fourController", 90) };
        foreach (var (dial, angle) in dials)
        {
            Find("Root/_controllerLock/" + dial).transform.eulerAngles = new Vector3(0, 0, angle);
        }

        for (var i = 0; i < 3; i++)
        {
            // The pins sit 100 units apart along x, at 0, 100 and 200.
            Find("Root/_doorLock/_pins/" + i).transform.localPosition = new Vector3(100 * i, 0);
        }

        // Only direct children of Root/_wiresLock whose names end in On or Select are hidden; the
        // others keep their active state.
        foreach (var wire in Find("Root/_wiresLock").transform.Cast<Transform>().Where(t => t.gameObject.name.EndsWith("On") || t.gameObject.name.EndsWith("Select")))
        {
            wire.gameObject.SetActive(false);
        }
    }
}
