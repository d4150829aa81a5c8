/*
 * On click, this plays the click sound and shows the high-score panel with all four level
 * best-score objects. backController and PauseButtonController hide them again.
 */
using UnityEngine;

public class highScoreController : MonoBehaviour {

    public GameObject highScore;
    public GameObject level1BestScore;
    public GameObject level2BestScore;
    public GameObject level3BestScore;
    public GameObject level4BestScore;
    private GameObject music;
    void Awake() {
        music = GameObject.Find("GameMusic");
    }
    void OnMouseDown() {
        music.GetComponent<AudioSourceController>().bClick();
        highScore.SetActive(true);
        level1BestScore.SetActive(true);
        level2BestScore.SetActive(true);
        level3BestScore.SetActive(true);
        level4BestScore.SetActive(true);
    }
}
