using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine is one per process, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game through the start's scenes and commands, as a player would, and reads what the
/// objects show.
/// </summary>
static class Play {
    /// <summary>
    /// A first run, with only the given progress saved; the boards are the same on every run. It
    /// plays as a development build, where the space key wins a level at once.
    /// </summary>
    public static void Begin(params (string key, int value)[] saved) {
        UnityEngine.Debug.isDebugBuild = true;
        PlayerPrefs.DeleteAll();
        foreach ((string key, int value) in saved) {
            PlayerPrefs.SetInt(key, value);
        }
        PlayerPrefs.Save();
        UnityEngine.Random.InitState(28);
        Program.Begin();
    }

    public static void Run(params string[] commands) {
        foreach (string command in commands) {
            Assert.Null(Program.Run(command));
        }
    }

    /// <summary>
    /// An object of the scene by name, active or not.
    /// </summary>
    public static GameObject Get(string name) {
        return Host.Objects.First(o => o.name == name);
    }
    public static bool Shows(string name) {
        return GameObject.Find(name) != null;
    }
    public static string Sprite(string name) {
        return Get(name).GetComponent<SpriteRenderer>().sprite?.name;
    }
    public static string Text(string name) {
        return Get(name).GetComponent<Text>().text;
    }

    /// <summary>
    /// The number of each tile on the board, by column and row.
    /// </summary>
    public static Dictionary<(int x, int y), int> Board() {
        return Program.Tiles().ToDictionary(t => (t.x, t.y), t => t.imageNumber);
    }

    /// <summary>
    /// Two equal tiles in row 1, which a path over the border joins.
    /// </summary>
    public static ((int x, int y) a, (int x, int y) b) RowOnePair() {
        var cells = Board().Where(c => c.Key.y == 1).GroupBy(c => c.Value).First(g => g.Count() > 1).Select(c => c.Key).ToList();
        return (cells[0], cells[1]);
    }

    /// <summary>
    /// A click on a tile, in a frame of no length, so that trying pairs costs no game time.
    /// </summary>
    public static void Tap(int x, int y) {
        Host.Click(Program.Tile(x, y).gameObject);
        Host.Frame(0);
    }

    /// <summary>
    /// Clicks two tiles one after the other; true when both went.
    /// </summary>
    public static bool TryPair((int x, int y) a, (int x, int y) b) {
        GameObject first = Program.Tile(a.x, a.y).gameObject;
        GameObject second = Program.Tile(b.x, b.y).gameObject;
        Tap(a.x, a.y);
        Tap(b.x, b.y);
        return !first.activeSelf && !second.activeSelf;
    }

    /// <summary>
    /// Tries pairs of equal tiles, as a player would, until a pair goes; false when none does.
    /// </summary>
    public static bool MatchAny(Func<(int x, int y), bool> allowed = null) {
        foreach (var group in Board().Where(c => allowed == null || allowed(c.Key)).GroupBy(c => c.Value)) {
            var cells = group.Select(c => c.Key).ToList();
            for (int i = 0; i < cells.Count; i++) {
                for (int j = i + 1; j < cells.Count; j++) {
                    if (TryPair(cells[i], cells[j])) {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    public static void ClearBoard() {
        while (Program.Tiles().Count > 0) {
            Assert.True(MatchAny());
        }
    }
}
