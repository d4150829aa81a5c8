/*
 * Runs a level countdown and draws it as a shrinking bar. Update takes one from timeLeft for each
 * accumulated second of scaled time, then shrinks the bar width and its texture coordinate by
 * matching steps. OnGUI draws both textures in a 1920×1080 layout scaled to the screen. When time
 * runs out, it freezes time, makes the Map non-interactive, shows the lose panel and hides the
 * pause, music and countdown objects.
 */
using UnityEngine;

public class Timer : MonoBehaviour {
    
    public GameObject lose;
    public int timeLeft = 300;
    private float count;
    private float countDownTexture = 856;
    private float countDownTextureSpeed;
    private float countDownCoord = 1;
    private float countDownCoordSpeed;
    public Texture2D loadBarTexture;
    public Texture2D loadBarTexture1;
    private Vector3 scale;
    private float originalWidth = 1920;
    private float originalHeight = 1080;
    private bool timeUp;

    void OnGUI() {
        scale.x = Screen.width / originalWidth; // calculate hor scale
        scale.y = Screen.height / originalHeight; // calculate vert scale
        scale.z = 1;
        var svMat = GUI.matrix; // save current matrix
        // substitute matrix - only scale is altered from standard
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
        GUI.DrawTextureWithTexCoords(new Rect(532, 970, countDownTexture, 105), loadBarTexture1, new Rect(0.0f, 0.0f, countDownCoord, 1.0f));
        GUI.DrawTexture(new Rect(532, 970, 856, 105), loadBarTexture);

        GUI.matrix = svMat; // restore matrix
    }

    // Use this for initialization
    void Start () {
        // These step sizes make the bar reach zero just as timeLeft does. With 300 seconds, each
        // tick removes 856/300 ≈ 2.85 pixels of width and 1/300 of the texture.
        countDownTextureSpeed = 856f / timeLeft;
        countDownCoordSpeed = 1.0f / timeLeft;
        Time.timeScale = 1;
    }
	// Update is called once per frame
	void Update () {
        if (timeLeft > 0) {
            count += Time.deltaTime;
            if (count >= 1) {
                timeLeft--;
                // The count is reset to 0 instead of having 1 subtracted, so any fraction of a
                // second beyond 1 is dropped.
                count = 0;
                countDownTexture -= countDownTextureSpeed;
                countDownCoord -= countDownCoordSpeed;
            }
        }
        else if (!timeUp) {
            timeUp = true;
            Time.timeScale = 0;
            GameObject.Find("Map").SendMessage("nonInterable");
            lose.SetActive(true);
            GameObject.Find("pause").SetActive(false);
            GameObject.Find("music").SetActive(false);
            GameObject.Find("timeCountDown").SetActive(false);
        }
	}
}
