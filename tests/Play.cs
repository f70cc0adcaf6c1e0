using System;
using System.IO;
using System.Linq;
using UnityEngine;

// Static fields (gold, the current category…) are shared: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as a new run would: fresh static state, the scene, its first frame.</summary>
static class Play
{
    public static string NewFolder() => Directory.CreateTempSubdirectory("game-test").FullName;

    public static GameScene Start(string folder)
    {
        GameManager.gameStarted = false;
        GameManager.letterAwnserGameObjects.Clear();
        StoreManager.gold = 0;
        StoreManager.reklamKaldir = false;
        PlayerPrefs.SetInt("currentQuestion", 0);
        Application.persistentDataPath = folder;
        GameScene game = GameScene.Build();
        game.Run(GameScene.FrameTime);
        return game;
    }

    /// <summary>Taps the letter buttons that hold the word's letters, in order.</summary>
    public static void Type(GameScene game, string word)
    {
        foreach (char c in word)
        {
            game.gameManager.letterGameObjects.Select(l => l.GetComponent<ThisLetter>()).First(l => l.canShowLetter && l.thisLetterChar == c).AddInput();
        }
    }

    public static void Answer(GameScene game)
    {
        Type(game, GameManager.correctAwnser);
        game.Run(1f);
    }
}
