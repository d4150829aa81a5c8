/*
 * Toggles pause from one button. Pausing shows the settings panel and sets Time.timeScale to 0.
 * Resuming hides the settings panel and all best-score panels, restores a timeScale of 1 and swaps
 * the sprite back.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseButtonController : MonoBehaviour {
    public GameObject highScore;
    public GameObject level1BestScore;
    public GameObject level2BestScore;
    public GameObject level3BestScore;
    public GameObject level4BestScore;
    /// <summary>
    /// This flag is public because resumeController sets it back to true when it resumes from the
    /// settings panel. That keeps the next click here a pause instead of a resume.
    /// </summary>
    public bool play;
    private GameObject music;
    public GameObject setting;
    public GameObject exit;
    void Awake() {
        music = GameObject.Find("GameMusic");
    }
    // Use this for initialization
    void Start() {
        play = true;
    }
    public void OnMouseDown() {
        music.GetComponent<AudioSourceController>().bClick();
        if (play) {
            play = false;
            setting.SetActive(true);
            Time.timeScale = 0;
            GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/UI/PLAY");
        }
        else {
            play = true;
            highScore.SetActive(false);
            level1BestScore.SetActive(false);
            level2BestScore.SetActive(false);
            level3BestScore.SetActive(false);
            level4BestScore.SetActive(false);
            setting.SetActive(false);
            Time.timeScale = 1;
            GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/UI/PAUSE");
        }
    }
}
