/*
 * On click, this shows the pressed sprite and loads the scene at build index 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ReplayButtonController : MonoBehaviour {
    public void OnMouseDown() {
        GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/UI/REPLAY CLICK");
        SceneManager.LoadScene(1);
    }
}
