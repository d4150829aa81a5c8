/*
 * On click, this stores the button's level number in GlobalVariable, plays the click sound and
 * loads the scene at build index 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class levelController : MonoBehaviour {
    public bool unlock;
    public int number = 1;
    public void OnMouseDown() {
        GlobalVariable.instance.currentLevel = number;
        GameObject.Find("GameMusic").GetComponent<AudioSourceController>().bClick();
        SceneManager.LoadScene(1);
    }
}
