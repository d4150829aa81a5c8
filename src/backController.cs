/*
 * On click, this shows the pressed back sprite and plays the click sound through GameMusic. It
 * then hides the high-score panel and the four level best-score objects that highScoreController
 * shows.
 */
using UnityEngine;

public class backController : MonoBehaviour {
    private GameObject music;
    public GameObject highScore;
    public GameObject level1BestScore;
    public GameObject level2BestScore;
    public GameObject level3BestScore;
    public GameObject level4BestScore;

    void Awake() {
        music = GameObject.Find("GameMusic");
    }
    void OnMouseDown() {
        GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/UI/BACK CLICK");
        music.GetComponent<AudioSourceController>().bClick();
        highScore.SetActive(false);
        level1BestScore.SetActive(false);
        level2BestScore.SetActive(false);
        level3BestScore.SetActive(false);
        level4BestScore.SetActive(false);
    }
}
