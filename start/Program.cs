// Host (not Unity): makes the boot scene's two objects, registers the scene builders, runs the engine stand-in's
// player loop and reads typed lines from standard input between frames (click, tap, type, frames, show, wait, until, quit).
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using UnityEngine;

static class Program
{
    const float WAIT_SECONDS = 120;

    static BlockingCollection<string> lines = new BlockingCollection<string>();
    static string scene;

    static int Main(string[] args)
    {
        PlayerLoop.dataPath = Path.Combine(AppContext.BaseDirectory, "data");
        // One GameObject with its scene-side class each; the class makes the rest of its scene.
        PlayerLoop.scenes["AutoUpdate"] = () => new GameObject("AutoUpdate").AddComponent<autoUpdateDll>();
        PlayerLoop.scenes["GameLogin"] = () => new GameObject("Panel").AddComponent<GamePanelDll>();
        PlayerLoop.scenes["test"] = () => new GameObject("GameLoader").AddComponent<GameLoader>();
        // The boot scene: the UI camera (LoadingScreenC hangs itself under its "Anchor") and the launcher.
        GameObject camera = new GameObject("Camera");
        camera.AddComponent<Camera>();
        new GameObject("Anchor").transform.parent = camera.transform;
        new GameObject("codeUpdate").AddComponent<CodeUpdateC>();
        scene = Application.loadedLevelName;

        Thread reader = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) lines.Add(line);
            lines.CompleteAdding();
        });
        reader.IsBackground = true;
        reader.Start();

        while (true)
        {
            string line;
            if (lines.TryTake(out line))
            {
                int code = command(line.Trim());
                if (code >= 0) return code;
            }
            else if (lines.IsCompleted) return 0;
            else frame();
        }
    }

    static void frame()
    {
        PlayerLoop.RunFrame();
        Thread.Sleep(TimeSpan.FromSeconds(PlayerLoop.frameTime));
        if (Application.quitRequested) Environment.Exit(0);
        if (Application.loadedLevelName != scene)
        {
            scene = Application.loadedLevelName;
            Console.WriteLine("scene " + scene);
        }
    }

    /// <summary>
    /// Runs one typed line; returns the exit code when the session ends, else -1.
    /// </summary>
    static int command(string line)
    {
        int space = line.IndexOf(' ');
        string verb = space < 0 ? line : line.Substring(0, space);
        string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
        try
        {
            switch (verb)
            {
                case "":
                    break;
                case "quit":
                    return 0;
                case "frames":
                    for (int n = int.Parse(rest); n > 0; n--) frame();
                    break;
                case "wait":
                    DateTime end = DateTime.Now.AddSeconds(WAIT_SECONDS);
                    while (Application.loadedLevelName != rest)
                    {
                        if (DateTime.Now > end)
                        {
                            Console.WriteLine("timeout waiting for scene " + rest);
                            return 1;
                        }
                        frame();
                    }
                    break;
                case "until":
                    // Frames until the object is there, and one more, in which its scripts start.
                    DateTime by = DateTime.Now.AddSeconds(WAIT_SECONDS);
                    while (GameObject.Find(rest) == null)
                    {
                        if (DateTime.Now > by)
                        {
                            Console.WriteLine("timeout waiting for object " + rest);
                            return 1;
                        }
                        frame();
                    }
                    frame();
                    break;
                case "click":
                    GameObject clicked = find(rest);
                    if (clicked == null) break;
                    UICamera.Notify(clicked, "OnPress", true);
                    UICamera.Notify(clicked, "OnPress", false);
                    UICamera.Notify(clicked, "OnClick", null);
                    break;
                case "tap":
                    // A finger on a screen point ("x y"), or on a world object where the main camera shows the
                    // middle of its collider; the touch goes to the map's tap layer under the windows, mapClick.
                    string[] xy = rest.Split(' ');
                    float tx, ty;
                    if (xy.Length == 2 && float.TryParse(xy[0], out tx) && float.TryParse(xy[1], out ty))
                        Input.mousePosition = new Vector3(tx, ty, 0);
                    else
                    {
                        GameObject thing = find(rest);
                        if (thing == null) break;
                        Collider box = thing.GetComponent<Collider>();
                        Vector3 at = Camera.main.WorldToScreenPoint(box != null ? box.bounds.center : thing.transform.position);
                        Input.mousePosition = new Vector3(at.x, at.y, 0);
                    }
                    GameObject ground = find("mapClick");
                    if (ground == null) break;
                    UICamera.Notify(ground, "OnPress", true);
                    UICamera.Notify(ground, "OnPress", false);
                    UICamera.Notify(ground, "OnClick", null);
                    break;
                case "type":
                    // The path is one word (a name, or names joined by '/'); the text is the rest of the line.
                    int split = rest.IndexOf(' ');
                    GameObject typed = find(split < 0 ? rest : rest.Substring(0, split));
                    if (typed == null) break;
                    UIInput input = typed.GetComponent<UIInput>();
                    input.value = "";
                    input.Type(split < 0 ? "" : rest.Substring(split + 1));
                    break;
                case "show":
                    GameObject shown = find(rest);
                    if (shown == null) break;
                    foreach (UILabel label in shown.GetComponentsInChildren<UILabel>())
                        Console.WriteLine(label.text);
                    break;
                default:
                    Console.WriteLine("commands: click <path>, tap <x> <y> | <path>, type <path> <text>, frames <n>, show <path>, wait <scene>, until <path>, quit");
                    break;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine(line + ": " + e.Message);
        }
        return -1;
    }

    static GameObject find(string path)
    {
        GameObject go = GameObject.Find(path);
        if (go == null) Console.WriteLine("no object " + path);
        return go;
    }
}
