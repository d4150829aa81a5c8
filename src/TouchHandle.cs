/*
 * Forwards a click on this tile to the Map object's MapController, passing the tile's x and y.
 */
using UnityEngine;

public class TouchHandle : MonoBehaviour {

    public int x;
    public int y;
    public int imageNumber;
    private GameObject map;

    public void OnMouseDown() {
        Debug.Log("On Mouse Down");
        map.GetComponent<MapController>().compareItem(x, y);
    }

    void Awake() {
        map = GameObject.Find("Map");
    }
}
