using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: does the engine's part. It builds the scenes, passes a player's typed clicks and keys
/// on, lets game time pass and prints the screen as text.
/// </summary>
public static class Program {
    /// <summary>
    /// Frames last 1/32 s, so whole seconds add up exactly.
    /// </summary>
    public const float frameLength = 1f / 32;
    /// <summary>
    /// The distance between two cells of the board, as MapController lays it out.
    /// </summary>
    const float cellSize = 2.6f;

    public static void Main() {
        Begin();
        Console.WriteLine(Show());
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit") {
            Console.WriteLine(Run(line) ?? Show());
        }
    }

    /// <summary>
    /// Starts the game at the menu, as the engine loads scene 0.
    /// </summary>
    public static void Begin() {
        Scenes.Register();
        Host.StartGame(0);
        Host.Frame(frameLength);
    }

    /// <summary>
    /// Runs one command; returns what is wrong with it, or null when it ran.
    /// </summary>
    public static string Run(string line) {
        string[] words = line.Trim().Split(' ', 2);
        string rest = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0]) {
            case "click":
                GameObject target = GameObject.Find(rest);
                if (target == null) {
                    return "No active object is named '" + rest + "'.";
                }
                Click(target);
                return null;
            case "tile":
                string[] cell = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                TouchHandle tile = cell.Length == 2 && int.TryParse(cell[0], out int x) && int.TryParse(cell[1], out int y) ? Tile(x, y) : null;
                if (tile == null) {
                    return "No tile is at '" + rest + "'.";
                }
                Click(tile.gameObject);
                return null;
            case "key":
                if (rest == "") {
                    return "Name a key, e.g. 'key space'.";
                }
                Host.PressKey(rest);
                Host.Frame(frameLength);
                Host.Frame(frameLength);
                return null;
            case "wait":
                if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds) || seconds < 0) {
                    return "Give the seconds to wait, e.g. 'wait 10'.";
                }
                for (int frames = (int)Math.Round(seconds / frameLength); frames > 0; frames--) {
                    Host.Frame(frameLength);
                }
                return null;
        }
        return "Unknown command '" + line.Trim() + "': use click NAME, tile X Y, key NAME, wait SECONDS or quit.";
    }

    /// <summary>
    /// A click in one frame, and one more frame to show what it caused.
    /// </summary>
    static void Click(GameObject target) {
        Host.Click(target);
        Host.Frame(frameLength);
        Host.Frame(frameLength);
    }

    /// <summary>
    /// The tiles that are on the board.
    /// </summary>
    public static List<TouchHandle> Tiles() {
        return Host.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<TouchHandle>()).Where(t => t != null).ToList();
    }

    public static TouchHandle Tile(int x, int y) {
        return Tiles().FirstOrDefault(t => t.x == x && t.y == y);
    }

    /// <summary>
    /// The screen as text: the scene, what its active objects show, whether the theme plays, and on
    /// the level scene the time left and the board.
    /// </summary>
    public static string Show() {
        StringBuilder screen = new StringBuilder("scene " + Host.scene + "\n");
        foreach (GameObject shown in Host.Objects.Where(o => o.activeInHierarchy && o.GetComponent<TouchHandle>() == null)) {
            SpriteRenderer picture = shown.GetComponent<SpriteRenderer>();
            Text label = shown.GetComponent<Text>();
            LineRenderer line = shown.GetComponent<LineRenderer>();
            BoxCollider2D collider = shown.GetComponent<BoxCollider2D>();
            if (line != null && line.enabled) {
                screen.AppendLine("  " + shown.name + ": " + Cell(line.GetPosition(0)) + " to " + Cell(line.GetPosition(1)));
            }
            else if (label != null) {
                screen.AppendLine("  " + shown.name + ": \"" + label.text + "\"");
            }
            else if (picture != null && picture.enabled) {
                screen.AppendLine("  " + shown.name + (picture.sprite != null ? ": " + picture.sprite.name : "") + (collider != null && !collider.enabled ? " (not clickable)" : ""));
            }
        }
        bool playing = GameObject.Find("GameMusic").GetComponent<AudioSourceController>().aSource[0].isPlaying;
        screen.AppendLine("theme: " + (playing ? "playing" : "paused"));
        if (Host.scene == 1) {
            screen.AppendLine("time: " + Host.Objects.Select(o => o.GetComponent<Timer>()).First(t => t != null).timeLeft + " s");
            GameObject mark = GameObject.Find("red1");
            List<TouchHandle> tiles = Tiles();
            screen.Append("   ");
            for (int x = 1; x <= 14; x++) {
                screen.Append(x.ToString().PadLeft(3) + " ");
            }
            for (int y = 1; y <= 8; y++) {
                screen.Append("\n" + y.ToString().PadLeft(2) + " ");
                for (int x = 1; x <= 14; x++) {
                    TouchHandle tile = tiles.FirstOrDefault(t => t.x == x && t.y == y);
                    string number = tile == null ? "." : tile.GetComponent<SpriteRenderer>().sprite.name;
                    bool marked = mark != null && tile != null && Cell(mark.transform.position) == Cell(tile.transform.position);
                    screen.Append(marked ? "[" + number.PadLeft(2) + "]" : " " + number.PadLeft(2) + " ");
                }
            }
            screen.AppendLine();
        }
        return screen.ToString();
    }

    /// <summary>
    /// The board's column and row at a world position; the border is column 0 and 15, row 0 and 9.
    /// </summary>
    static (int, int) Cell(Vector3 position) {
        return ((int)Math.Round((position.x - Scenes.corner.x) / cellSize), (int)Math.Round((Scenes.corner.y - position.y) / cellSize));
    }
}
