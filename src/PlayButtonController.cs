/*
 * Opens the level-selection panel in place of this button after a click sound. The loadScene
 * method instead goes straight to the scene at build index 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class PlayButtonController : MonoBehaviour {

    public GameObject chooseLevel;

    public void loadScene() {
        SceneManager.LoadScene(1);
    }

    public void LoadLevel() {
        GameObject.Find("GameMusic").GetComponent<AudioSourceController>().bClick();
        chooseLevel.SetActive(true);
        this.gameObject.SetActive(false);
    }

}
