using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

/// <summary>
/// The host's part of the engine: loads scene 0, then turns each command line into frames, key
/// presses, clicks and contacts, and prints the screen after it.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        if (args.Length > 0)
        {
            UnityEngine.Random.InitState(int.Parse(args[0]));
        }
        Console.WriteLine(Start());
        string line;
        while (!Application.quit && (line = Console.ReadLine()) != null)
        {
            try
            {
                Console.WriteLine(Do(line));
            }
            catch (ArgumentException e)
            {
                Console.WriteLine(e.Message);
            }
        }
    }

    public static string Start()
    {
        Engine.builder = Scenes.Build;
        Engine.Load(0);
        Engine.Frame();
        return Screen();
    }

    public static string Do(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string rest = string.Join(" ", words.Skip(1));
        switch (words.FirstOrDefault())
        {
            case "wait":
                for (int i = (int)Math.Round(float.Parse(rest) / Engine.frameTime); i > 0; i--)
                {
                    Engine.Frame();
                }
                return Screen();
            case "press":
                InputAction.Press(rest);
                Engine.Frame();
                InputAction.Release(rest);
                return Screen();
            case "hold":
                InputAction.Press(rest);
                break;
            case "release":
                InputAction.Release(rest);
                break;
            case "click":
                Click(rest);
                break;
            case "hover":
                Engine.Run(() => Find(rest).GetComponent<IPointerEnterHandler>().OnPointerEnter(new PointerEventData()));
                break;
            case "touch":
                Engine.Touch(Find("Player"), Find(rest));
                break;
            case "leave":
                Engine.Leave(Find("Player"), Find(rest));
                break;
            case "move":
                Find(string.Join(" ", words[1..^2])).transform.position = new Vector2(float.Parse(words[^2]), float.Parse(words[^1]));
                break;
            default:
                throw new ArgumentException("unknown command: " + line);
        }
        Engine.Frame();
        return Screen();
    }

    static void Click(string name)
    {
        if (name == "")
        {
            EventSystem.current.SetSelectedGameObject(null);
            return;
        }
        // Pointer down selects the button, and a frame later pointer up clicks it.
        GameObject button = Find(name);
        EventSystem.current.SetSelectedGameObject(button);
        Engine.Frame();
        Engine.Run(() => button.GetComponent<Button>().onClick.Invoke());
    }

    static GameObject Find(string name)
    {
        return GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);
    }

    public static string Screen()
    {
        GameObject selected = EventSystem.current.currentSelectedGameObject;
        var lines = new List<string>
        {
            "scene " + Engine.scene,
            $"fade {Math.Clamp(GUI.drawnAlpha, 0f, 1f):0.00}",
            "selected " + (selected != null ? selected.name : "none"),
        };
        List<GameObject> objects = Engine.Objects.ToList();
        foreach (GameObject o in objects)
        {
            AudioSource source = o.GetComponent<AudioSource>();
            if (source != null)
            {
                lines.Add($"music {source.clip?.name} {source.state}");
            }
            Text text = o.GetComponent<Text>();
            if (text != null)
            {
                lines.Add($"text {o.name}: {text.text.Replace("\n", " / ")}");
            }
            Image image = o.GetComponent<Image>();
            if (image != null)
            {
                lines.Add($"image {o.name} {image.fillAmount:0.00}");
            }
            if (Scenes.panels.Contains(o))
            {
                lines.Add("panel " + o.name);
            }
            Tilemap tilemap = o.GetComponent<Tilemap>();
            if (tilemap != null)
            {
                lines.Add($"tiles {o.name} {tilemap.tileCount}");
            }
            if (o.CompareTag("Player"))
            {
                Vector3 p = o.transform.position;
                Vector2 v = o.GetComponent<Rigidbody2D>().velocity;
                string bools = string.Join(" ", o.GetComponent<Animator>().trueParameters);
                lines.Add($"player {p.x:0.00} {p.y:0.00} {v.x:0.00} {v.y:0.00} {bools}".TrimEnd());
            }
        }
        foreach (var clones in objects.Where(o => o.name.EndsWith("(Clone)")).GroupBy(o => o.name))
        {
            lines.Add($"live {clones.Key} x{clones.Count()}");
        }
        if (Application.quit)
        {
            lines.Add("quit");
        }
        return string.Join("\n", lines);
    }
}
