/*
 * Toggles the background music from a clickable sprite. Awake finds the GameMusic object, and
 * Start takes the first audio source from its AudioSourceController. Each click plays the click
 * sound, pauses or resumes that source, and swaps the sprite.
 */
using UnityEngine;

public class MusicButtonController : MonoBehaviour {
    private bool state;
    private GameObject music;
    private AudioSource theme;

    void Awake() {
        music = GameObject.Find("GameMusic");
    }
    // Use this for initialization
    void Start () {
        state = true;
        theme = music.GetComponent<AudioSourceController>().aSource[0];
	}
	
	public void OnMouseDown() {
            music.GetComponent<AudioSourceController>().bClick();
        // The state flag is true while the theme plays, because Start sets it, so the first click
        // pauses it.
        if (state) {
            state = false;
            theme.Pause();
            GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/UI/MUSIC OFF");
        }
        else {
            state = true;
            theme.Play();
            GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/UI/MUSIC ON");
        }
    }

    // Update is called once per frame
    void Update () {
		
	}
}
