/*
 * On click, this plays the click sound, destroys the GameMusic object and loads the scene at build
 * index 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class exitController : MonoBehaviour {
    private GameObject music;

    void Awake() {
        music = GameObject.Find("GameMusic");
    }
    public void OnMouseDown() {
        music.GetComponent<AudioSourceController>().bClick();
        Destroy(GameObject.Find("GameMusic"));
        SceneManager.LoadScene(0);
    }
}
