/*
 * Unlocks the first N level buttons at start, where N is the saved levelsUnlock preference. Each
 * child named level1 to levelN gets its number, an enabled collider and its level sprite.
 */
using UnityEngine;

public class chooseLevelController : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // With no saved value, GetInt returns 0 and no level is unlocked.
        for (int i = 1; i <= PlayerPrefs.GetInt("levelsUnlock"); i++) {
            GameObject child = gameObject.transform.Find("level" + i).gameObject;
            Debug.Log(child);
            child.GetComponent<levelController>().number = i;
            child.GetComponent<levelController>().unlock = true;
            child.GetComponent<BoxCollider2D>().enabled = true;
            child.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/UI/LEVEL" + i);
        }
    }
}
