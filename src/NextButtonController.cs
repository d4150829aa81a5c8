/*
 * On click, this shows the pressed sprite and loads the scene at build index 1. It then shows an
 * ad only if one is ready.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
public class NextButtonController : MonoBehaviour {

    public void ShowAd() {
        if (Advertisement.IsReady())//그때 IsReady메소드를 사용해 광고가 준비가 됬는지 체크하게 해줍니다.
        {
            Advertisement.Show();
        }
    }

	public void OnMouseDown() {
        GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/UI/NEXT CLICK");
        SceneManager.LoadScene(1);
        ShowAd();
    }
}
