// The scene that Unity would load, built in code as its scene file and inspector would:
// the managers wired to each other, ten screens (0 the menu), the game screen's parts, and two sample
// categories whose pictures are blank named placeholders.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Build returns a scene on which no frame has run yet: the stub's Scene sends Awake and Start only
/// inside RunFrame, so a caller runs at least one frame (Program runs one FrameTime) before reading
/// what those methods set up.
/// </summary>
public class GameScene
{
    /// <summary>
    /// Each Run step advances this much game time, so Run(1f) is about twenty frames and a running
    /// coroutine gets about twenty steps.
    /// </summary>
    public const float FrameTime = 0.05f;
    /// <summary>
    /// Only roots added here reach the frame loop; an object neither added nor under an added root
    /// gets no Awake, Update or OnGUI.
    /// </summary>
    public Scene scene = new Scene();
    public GameManager gameManager;
    public CategoryManager categoryManager;
    public SaveLoadManager saveLoadManager;
    public StoreManager storeManager;
    public UIManager uiManager;

    public static GameScene Build()
    {
        GameScene s = new GameScene();
        GameObject managers = s.scene.Add(new GameObject("Managers"));
        GameObject canvas = s.scene.Add(new GameObject("Canvas"));
        // All managers share the one Managers object, and the frame loop sends messages in
        // component order, so GameManager, CategoryManager, SaveLoadManager, StoreManager,
        // UIManager and then ADManager get each message before anything under Canvas.
        s.gameManager = managers.AddComponent<GameManager>();
        s.categoryManager = managers.AddComponent<CategoryManager>();
        s.saveLoadManager = managers.AddComponent<SaveLoadManager>();
        s.storeManager = managers.AddComponent<StoreManager>();
        s.uiManager = managers.AddComponent<UIManager>();
        GameManager game = s.gameManager;
        game.adManager = managers.AddComponent<ADManager>();
        game.categoryManager = s.categoryManager;
        game.saveLoadManager = s.saveLoadManager;
        game.uiManager = s.uiManager;
        s.saveLoadManager.categoryManager = s.categoryManager;
        s.storeManager.saveLoadManager = s.saveLoadManager;
        s.categoryManager.gameManager = game;
        s.categoryManager.uiManager = s.uiManager;

        // A screen's place in this array is its index for UIManager.ChangeUI and the screen number
        // that Program and the tests use: 0 menu, 4 game, 5 pause, 6 game over, 7 category
        // finished, 9 store.
        string[] screenNames = { "Menu", "Screen 1", "Screen 2", "Screen 3", "Game", "Pause", "Game Over", "Category Finished", "Screen 8", "Store" };
        s.uiManager.screens = new List<GameObject>();
        foreach (string screenName in screenNames)
        {
            GameObject screen = Child(canvas, screenName);
            // Count is 0 only while the first name is added, so only the menu starts active; the
            // stub's frame loop skips inactive objects, so behaviours under the other screens get
            // no messages until ChangeUI shows them.
            screen.SetActive(s.uiManager.screens.Count == 0);
            s.uiManager.screens.Add(screen);
        }
        GameObject menu = s.uiManager.screens[0];
        GameObject gameScreen = s.uiManager.screens[4];
        s.storeManager.goldTexts = new[] { Label(menu, "Gold"), Label(gameScreen, "Gold"), Label(s.uiManager.screens[9], "Gold") };
        game.reklamkaldirbuttonu = Child(menu, "Remove Ads");

        game.categoryImage = Picture(gameScreen, "Category Image");
        game.txtLabel = Label(gameScreen, "Label");
        // Format N gets exactly N pictures, Image 1 to Image N in child order, which is the order
        // Program prints them in.
        game.format1 = Child(gameScreen, "Format 1");
        game.format1QuestionImage1 = Picture(game.format1, "Image 1");
        game.format2 = Child(gameScreen, "Format 2");
        game.format2QuestionImage1 = Picture(game.format2, "Image 1");
        game.format2QuestionImage2 = Picture(game.format2, "Image 2");
        game.format3 = Child(gameScreen, "Format 3");
        game.format3QuestionImage1 = Picture(game.format3, "Image 1");
        game.format3QuestionImage2 = Picture(game.format3, "Image 2");
        game.format3QuestionImage3 = Picture(game.format3, "Image 3");
        game.format4 = Child(gameScreen, "Format 4");
        game.format4QuestionImage1 = Picture(game.format4, "Image 1");
        game.format4QuestionImage2 = Picture(game.format4, "Image 2");
        game.format4QuestionImage3 = Picture(game.format4, "Image 3");
        game.format4QuestionImage4 = Picture(game.format4, "Image 4");
        // Grid Format 1 has one row and Grid Format 2 two; both start with no slots.
        game.gridFormat1 = Child(gameScreen, "Grid Format 1");
        game.gridFormat1Grid1 = Child(game.gridFormat1, "Grid 1");
        game.gridFormat2 = Child(gameScreen, "Grid Format 2");
        game.gridFormat2Grid1 = Child(game.gridFormat2, "Grid 1");
        game.gridFormat2Grid2 = Child(game.gridFormat2, "Grid 2");
        game.letterGameObjects = new List<GameObject>();
        // The child names Disabled and Text matter, since ThisLetter.OnGUI and Program find these
        // children by name.
        for (int i = 0; i < 12; i++)
        {
            GameObject letter = Child(gameScreen, "Letter " + i);
            letter.AddComponent<ThisLetter>();
            Picture(letter, "Disabled");
            Label(letter, "Text");
            game.letterGameObjects.Add(letter);
        }
        game.preventActionsUI = Child(gameScreen, "Prevent Actions");
        // The slot template is a root outside the scene and the canvas, so its ThisAwnserLetter
        // gets no frame messages; the tests and ThisAwnserLetter.OnGUI look up its children
        // Letter_Background and Text by name.
        game.letterAwnserTemplate = new GameObject("Letter_Awnser");
        game.letterAwnserTemplate.AddComponent<ThisAwnserLetter>();
        Picture(game.letterAwnserTemplate, "Letter_Background");
        Label(game.letterAwnserTemplate, "Text");
        game.questionsUnlockedText = Label(s.uiManager.screens[7], "Questions Unlocked");

        // Color is a record struct with alpha 1 by default, so these compare by exact value;
        // Program marks a letter struck only when its Disabled image equals wrongColor.
        game.defaultColor = new Color(1f, 1f, 1f);
        game.correctColor = new Color(0f, 1f, 0f);
        game.wrongColor = new Color(1f, 0f, 0f);
        game.hintColor = new Color(1f, 0.92f, 0.016f);
        // The tests' numbers follow from these: five questions per game, and gold expected to go
        // from 100 to 105 on a right answer, to 80 on a letter hint and to 90 on a delete hint.
        game.questionsToAsk = 5;
        game.goldToAddOnQuestionRight = 5;
        game.goldToRemoveOnHintUse = 20;
        game.goldToRemove = 10;

        s.categoryManager.categoriesPlayMode = new List<CategoryPlayMode>();
        // The tests expect the label 1/6 for Animals' six questions; Crocodile, fifth, is the only
        // one of the first five with over eight letters, so a game shows two slot rows once.
        s.categoryManager.defaultCategories = new List<CategoryObject>
        {
            Category("Animals", new Color(0.3f, 0.7f, 0.3f),
                Question("Cat", 1), Question("Dog", 2), Question("Horse", 3), Question("Elephant", 4),
                Question("Crocodile", 2), Question("Rabbit", 1)),
            Category("Fruits", new Color(0.9f, 0.5f, 0.1f),
                Question("Apple", 4), Question("Watermelon", 3)),
        };
        // Sized from defaultCategories so there is one menu label per category.
        s.categoryManager.categoryTexts = new Text[s.categoryManager.defaultCategories.Count];
        for (int i = 0; i < s.categoryManager.categoryTexts.Length; i++)
        {
            s.categoryManager.categoryTexts[i] = Label(Child(menu, "Category " + i), "Text");
        }
        return s;
    }

