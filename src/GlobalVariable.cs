/*
 * Holds one persistent set of level progress and per-level best scores, mirrored to PlayerPrefs.
 * Awake keeps the first instance across scenes, destroys later duplicates, then loads the saved
 * values. saveData raises the unlock count to the current level before writing every key.
 */
using UnityEngine;

public class GlobalVariable : MonoBehaviour
{
    public static GlobalVariable instance;
    public int levelsUnlock;
    public int currentLevel;
    public int level1BestScore;
    public int level2BestScore;
    public int level3BestScore;
    public int level4BestScore;
    void Awake()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
        // This also runs on a duplicate that is about to be destroyed, because Destroy only takes
        // effect at the end of the frame.
        loadData();
    }
    public void saveData()
    {
        if (currentLevel > levelsUnlock)
        {
            levelsUnlock = currentLevel;
        }
        PlayerPrefs.SetInt("levelsUnlock", levelsUnlock);
        PlayerPrefs.SetInt("level1BestScore", level1BestScore);
        PlayerPrefs.SetInt("level2BestScore", level2BestScore);
        PlayerPrefs.SetInt("level3BestScore", level3BestScore);
        PlayerPrefs.SetInt("level4BestScore", level4BestScore);
        PlayerPrefs.Save();
    }
    public void loadData()
    {
        // On a first run, one level starts unlocked, and missing score keys read as zero.
        if (!PlayerPrefs.HasKey("levelsUnlock"))
        {
            PlayerPrefs.SetInt("levelsUnlock", 1);
        }
        levelsUnlock = PlayerPrefs.GetInt("levelsUnlock");
        level1BestScore = PlayerPrefs.GetInt("level1BestScore");
        level2BestScore = PlayerPrefs.GetInt("level2BestScore");
        level3BestScore = PlayerPrefs.GetInt("level3BestScore");
        level4BestScore = PlayerPrefs.GetInt("level4BestScore");
    }
}
