/*
 * Fills this Text once at start with the best score that GlobalVariable holds for levelNumber 1 to
 * 4. Any other levelNumber leaves the text unchanged.
 */
using UnityEngine;
using UnityEngine.UI;
public class bestScoreText : MonoBehaviour {

    public int levelNumber;
    // Use this for initialization
    void Start () {
        // The score is read only in Start, so a best score that changes later does not show until
        // this object starts again.
        switch (levelNumber) {
            case 1:
                // Concatenating with an empty string turns the integer score into text.
                gameObject.GetComponent<Text>().text = "" + GlobalVariable.instance.level1BestScore;
                break;
            case 2:
                gameObject.GetComponent<Text>().text = "" + GlobalVariable.instance.level2BestScore;
                break;
            case 3:
                gameObject.GetComponent<Text>().text = "" + GlobalVariable.instance.level3BestScore;
                break;
            case 4:
                gameObject.GetComponent<Text>().text = "" + GlobalVariable.instance.level4BestScore;
                break;
        }
	}
}
