using UnityEngine;
using Xunit;

// The engine is one per process, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class ProgressTests {
    [Fact]
    public void SavedProgressComesBackAndUnlockNeverGoesDown() {
        PlayerPrefs.DeleteAll();
        Host.AddScene(0, () => new GameObject("GlobalVariable").AddComponent<GlobalVariable>());
        Host.StartGame(0);
        GlobalVariable global = GlobalVariable.instance;
        Assert.Equal(1, global.levelsUnlock);

        global.currentLevel = 3;
        global.level2BestScore = 480;
        global.saveData();
        global.currentLevel = 2;
        global.saveData();
        Assert.Equal(3, global.levelsUnlock);

        Host.StartGame(0);
        Assert.NotSame(global, GlobalVariable.instance);
        Assert.Equal(3, GlobalVariable.instance.levelsUnlock);
        Assert.Equal(480, GlobalVariable.instance.level2BestScore);
    }
}
