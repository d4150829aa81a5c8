/*
 * Resumes from the settings panel. It plays the click sound, puts the pause button back to its
 * PAUSE sprite and play state, hides the settings and sets Time.timeScale back to 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class resumeController : MonoBehaviour {
    private GameObject music;
    public GameObject pause;
    public GameObject setting;
    void Awake() {
        music = GameObject.Find("GameMusic");
    }
    public void OnMouseDown() {
        music.GetComponent<AudioSourceController>().bClick();
        pause.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/UI/PAUSE");
        pause.GetComponent<PauseButtonController>().play = true;
        setting.SetActive(false);
        Time.timeScale = 1;
    }
}