    /// <summary>Runs frames for the given seconds of game time.</summary>
    public void Run(float seconds)
    {
        // Time is summed in FrameTime steps, so seconds of zero or less run no frame.
        for (float time = 0; time < seconds; time += FrameTime)
        {
            scene.RunFrame(FrameTime);
        }
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        // Appending keeps children in creation order, the order in which pictures, slots and
        // letters are read back.
        child.transform.SetParent(parent.transform, false);
        return child;
    }

    static Text Label(GameObject parent, string name) => Child(parent, name).AddComponent<Text>();

    static Image Picture(GameObject parent, string name) => Child(parent, name).AddComponent<Image>();

    static CategoryObject Category(string name, Color color, params Question[] questions)
    {
        return new CategoryObject
        {
            category = new Category { categoryName = name, categoryColor = color, categoryImage = new Sprite(name.ToLower()) },
            questions = new List<Question>(questions),
        };
    }

    /// <summary>
    /// pictures sets how many images exist: Question("Horse", 3) gives horse1, horse2 and horse3
    /// with image 4 null, and a value below 2 still gives image 1 alone.
    /// </summary>
    static Question Question(string word, int pictures)
    {
        string name = word.ToLower();
        return new Question
        {
            questionWord = word,
            questionImage1 = new Sprite(name + "1"),
            questionImage2 = pictures > 1 ? new Sprite(name + "2") : null,
            questionImage3 = pictures > 2 ? new Sprite(name + "3") : null,
            questionImage4 = pictures > 3 ? new Sprite(name + "4") : null,
        };
    }
}
