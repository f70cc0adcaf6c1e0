/*
 * Drives the game as the console does: it calls manager and button methods on a scene from
 * Play.Start, runs frames so timed steps finish, then checks active screens, labels, slots and
 * static state such as StoreManager.gold and GameManager.correctAwnser. Each test starts on a new
 * folder from Play.NewFolder, and the tests about saving pass one folder to several starts to see
 * what a later start loads. Expected numbers come from GameScene's settings: six Animals
 * questions, five asked per game, and gold the tests expect to start at 100.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class GameTests
{
    static GameScene StartCategory(int category, string folder = null)
    {
        GameScene game = Play.Start(folder ?? Play.NewFolder());
        game.categoryManager.SelectCategory(category);
        return game;
    }

    /// <summary>
    /// Slot and Background read the static list of the current question's answer slots.
    /// </summary>
    static ThisAwnserLetter Slot(int i) => GameManager.letterAwnserGameObjects[i].GetComponent<ThisAwnserLetter>();

    static Color Background(int i) => GameManager.letterAwnserGameObjects[i].transform.Find("Letter_Background").GetComponent<Image>().color;

    /// <summary>
    /// On a new save only category 0 is unlocked: the other is labelled Locked and selecting it
    /// leaves the menu, while category 0 opens screen 4 at question 1 of 6.
    /// </summary>
    [Fact]
    public void MenuStartsOnlyUnlockedCategories()
    {
        GameScene game = Play.Start(Play.NewFolder());
        Assert.Equal(new[] { "Animals", "Locked" }, game.categoryManager.categoryTexts.Select(t => t.text));
        game.categoryManager.SelectCategory(1);
        Assert.True(game.uiManager.screens[0].activeSelf);
        Assert.False(GameManager.gameStarted);
        game.categoryManager.SelectCategory(0);
        Assert.True(game.uiManager.screens[4].activeSelf);
        Assert.False(game.uiManager.screens[0].activeSelf);
        Assert.Equal("1/6", game.gameManager.txtLabel.text);
    }

    /// <summary>
    /// For each asked question the answer is the word in capitals, the active format's number
    /// equals the picture count, and all twelve letters start usable.
    /// </summary>
    [Fact]
    public void QuestionShowsPicturesSlotsAndLetters()
    {
        GameScene game = StartCategory(0);
        GameManager g = game.gameManager;
        GameObject[] formats = { g.format1, g.format2, g.format3, g.format4 };
        foreach (Question question in game.categoryManager.defaultCategories[0].questions.Take(g.questionsToAsk))
        {
            string word = question.questionWord.ToUpper();
            Assert.Equal(word, GameManager.correctAwnser);
            int pictures = new[] { question.questionImage1, question.questionImage2, question.questionImage3, question.questionImage4 }.Count(p => p != null);
            Assert.Equal(pictures, Array.FindIndex(formats, f => f.activeSelf) + 1);
            Assert.Equal(question.questionImage1, formats[pictures - 1].transform.Find("Image 1").GetComponent<Image>().sprite);
            int[] rows = new[] { g.gridFormat1Grid1, g.gridFormat2Grid1, g.gridFormat2Grid2 }
                .Where(grid => grid.activeInHierarchy).Select(grid => grid.transform.Cast<Transform>().Count()).ToArray();
            // Words up to eight letters get one row of that length and longer ones two rows with
            // the odd slot first: Crocodile's nine letters give rows of 5 and 4.
            Assert.Equal(word.Length <= 8 ? new[] { word.Length } : new[] { (word.Length + 1) / 2, word.Length / 2 }, rows);
            Assert.Equal(12, g.letterGameObjects.Count(l => l.GetComponent<ThisLetter>().canShowLetter));
            Play.Answer(game);
        }
        // Confirms the two-row case was reached.
        Assert.Contains(game.categoryManager.defaultCategories[0].questions.Take(g.questionsToAsk), q => q.questionWord.Length > 8);
    }

    /// <summary>
    /// Tapping fills slot 0 and uses up that letter, and RemoveInput hands it back; a right answer
    /// turns slots green by half a second and by one second moves to question 2 with 5 gold added
    /// and one question completed.
    /// </summary>
    [Fact]
    public void AnsweringRightPaysAndMovesOnWrongIsClearedAndSlotsGiveLettersBack()
    {
        GameScene game = StartCategory(0);
        Play.Type(game, GameManager.correctAwnser.Substring(0, 1));
        ThisLetter tapped = Slot(0).letter;
        Assert.False(tapped.canShowLetter);
        Slot(0).RemoveInput();
        Assert.Equal(0, Slot(0).thisAwnserLetterChar);
        Assert.True(tapped.canShowLetter);

        Play.Type(game, GameManager.correctAwnser);
        game.Run(0.5f);
        Assert.Equal("1/6", game.gameManager.txtLabel.text);
        Assert.Equal(game.gameManager.correctColor, Background(0));
        game.Run(0.5f);
        Assert.Equal("2/6", game.gameManager.txtLabel.text);
        Assert.Equal(105, StoreManager.gold);
        Assert.Equal(1, game.categoryManager.categoriesPlayMode[0].quesitonsCompleted);

        game.gameManager.UseLetterHint();
        int hint = Enumerable.Range(0, GameManager.correctAwnser.Length).Single(i => Slot(i).hintLetter);
        ThisLetter[] free = game.gameManager.letterGameObjects.Select(l => l.GetComponent<ThisLetter>()).Where(l => l.canShowLetter).ToArray();
        // The first slot that is not the hint: slot 1 when the hint took slot 0, otherwise slot 0.
        int first = hint == 0 ? 1 : 0;
        // A letter unlike the needed one goes in first, so the word is wrong; the loop fills the
        // rest, and taps on used letters or with no empty slot change nothing.
        free.First(l => l.thisLetterChar != GameManager.correctAwnser[first]).AddInput();
        foreach (ThisLetter letter in free)
        {
            letter.AddInput();
        }
        // The expected result: typed slots turn red, the hint keeps hintColor, then typed letters
        // clear while the hint letter stays and cannot be removed.
        game.Run(0.3f);
        Assert.Equal(game.gameManager.wrongColor, Background(first));
        Assert.Equal(game.gameManager.hintColor, Background(hint));
        game.Run(0.5f);
        Assert.Equal("2/6", game.gameManager.txtLabel.text);
        Assert.All(Enumerable.Range(0, GameManager.correctAwnser.Length).Where(i => i != hint), i => Assert.Equal(0, Slot(i).thisAwnserLetterChar));
        Assert.Equal(GameManager.correctAwnser[hint], Slot(hint).thisAwnserLetterChar);
        Slot(hint).RemoveInput();
        Assert.Equal(GameManager.correctAwnser[hint], Slot(hint).thisAwnserLetterChar);
    }

    /// <summary>
    /// A letter hint costs 20, 100 to 80, and fills one slot with the right letter marked as a
    /// hint; with 10 gold nothing is charged and the store, screen 9, opens.
    /// </summary>
    [Fact]
    public void LetterHintFillsASlotOrOpensTheStore()
    {
        GameScene game = StartCategory(0);
        game.gameManager.UseLetterHint();
        Assert.Equal(80, StoreManager.gold);
        int hint = Enumerable.Range(0, GameManager.correctAwnser.Length).Single(i => Slot(i).thisAwnserLetterChar != 0);
        Assert.True(Slot(hint).hintLetter);
        Assert.Equal(GameManager.correctAwnser[hint], Slot(hint).thisAwnserLetterChar);

        StoreManager.gold = 10;
        game.gameManager.UseLetterHint();
        Assert.Equal(10, StoreManager.gold);
        Assert.True(game.uiManager.screens[9].activeSelf);
    }

    /// <summary>
    /// A delete hint costs 10, 100 to 90, and strikes one letter not in the word, colouring its
    /// Disabled image wrongColor; with 5 gold nothing is charged and the store opens.
    /// </summary>
    [Fact]
    public void DeleteHintStrikesALetterOutsideTheWordOrOpensTheStore()
    {
        GameScene game = StartCategory(0);
        game.gameManager.UseDeleteHint();
        Assert.Equal(90, StoreManager.gold);
        GameObject struck = Assert.Single(game.gameManager.letterGameObjects, l => !l.GetComponent<ThisLetter>().canShowLetter);
        Assert.DoesNotContain(struck.GetComponent<ThisLetter>().thisLetterChar, GameManager.correctAwnser);
        Assert.Equal(game.gameManager.wrongColor, struck.transform.Find("Disabled").GetComponent<Image>().color);

        StoreManager.gold = 5;
        game.gameManager.UseDeleteHint();
        Assert.Equal(5, StoreManager.gold);
        Assert.True(game.uiManager.screens[9].activeSelf);
    }

    /// <summary>
    /// While paused, screen 5 shows and a right answer plus a second of frames does not move on;
    /// after UnPause the same answer goes through.
    /// </summary>
    [Fact]
    public void PauseStopsTheGameUntilResumed()
    {
        GameScene game = StartCategory(0);
        game.gameManager.Pause();
        Assert.True(game.uiManager.screens[5].activeSelf);
        Play.Type(game, GameManager.correctAwnser);
        game.Run(1f);
        Assert.Equal("1/6", game.gameManager.txtLabel.text);
        game.gameManager.UnPause();
        Assert.True(game.uiManager.screens[4].activeSelf);
        game.Run(1f);
        Assert.Equal("2/6", game.gameManager.txtLabel.text);
    }

    /// <summary>
    /// Five answers end a game on screen 6 and a new start resumes at 6/6; the sixth finishes
    /// Animals and unlocks Fruits, whose two questions finish the game, and a later start loads
    /// every category completed.
    /// </summary>
    [Fact]
    public void GameEndsAfterQuestionsToAskAndFinishingUnlocksTheNextCategory()
    {
        string folder = Play.NewFolder();
        GameScene game = StartCategory(0, folder);
        for (int i = 0; i < game.gameManager.questionsToAsk; i++)
        {
            Play.Answer(game);
        }
        Assert.True(game.uiManager.screens[6].activeSelf);

        game = StartCategory(0, folder);
        Assert.Equal("6/6", game.gameManager.txtLabel.text);
        Play.Answer(game);
        Assert.True(game.uiManager.screens[7].activeSelf);
        Assert.Equal("You have unlocked the next category.", game.gameManager.questionsUnlockedText.text);

        game = StartCategory(1, folder);
        Assert.Equal(new[] { "Animals", "Fruits" }, game.categoryManager.categoryTexts.Select(t => t.text));
        Play.Answer(game);
        Play.Answer(game);
        Assert.True(game.uiManager.screens[7].activeSelf);
        Assert.Equal("You have completed the game.", game.gameManager.questionsUnlockedText.text);
        Assert.True(Play.Start(folder).categoryManager.categoriesPlayMode.All(c => c.categoryCompleted));
    }

    /// <summary>
    /// Gold, 100 plus 50, and ad removal survive a new start, and all three gold labels show 150.
    /// </summary>
    [Fact]
    public void StorePurchasesAddGoldOrRemoveAdsAndAreSaved()
    {
        string folder = Play.NewFolder();
        GameScene game = Play.Start(folder);
        game.storeManager.AddGold(50);
        game.storeManager.BuyAdsRemove();
        game = Play.Start(folder);
        Assert.Equal(150, StoreManager.gold);
        Assert.True(StoreManager.reklamKaldir);
        Assert.All(game.storeManager.goldTexts, t => Assert.Equal("150", t.text));
    }
}

public class AdTests
{
    [Fact]
    public void InterstitialShowsEveryFourthQuestionUntilAdsAreRemoved()
    {
        string folder = Play.NewFolder();
        // Console.Out is swapped to read the ad stub's output, and the finally block restores it
        // even when an assertion fails.
        TextWriter console = Console.Out;
        StringWriter shown = new StringWriter();
        Console.SetOut(shown);
        try
        {
            GameScene game = Play.Start(folder);
            Assert.True(game.gameManager.reklamkaldirbuttonu.activeSelf);
            game.categoryManager.SelectCategory(0);
            List<int> ads = new List<int>();
            // Output is checked before answer i and then cleared, so 1 means an ad at category
            // start and 5 one after the fourth answer.
            for (int i = 1; i <= 5; i++)
            {
                if (shown.ToString().Contains("interstitial shown"))
                {
                    ads.Add(i);
                }
                shown.GetStringBuilder().Clear();
                Play.Answer(game);
            }
            Assert.Equal(new[] { 1, 5 }, ads);

            game.storeManager.BuyAdsRemove();
            game = Play.Start(folder);
            game.categoryManager.SelectCategory(0);
            Assert.False(game.gameManager.reklamkaldirbuttonu.activeSelf);
            // Nothing may print from the fifth answer through the purchase, the restart and the
            // category start.
            Assert.Equal("", shown.ToString());
        }
        finally
        {
            Console.SetOut(console);
        }
    }
}
