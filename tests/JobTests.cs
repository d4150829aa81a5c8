/*
 * Tests that drive the game through Play, with the same text commands that Program.Run takes
 * (click NAME, tile X Y, key NAME, wait SECONDS), and then read back the scene, sprite names,
 * texts, timer and saved prefs. Host, PlayerPrefs and Debug.isDebugBuild are static, so every test
 * starts over with Play.Begin, which can take saved (key, value) pairs such as ("levelsUnlock",
 * 3). Waits count in frames of 1/32 s, so whole seconds move the timer exactly.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job, played through the start's scenes.
/// </summary>
public class JobTests {
    static Timer Timer() {
        return Play.Get("timeCountDown").GetComponent<Timer>();
    }
    /// <summary>
    /// The chooser's levels: the sprite of each unlocked one, "locked" for the others.
    /// </summary>
    static string[] Levels() {
        // A level counts as unlocked when its collider takes clicks; with levelsUnlock 3 this
        // gives three sprite names, then "locked".
        return Enumerable.Range(1, 4).Select(i => Play.Get("level" + i).GetComponent<BoxCollider2D>().enabled ? Play.Sprite("level" + i) : "locked").ToArray();
    }

    [Fact]
    public void MenuUnlocksTheSavedLevels() {
        Play.Begin();
        Assert.True(Play.Get("GameMusic").GetComponent<AudioSourceController>().aSource[0].isPlaying);
        Play.Run("click play");
        Assert.False(Play.Shows("play"));
        // With no saved prefs, only the first level is open.
        Assert.Equal(new[] { "LEVEL1", "locked", "locked", "locked" }, Levels());

        Play.Begin(("levelsUnlock", 3));
        Play.Run("click play");
        Assert.Equal(new[] { "LEVEL1", "LEVEL2", "LEVEL3", "locked" }, Levels());
    }

    [Fact]
    public void AnUnlockedLevelStartsTheLevelScene() {
        Play.Begin();
        // Host.Frame sends OnMouseDown only when the collider is enabled, so the click on the
        // locked level2 changes nothing.
        Play.Run("click play", "click level2");
        Assert.Equal(0, Host.scene);
        Play.Run("click level1");
        Assert.Equal(1, Host.scene);
        Assert.Equal("LEVEL1", Play.Sprite("level"));
        Assert.Equal("Score : 0", Play.Text("score"));
        Assert.Equal(300, Timer().timeLeft);
        // int.Parse orders the numbers by value, so "10" sorts after "9" rather than after "1".
        string[] numbers = Program.Tiles().Select(t => t.GetComponent<SpriteRenderer>().sprite.name).OrderBy(int.Parse).ToArray();
        // 28 numbers, four tiles each, fill the 14 by 8 board with 112 tiles.
        Assert.Equal(Enumerable.Range(1, 28).SelectMany(n => Enumerable.Repeat(n.ToString(), 4)), numbers);
    }

    [Fact]
    public void TwoEqualTilesJoinedByAPathGo() {
        Play.Begin();
        Play.Run("click play", "click level1");
        var (a, b) = Play.RowOnePair();
        Play.Run("tile " + a.x + " 1", "tile " + b.x + " 1");
        Assert.Null(Program.Tile(a.x, 1));
        Assert.Null(Program.Tile(b.x, 1));
        // One pair scores 20.
        Assert.Equal("Score : 20", Play.Text("score"));
        string[] lines = { "lineRenderA", "lineRenderB", "lineRenderC" };
        Assert.All(lines, line => Assert.True(Play.Get(line).GetComponent<LineRenderer>().enabled));
        // 0.3 s is 9.6 frames, which Run rounds to 10.
        Play.Run("wait 0.3");
        Assert.All(lines, line => Assert.False(Play.Get(line).GetComponent<LineRenderer>().enabled));
    }

    [Fact]
    public void ClearingTheBoardWinsWithATimeBonus() {
        Play.Begin();
        // 3 s is 96 frames, which leaves 297 s on a 300 s timer.
        Play.Run("click play", "click level1", "wait 3");
        // A player's build does not win on the space key.
        UnityEngine.Debug.isDebugBuild = false;
        Play.Run("key space");
        Assert.False(Play.Shows("win"));
        UnityEngine.Debug.isDebugBuild = true;
        Play.ClearBoard();
        Assert.True(Play.Shows("win"));
        // Once the round is won, the space key adds no second bonus.
        Play.Run("key space");
        // 56 pairs of 20, and 297 s left gives 7 * 30.
        Assert.Equal("1330", Play.Text("youWinScore"));
        Assert.Equal("LEVEL1", Play.Sprite("level"));
        Assert.True(Play.Shows("bestScore"));
        // Winning level 1 opens level 2 and saves this round's score as the level's best.
        Assert.Equal(2, PlayerPrefs.GetInt("levelsUnlock"));
        Assert.Equal(1330, PlayerPrefs.GetInt("level1BestScore"));
    }

    [Fact]
    public void RunningOutOfTimeLoses() {
        Play.Begin();
        // 299 s brings the timer down to 1; the next second ends the round.
        Play.Run("click play", "click level1", "wait 299");
        Assert.False(Play.Shows("lose"));
        Play.Run("wait 1");
        Assert.True(Play.Shows("lose"));
        Assert.False(Play.Shows("pause") || Play.Shows("music") || Play.Shows("timeCountDown"));
        Play.Run("tile 1 1");
        // After losing, a tile click puts no mark on the board.
        Assert.False(Play.Shows("red1"));
    }

    [Fact]
    public void PauseStopsTheTimerUntilResumed() {
        Play.Begin();
        Play.Run("click play", "click level1", "click pause", "wait 5");
        Assert.True(Play.Shows("setting"));
        Assert.Equal("PLAY", Play.Sprite("pause"));
        // Five seconds pass while paused, but the timer still reads 300.
        Assert.Equal(300, Timer().timeLeft);
        Play.Run("click pause", "wait 1");
        Assert.False(Play.Shows("setting"));
        Assert.Equal("PAUSE", Play.Sprite("pause"));
        Assert.Equal(299, Timer().timeLeft);
        Play.Run("click pause", "click resume", "wait 1");
        Assert.False(Play.Shows("setting"));
        Assert.Equal("PAUSE", Play.Sprite("pause"));
        Assert.Equal(298, Timer().timeLeft);
    }

    [Fact]
    public void MusicButtonTurnsTheThemeOffAndOnAndEveryButtonClicks() {
        Play.Begin();
        AudioSource[] sounds = Play.Get("GameMusic").GetComponent<AudioSourceController>().aSource;
        void Click(string name) {
            // The last click's sound is over.
            sounds[1].Pause();
            Play.Run("click " + name);
            Assert.True(sounds[1].isPlaying, name);
        }
        Click("play");
        Click("level1");
        Click("music");
        Assert.False(sounds[0].isPlaying);
        Assert.Equal("MUSIC OFF", Play.Sprite("music"));
        Click("music");
        Assert.True(sounds[0].isPlaying);
        Assert.Equal("MUSIC ON", Play.Sprite("music"));
        // The buttons are clicked in the order the screens open them: pause opens the settings,
        // which lead to scores, back, resume, and then pause again for exit.
        foreach (string name in new[] { "pause", "scores", "back", "resume", "pause", "exit" }) {
            Click(name);
        }
    }

    [Fact]
    public void ScoresShowEachLevelsBestUntilBack() {
        Play.Begin(("level1BestScore", 120), ("level2BestScore", 240), ("level3BestScore", 360), ("level4BestScore", 480));
        Play.Run("click play", "click level1", "click pause", "click scores");
        Assert.True(Play.Shows("highScore"));
        // ?. gives null for an object that is not shown, so a missing one fails the comparison
        // instead of throwing.
        Assert.Equal(new[] { "120", "240", "360", "480" }, Enumerable.Range(1, 4).Select(i => GameObject.Find("level" + i + "BestScore")?.GetComponent<UnityEngine.UI.Text>().text));
        Play.Run("click back");
        // Play.Shows serves as the predicate, so none of these names may still be shown.
        Assert.DoesNotContain(new[] { "highScore", "level1BestScore", "level2BestScore", "level3BestScore", "level4BestScore" }, Play.Shows);
        Assert.True(Play.Shows("setting"));
    }

    [Fact]
    public void ExitGoesBackToTheMenu() {
        Play.Begin();
        Play.Run("click play", "click level1", "click pause", "click exit");
        Assert.Equal(0, Host.scene);
        Assert.True(Play.Shows("play"));
        // Loading the menu removes every object that is not kept and builds the scene again, so
        // each kept object must still be there exactly once.
        Assert.Single(Host.Objects, o => o.name == "GameMusic");
        Assert.Single(Host.Objects, o => o.name == "GlobalVariable");
    }

    [Fact]
    public void ReplayDealsTheSameLevelAgain() {
        Play.Begin(("levelsUnlock", 2));
        // 300 s runs the timer out, which brings up the replay button.
        Play.Run("click play", "click level2", "wait 300");
        var before = Play.Board().OrderBy(c => c.Key).Select(c => c.Value).ToList();
        Play.Run("click replay");
        Assert.Equal(1, Host.scene);
        Assert.Equal("LEVEL2", Play.Sprite("level"));
        Assert.Equal("Score : 0", Play.Text("score"));
        Assert.Equal(300, Timer().timeLeft);
        var after = Play.Board().OrderBy(c => c.Key).Select(c => c.Value).ToList();
        // A full board again: 14 columns by 8 rows.
        Assert.Equal(112, after.Count);
        Assert.NotEqual(before, after);
    }

    [Fact]
    public void NextPlaysTheNextLevelAfterAnAd() {
        Play.Begin();
        Play.Run("click play", "click level1", "key space");
        Assert.True(Play.Shows("win"));
        // Console.Out is swapped so that the line the Advertisement stub writes can be caught;
        // finally puts it back even when Run throws.
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try {
            Play.Run("click next");
        }
        finally {
            Console.SetOut(console);
        }
        Assert.Contains("An ad is shown.", output.ToString());
        Assert.Equal(1, Host.scene);
        Assert.Equal("LEVEL2", Play.Sprite("level"));
        Assert.True(Play.Shows("pause"));
    }

    [Fact]
    public void SavedProgressIsReadBackOnTheNextStart() {
        Play.Begin();
        // With no saved prefs, only level 1 is open.
        Assert.Equal(1, GlobalVariable.instance.levelsUnlock);
        // Won with 298 s left: 8 * 30.
        Play.Run("click play", "click level1", "wait 2", "key space");
        // A new run reads the prefs from their file again.
        Program.Begin();
        // Program.Begin reads the prefs back from their file, so only values the win saved there
        // come back.
        Assert.Equal(2, GlobalVariable.instance.levelsUnlock);
        // No pairs were cleared, so the best score of 240 is the time bonus alone.
        Assert.Equal(240, GlobalVariable.instance.level1BestScore);
        Play.Run("click play");
        // Level 2 now shows its own sprite instead of "locked".
        Assert.Equal("LEVEL2", Play.Sprite("level2"));
    }
}
