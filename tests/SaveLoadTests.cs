/*
 * Starts the game from a temporary folder with Play.Start and checks what save.dat holds and
 * brings back. A first start gives 100 gold, only the first category unlocked, and sound and music
 * on. Saved changes come back on the next start. A save that cannot be read, or that holds another
 * number of categories, is replaced by a new default one.
 */
using System.IO;
using System.Linq;
using UnityEngine;

public class SaveLoadTests
{
    [Fact]
    public void FirstStartWritesSaveThatLaterStartsLoad()
    {
        string folder = Play.NewFolder();
        GameScene game = Play.Start(folder);
        Assert.True(File.Exists(Path.Combine(folder, "save.dat")));
        Assert.Equal(100, StoreManager.gold);
        Assert.Equal(new[] { true, false }, game.categoryManager.categoriesPlayMode.Select(c => c.categoryUnlocked));
        Assert.True(UIManager.soundOn && UIManager.musicOn);

        // Each change differs from the defaults, so the asserts after the restart can only pass if
        // Save wrote it and the next start loaded it.
        StoreManager.gold = 250;
        game.categoryManager.categoriesPlayMode[0].quesitonsCompleted = 3;
        game.categoryManager.categoriesPlayMode[1].categoryUnlocked = true;
        game.saveLoadManager.Save();
        game = Play.Start(folder);
        Assert.Equal(250, StoreManager.gold);
        Assert.Equal(3, game.categoryManager.categoriesPlayMode[0].quesitonsCompleted);
        Assert.True(game.categoryManager.categoriesPlayMode[1].categoryUnlocked);
    }

    [Fact]
    public void UnreadableSaveIsWrittenAnew()
    {
        string folder = Play.NewFolder();
        // Text that is not a save. other.txt checks that only save.dat is replaced.
        File.WriteAllText(Path.Combine(folder, "save.dat"), "no save");
        File.WriteAllText(Path.Combine(folder, "other.txt"), "kept");
        GameScene game = Play.Start(folder);
        Assert.True(File.Exists(Path.Combine(folder, "other.txt")));
        // No file of the folder is left open (Linux lists a process's open files in /proc/self/fd).
        Assert.DoesNotContain(new DirectoryInfo("/proc/self/fd").GetFileSystemInfos(), fd => fd.LinkTarget?.StartsWith(folder) == true);
        Assert.Equal(100, StoreManager.gold);
        Assert.Equal(2, game.categoryManager.categoriesPlayMode.Count);
        // Play.Start also zeroes gold, so reading 100 again shows that the rewritten file loads.
        StoreManager.gold = 0;
        Play.Start(folder);
        Assert.Equal(100, StoreManager.gold);
    }

    [Fact]
    public void SaveWithAnotherNumberOfCategoriesIsWrittenAnew()
    {
        string folder = Play.NewFolder();
        StoreManager.gold = 0;
        // Builds the scene by hand, without Play.Start, so that its categories can be cut to one
        // before the first frame writes the save.
        Application.persistentDataPath = folder;
        GameScene old = GameScene.Build();
        old.categoryManager.defaultCategories.RemoveAt(1);
        old.categoryManager.categoryTexts = old.categoryManager.categoryTexts[..1];
        old.Run(GameScene.FrameTime);
        StoreManager.gold = 300;
        old.saveLoadManager.Save();

        // The 300 gold from the one-category save must not come back. The asserts expect the
        // defaults instead.
        GameScene game = Play.Start(folder);
        Assert.Equal(100, StoreManager.gold);
        Assert.Equal(new[] { true, false }, game.categoryManager.categoriesPlayMode.Select(c => c.categoryUnlocked));
    }
}

public class ResetTests
{
    [Fact]
    public void ResetGoesBackToAFirstStart()
    {
        string folder = Play.NewFolder();
        GameScene game = Play.Start(folder);
        game.categoryManager.SelectCategory(0);
        // Answering until gameStarted turns false plays through every question of category 0.
        while (GameManager.gameStarted)
        {
            Play.Answer(game);
        }
        game.categoryManager.SelectCategory(0);
        Play.Answer(game);
        Assert.True(game.categoryManager.categoriesPlayMode[0].categoryCompleted);

        File.WriteAllText(Path.Combine(folder, "other.txt"), "kept");
        game.saveLoadManager.Sifirla();
        Assert.True(File.Exists(Path.Combine(folder, "other.txt")));
        // The first pass checks the state straight after Sifirla. The second checks it after a
        // restart from the same folder, so the save file itself must also be back at its defaults.
        for (int start = 0; start < 2; start++)
        {
            Assert.Equal(100, StoreManager.gold);
            Assert.Equal(new[] { true, false }, game.categoryManager.categoriesPlayMode.Select(c => c.categoryUnlocked));
            Assert.All(game.categoryManager.categoriesPlayMode, c => Assert.False(c.categoryCompleted || c.quesitonsCompleted > 0));
            game = Play.Start(folder);
        }
    }
}
