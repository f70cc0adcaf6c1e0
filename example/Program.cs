// The start: does the Unity player's part on the scene. It runs the frame loop, reads one command a line
// as a tap on the button that calls the same method, and prints what the screen shows.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

const string Usage = "usage: on the menu: play N, reset | in a game: tap N, slot N, hint, delete, pause | paused: resume | anywhere: menu, quit";
GameScene game = GameScene.Build();
// One frame first, so Awake and Start have run before the first Print reads the screens.
game.Run(GameScene.FrameTime);
Print();
string line;
// Input ends at end of stream or a line that is quit once trimmed; other lines split on spaces
// with empty entries dropped, so extra spaces do no harm.
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
{
    Action tap = Button(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
    if (tap == null)
    {
        Console.WriteLine(Usage);
        continue;
    }
    tap();
    // A second of frames after each tap lets coroutines it started take about twenty steps before
    // the screen is printed.
    game.Run(1f);
    Print();
}

// The method that the named button calls, or null when no such button is on the screen shown.
Action Button(string[] words)
{
    GameManager gameManager = game.gameManager;
    int n = -1;
    // n stays -1 for one-word commands; a third word, or a second word that is not an integer,
    // makes the command unknown.
    if (words.Length == 0 || words.Length > 2 || (words.Length == 2 && !int.TryParse(words[1], out n)))
    {
        return null;
    }
    (int screen, int count, Action action) button = (words[0], words.Length) switch
    {
        ("play", 2) => (0, game.categoryManager.defaultCategories.Count, () => game.categoryManager.SelectCategory(n)),
        ("reset", 1) => (0, 0, game.saveLoadManager.Sifirla),
        ("tap", 2) => (4, gameManager.letterGameObjects.Count, () => gameManager.letterGameObjects[n].GetComponent<ThisLetter>().AddInput()),
        ("slot", 2) => (4, GameManager.letterAwnserGameObjects.Count, () => GameManager.letterAwnserGameObjects[n].GetComponent<ThisAwnserLetter>().RemoveInput()),
        ("hint", 1) => (4, 0, gameManager.UseLetterHint),
        ("delete", 1) => (4, 0, gameManager.UseDeleteHint),
        ("pause", 1) => (4, 0, gameManager.Pause),
        ("resume", 1) => (5, 0, gameManager.UnPause),
        ("menu", 1) => (-1, 0, () => game.uiManager.ChangeUI(0)),
        _ => (-2, 0, null),
    };
    // Screen -1 marks a button found on every screen and -2 an unknown word found on none;
    // otherwise the button counts only while its screen is active, so pause on the pause screen
    // prints the usage line.
    bool onScreen = button.screen == -1 || (button.screen >= 0 && game.uiManager.screens[button.screen].activeSelf);
    // A numbered button also needs 0 <= n < count: with twelve letters tap 11 is the last and tap
    // 12 is refused, while play and slot take their count from the categories and the current
    // slots.
    return onScreen && (words.Length == 1 || (n >= 0 && n < button.count)) ? button.action : null;
}

void Print()
{
    GameManager gameManager = game.gameManager;
    int shown = game.uiManager.screens.FindIndex(screen => screen.activeSelf);
    Console.WriteLine($"== screen {shown} ({game.uiManager.screens[shown].name}), gold {StoreManager.gold}");
    if (shown == 0)
    {
        for (int i = 0; i < game.categoryManager.categoryTexts.Length; i++)
        {
            Console.WriteLine($"  category {i}: {game.categoryManager.categoryTexts[i].text}");
        }
        if (gameManager.reklamkaldirbuttonu.activeSelf)
        {
            Console.WriteLine("  [remove ads]");
        }
    }
    else if (shown == 4)
    {
        GameObject format = new[] { gameManager.format1, gameManager.format2, gameManager.format3, gameManager.format4 }.First(f => f.activeSelf);
        Console.WriteLine($"  {gameManager.txtLabel.text}  pictures: {string.Join(", ", format.transform.Cast<Transform>().Select(t => t.GetComponent<Image>().sprite.name))}");
        foreach (GameObject grid in new[] { gameManager.gridFormat1Grid1, gameManager.gridFormat2Grid1, gameManager.gridFormat2Grid2 }.Where(g => g.activeInHierarchy))
        {
            Console.WriteLine("  slots: " + string.Join(" ", grid.transform.Cast<Transform>().Select(slot => Shown(slot.Find("Text"), "_"))));
        }
        // A letter prints as x when its Disabled image has wrongColor, as - when its text is empty
        // because it is in use, and otherwise as itself.
        Console.WriteLine("  letters: " + string.Join(" ", gameManager.letterGameObjects.Select((letter, i) =>
            i + ":" + (letter.transform.Find("Disabled").GetComponent<Image>().color == gameManager.wrongColor ? "x" : Shown(letter.transform.Find("Text"), "-")))));
    }
    else if (gameManager.questionsUnlockedText.gameObject.activeInHierarchy)
    {
        Console.WriteLine("  " + gameManager.questionsUnlockedText.text);
    }
}

static string Shown(Transform text, string empty)
{
    string shown = text.GetComponent<Text>().text;
    return shown == "" ? empty : shown;
}
