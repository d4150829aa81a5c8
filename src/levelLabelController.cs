/*
 * At start, this sets the sprite to the LEVEL image that matches the current level stored in
 * GlobalVariable.
 */
using UnityEngine;
public class levelLabelController : MonoBehaviour {

	// Use this for initialization
	void Start () {
        Debug.Log("levelLabel " + GlobalVariable.instance.currentLevel);
        gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/UI/LEVEL" + GlobalVariable.instance.currentLevel);
    }
}
