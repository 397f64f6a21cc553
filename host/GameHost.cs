// The start: plays the Unity player. Loads scenes through Scenes' builders, runs frames at a fixed
// step and reads a script of inputs (frames, wait, tap, drag, trigger, scene, focus, prefs, quit).
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public static class GameHost
{
    public static bool Quit;

    // Starts the player on a scene, as the built player starts on its first scene.
    public static void Boot(string scene)
    {
        StubEngine.Reset();
        Quit = false;
        foreach (var m in typeof(Scenes).GetMethods(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public))
            if (m.Name.StartsWith("Prefabs")) m.Invoke(null, null);
        StubEngine.SceneBuilder = BuildScene;
        StubEngine.SceneInBuild = name => typeof(Scenes).GetMethod(name, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public) != null;
        SceneManager.LoadScene(scene);
        StubEngine.Step();
    }

    static void BuildScene(string name)
    {
        var builder = typeof(Scenes).GetMethod(name, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)
            ?? throw new ArgumentException("no scene " + name);
        builder.Invoke(null, null);
    }

    public static void Run(TextReader script)
    {
        string line;
        while (!Quit && (line = script.ReadLine()) != null) Exec(line);
    }

    public static void Exec(string line)
    {
        string[] a = line.Trim().Split(' ', 2);
        if (a[0].Length == 0 || a[0].StartsWith("#")) return;
        string arg = a.Length > 1 ? a[1].Trim() : "";
        StubEngine.Print("> " + line.Trim());
        switch (a[0])
        {
            case "frames": StubEngine.RunFrames(int.Parse(arg)); break;
            case "wait": StubEngine.RunSeconds(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture)); break;
            case "tap": Tap(Find(arg)); break;
            case "drag":
            {
                int sp = arg.LastIndexOf(' '), sp2 = arg.LastIndexOf(' ', sp - 1);
                Drag(Find(arg.Substring(0, sp2)), new Vector2(float.Parse(arg.Substring(sp2 + 1, sp - sp2 - 1)), float.Parse(arg.Substring(sp + 1))));
                break;
            }
            case "hold":
            {
                int sp = arg.LastIndexOf(' '), sp2 = arg.LastIndexOf(' ', sp - 1);
                Hold(Find(arg.Substring(0, sp2)), new Vector2(float.Parse(arg.Substring(sp2 + 1, sp - sp2 - 1)), float.Parse(arg.Substring(sp + 1))));
                break;
            }
            case "release": Find(arg).SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver); StubEngine.Step(); break;
            case "trigger":
            {
                string[] p = arg.Split(' ', 2);
                Trigger(Find(p[0]), Find(p[1]));
                break;
            }
            case "collide":
            {
                string[] p = arg.Split(' ');
                Collide(Find(p[0]), Find(p[1]));
                break;
            }
            case "scene": SceneManager.LoadScene(arg); StubEngine.Step(); break;
            case "focus": StubEngine.SetFocus(arg != "off"); StubEngine.Step(); break;
            case "prefs":
                PlayerPrefs.Save();
                if (File.Exists(StubEngine.PrefsFile)) foreach (var l in File.ReadAllLines(StubEngine.PrefsFile)) StubEngine.Print("[prefs] " + l);
                break;
            case "quit": Quit = true; break;
            default: throw new ArgumentException("unknown command " + a[0]);
        }
    }

    // Object paths may use spaces ("UI Root/..."), so a path is found as written.
    public static GameObject Find(string path) => GameObject.Find(path) ?? throw new ArgumentException("no active object " + path);

    // As on the device, a tap does not reach an object whose colliders are all off.
    public static void Tap(GameObject go)
    {
        var colliders = go.GetComponents<Collider2D>();
        if (colliders.Length > 0 && !Array.Exists(colliders, c => c.enabled))
        {
            StubEngine.Print("[tap] " + go.name + " not reached: its collider is off");
            StubEngine.Step();
            return;
        }
        var data = new PointerEventData(EventSystem.current) { position = StubEngine.PointerPosition, pressEventCamera = Camera.main, pointerCurrentRaycast = new RaycastResult { gameObject = go } };
        UICamera.Tap(go);
        foreach (var h in go.GetComponents<IPointerDownHandler>()) h.OnPointerDown(data);
        foreach (var h in go.GetComponents<IPointerUpHandler>()) h.OnPointerUp(data);
        foreach (var h in go.GetComponents<IPointerClickHandler>()) h.OnPointerClick(data);
        go.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
        StubEngine.Step();
    }

    // An EventSystems drag (not NGUI's) starts where the object is seen and crosses the way in ten moves.
    public static void Drag(GameObject go, Vector2 delta)
    {
        var dragHandlers = go.GetComponents<IDragHandler>();
        if (dragHandlers.Length > 0) StubEngine.PointerPosition = Camera.main.WorldToScreenPoint(go.transform.position);
        var data = new PointerEventData(EventSystem.current) { position = StubEngine.PointerPosition, delta = delta, pressEventCamera = Camera.main };
        if (dragHandlers.Length == 0) UICamera.Drag(go, delta);
        foreach (var h in go.GetComponents<IPointerDownHandler>()) h.OnPointerDown(data);
        go.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
        for (int i = 1; i <= 10 && dragHandlers.Length > 0; i++)
        {
            data.position = (Vector2)StubEngine.PointerPosition + delta * i / 10f;
            data.delta = delta / 10f;
            foreach (var h in dragHandlers) h.OnDrag(data);
        }
        go.SendMessage("OnMouseDrag", SendMessageOptions.DontRequireReceiver);
        StubEngine.PointerPosition += (Vector3)delta;
        foreach (var h in go.GetComponents<IPointerUpHandler>()) h.OnPointerUp(data);
        go.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
        StubEngine.Step();
    }

    // Presses the object and moves the touch by delta without letting go (a "release" ends it).
    public static void Hold(GameObject go, Vector2 delta)
    {
        UICamera.currentTouch.pressed = go;
        UICamera.currentTouch.pos = (Vector2)(StubEngine.PointerPosition += (Vector3)delta);
        go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnDrag", delta, SendMessageOptions.DontRequireReceiver);
        StubEngine.Step();
    }

    // Both sides of a 2D trigger contact hear of it, as in the engine.
    public static void Trigger(GameObject a, GameObject b)
    {
        a.SendMessage("OnTriggerEnter2D", b.GetComponent<Collider2D>(), SendMessageOptions.DontRequireReceiver);
        b.SendMessage("OnTriggerEnter2D", a.GetComponent<Collider2D>(), SendMessageOptions.DontRequireReceiver);
        StubEngine.Step();
    }

    // Two bodies meet (OnCollisionEnter2D on both, touching at the second one's position).
    public static void Collide(GameObject a, GameObject b)
    {
        Collider2D ca = a.GetComponent<Collider2D>(), cb = b.GetComponent<Collider2D>();
        var at = new ContactPoint2D { point = b.transform.position, collider = cb, otherCollider = ca };
        a.SendMessage("OnCollisionEnter2D", new Collision2D { collider = cb, otherCollider = ca, contacts = new[] { at } }, SendMessageOptions.DontRequireReceiver);
        at.collider = ca; at.otherCollider = cb;
        b.SendMessage("OnCollisionEnter2D", new Collision2D { collider = ca, otherCollider = cb, contacts = new[] { at } }, SendMessageOptions.DontRequireReceiver);
        StubEngine.Step();
    }
}
