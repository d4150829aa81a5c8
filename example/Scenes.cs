/*
 * Builds the menu (scene 0) and the level (scene 1) as code that Host runs when it loads a scene.
 * Host sets its building flag around each builder, so no Awake runs until every object exists and
 * each script's fields are set; then it wakes all active objects. Hidden panels are made inactive,
 * so their scripts and children stay asleep and out of GameObject.Find until shown. Panel fills
 * fields by reflection, and UiButton turns a click into a named message.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the game's two scenes in code, in place of the engine's scene files: the objects that the
/// scripts look up by name or take in their public fields.
/// </summary>
public static class Scenes {
    /// <summary>
    /// Where the board's border cells start; the tile prefab stands there.
    /// </summary>
    public static readonly Vector3 corner = new Vector3(-19.5f, 12.7f, 0);

    public static void Register() {
        // Program.Begin calls this before Host.StartGame(0), because Load looks up builders by
        // index.
        Host.AddScene(0, Menu);
        Host.AddScene(1, Level);
    }

    static void Menu() {
        Make("GlobalVariable").AddComponent<GlobalVariable>();
        GameObject music = Make("GameMusic");
        music.AddComponent<AudioSourceController>();
        // Components keep the order they were added, so the playing source is the first
        // AudioSource and the second one starts silent.
        music.AddComponent<AudioSource>().Play();
        music.AddComponent<AudioSource>();
        GameObject play = Button("play");
        play.AddComponent<UiButton>().onClick = "LoadLevel";
        // Inactive, so the level buttons below it can't be found or clicked until it is shown.
        GameObject chooseLevel = Make("chooseLevel", null, false);
        chooseLevel.AddComponent<chooseLevelController>();
        play.AddComponent<PlayButtonController>().chooseLevel = chooseLevel;
        for (int i = 1; i <= 4; i++) {
            GameObject level = Button("level" + i, null, chooseLevel);
            // Host.Frame sends OnMouseDown only through an enabled collider, so these buttons
            // ignore clicks until something enables it.
            level.GetComponent<BoxCollider2D>().enabled = false;
            level.AddComponent<levelController>();
        }
    }

    static void Level() {
        MapController map = Make("Map").AddComponent<MapController>();
        // A prefab is not in Host.objects and is never woken, so its TouchHandle does nothing
        // until Instantiate copies and wakes it. It stands at corner, the origin from which
        // Program.Cell counts columns and rows.
        map.Prefab = Host.Prefab("tile");
        map.Prefab.transform.position = corner;
        map.Prefab.AddComponent<SpriteRenderer>();
        map.Prefab.AddComponent<BoxCollider2D>();
        map.Prefab.AddComponent<TouchHandle>();
        map.red1 = Art("red1");
        map.scoreText = Make("score");
        map.scoreText.AddComponent<Text>();
        foreach (string line in new[] { "lineRenderA", "lineRenderB", "lineRenderC" }) {
            Make(line).AddComponent<LineRenderer>();
        }
        Art("level").AddComponent<levelLabelController>();
        // The PAUSE sprite is set here because, as the summary of Button says, the script would
        // set it first.
        PauseButtonController pause = Button("pause", "PAUSE").AddComponent<PauseButtonController>();
        Button("music", "MUSIC ON").AddComponent<MusicButtonController>();
        Timer timer = Make("timeCountDown").AddComponent<Timer>();
        timer.loadBarTexture = new Texture2D();
        timer.loadBarTexture1 = new Texture2D();
        map.timeControler = timer.gameObject;

        pause.setting = Art("setting", null, false);
        resumeController resume = Button("resume", null, pause.setting).AddComponent<resumeController>();
        resume.pause = pause.gameObject;
        resume.setting = pause.setting;
        // pause.exit is the first of three objects named exit, which matters because
        // GameObject.Find returns the first active match in creation order.
        pause.exit = Button("exit", null, pause.setting);
        pause.exit.AddComponent<exitController>();
        highScoreController scores = Button("scores", null, pause.setting).AddComponent<highScoreController>();

        GameObject highScore = Art("highScore", null, false);
        backController back = Button("back", null, highScore).AddComponent<backController>();
        GameObject[] levels = new GameObject[4];
        for (int i = 0; i < 4; i++) {
            // These names must match field names on pause, scores and back, since Panel looks
            // fields up by object name.
            levels[i] = Make("level" + (i + 1) + "BestScore", null, false);
            levels[i].AddComponent<Text>();
            levels[i].AddComponent<bestScoreText>().levelNumber = i + 1;
        }
        foreach (MonoBehaviour script in new MonoBehaviour[] { pause, scores, back }) {
            Panel(script, highScore, levels);
        }

        map.youWinScore = Make("youWinScore", null, false);
        map.youWinScore.AddComponent<Text>();
        map.bestScore = Art("bestScore", null, false);
        map.win = Art("win", null, false);
        Button("next", null, map.win).AddComponent<NextButtonController>();
        Button("replay", null, map.win).AddComponent<ReplayButtonController>();
        Button("exit", null, map.win).AddComponent<exitController>();
        timer.lose = Art("lose", null, false);
        Button("replay", null, timer.lose).AddComponent<ReplayButtonController>();
        Button("exit", null, timer.lose).AddComponent<exitController>();
    }

    /// <summary>
    /// Sets the best-score panel's objects in a script's fields of the same names.
    /// </summary>
    static void Panel(MonoBehaviour script, GameObject highScore, GameObject[] levels) {
        // GetField sees public instance fields only, so each script needs public fields highScore
        // and level1BestScore to level4BestScore.
        script.GetType().GetField("highScore").SetValue(script, highScore);
        for (int i = 0; i < levels.Length; i++) {
            script.GetType().GetField(levels[i].name).SetValue(script, levels[i]);
        }
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true) {
        GameObject made = new GameObject(name);
        // A null parent leaves the object at the root; the constructor has already added it to
        // Host.objects.
        made.transform.SetParent(parent?.transform);
        made.SetActive(active);
        return made;
    }
    /// <summary>
    /// An object that shows a picture.
    /// </summary>
    static GameObject Art(string name, GameObject parent = null, bool active = true) {
        GameObject made = Make(name, parent, active);
        made.AddComponent<SpriteRenderer>();
        return made;
    }
    /// <summary>
    /// An object that a player clicks, with the sprite that its script would set first, if any.
    /// </summary>
    static GameObject Button(string name, string sprite = null, GameObject parent = null) {
        GameObject made = Art(name, parent);
        if (sprite != null) {
            // Resources.Load returns null when the png is missing, leaving the sprite unset.
            made.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/UI/" + sprite);
        }
        made.AddComponent<BoxCollider2D>();
        return made;
    }
}

/// <summary>
/// Stands in for a UI button: a click calls the named method on the object's scripts.
/// </summary>
public class UiButton : MonoBehaviour {
    public string onClick;

    void OnMouseDown() {
        // Every script on the object gets the message, this one too; scripts without such a method
        // are skipped.
        gameObject.SendMessage(onClick);
    }
}
