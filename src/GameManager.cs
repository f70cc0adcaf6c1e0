/*
 * Runs a word-guessing round. Each question shows one to four images, builds answer slots for the
 * word and a pool of letter tiles, and checks the slots every frame until they spell the word.
 * StartGame picks the category's question list and start position, then NextQuestion sets up each
 * question until the session limit or the end of the list calls GameOver. Progress, gold and
 * unlocks live on CategoryManager and StoreManager and are written through SaveLoadManager after
 * rewards, hints and game over. Unless StoreManager.reklamKaldir is set, an interstitial ad is
 * loaded and is shown on every fourth NextQuestion call.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Collections;
using GoogleMobileAds.Api;
public class GameManager : MonoBehaviour
{
    public InterstitialAd reklamObjesi;
    [Header("Classes")]
    public ADManager adManager;
    public CategoryManager categoryManager;
    public SaveLoadManager saveLoadManager;
    public UIManager uiManager;
    [Header("Game UI")]
    public Image categoryImage;
    public GameObject preventActionsUI;
    public Text txtLabel;
    [Header("Letter UI")]
    public GameObject letterAwnserTemplate;
    /// <summary>
    /// Answer slots of the current question in reading order; position i matches character i of
    /// correctAwnser, which the hints and the answer check rely on.
    /// </summary>
    public static List<GameObject> letterAwnserGameObjects = new List<GameObject>();
    /// <summary>
    /// Pool tiles the player picks from; NextQuestion fills one per pool character, so it needs at
    /// least 12 entries, or the word length if that is longer.
    /// </summary>
    public List<GameObject> letterGameObjects;
    [Header("Colors")]
    public Color defaultColor;
    public Color correctColor;
    public Color wrongColor;
    public Color hintColor;
    [Header("Format 1 UI")]
    public GameObject format1;
    public Image format1QuestionImage1;
    
    [Header("Format 2 UI")]
    public GameObject format2;
    public Image format2QuestionImage1;
    public Image format2QuestionImage2;

    [Header("Format 3 UI")]
    public GameObject format3;
    public Image format3QuestionImage1;
    public Image format3QuestionImage2;
    public Image format3QuestionImage3;

    [Header("Format 4 UI")]
    public GameObject format4;
    public Image format4QuestionImage1;
    public Image format4QuestionImage2;
    public Image format4QuestionImage3;
    public Image format4QuestionImage4;

    [Header("Grid UI")]
    public GameObject gridFormat1;
    public GameObject gridFormat2;
    public GameObject gridFormat1Grid1;
    public GameObject gridFormat2Grid1;
    public GameObject gridFormat2Grid2;

    [Header("Ending UI")]
    public Text questionsUnlockedText;

    [Header("Game Variables")]
    public int questionsToAsk;
    public int goldToAddOnQuestionRight;
    public int goldToRemoveOnHintUse;
    /// <summary>
    /// Cost of one delete hint in UseDeleteHint.
    /// </summary>
    public int goldToRemove;
    public static bool gameStarted;
    /// <summary>
    /// Index into both categoryManager.defaultCategories and categoriesPlayMode.
    /// </summary>
    public static int currentCategory;
    /// <summary>
    /// Same list object as the category's questions, so the shuffle in StartGame reorders the
    /// category's own list.
    /// </summary>
    List<Question> questions;
    int questionsAsked;
    /// <summary>
    /// Index of the next question to show; after NextQuestion it also equals the 1-based number of
    /// the question on screen.
    /// </summary>
    int currentQuestion;
        
    /// <summary>
    /// Uppercased word of the shown question; CheckAwnser compares the assembled slots against it.
    /// </summary>
    public static string correctAwnser;
    public static string currentInput;
    
    /// <summary>
    /// Seconds the correct or wrong feedback has been on screen; both branches of CheckAwnser wait
    /// until it reaches 0.65.
    /// </summary>
    float elaspedTime;
    void Start ()
	{
        Debug.Log("ReklamKalkmışmı : " + StoreManager.reklamKaldir);
        if (!StoreManager.reklamKaldir)
        {
            requestInterstialAdmobAds();
            reklamkaldirbuttonu.SetActive(true);
        }
        else
        {
            reklamkaldirbuttonu.SetActive(false);
        }

        // Sorting unfinished categories by word gives them a fixed alphabetical order, which the
        // resume index from quesitonsCompleted in StartGame points into. Completed ones are left
        // alone because StartGame shuffles them. Unity runs SaveLoadManager.Awake, which fills
        // categoriesPlayMode, before this Start.
        for (int i = 0; i < categoryManager.defaultCategories.Count; i++)
        {
            if (!categoryManager.categoriesPlayMode[i].categoryCompleted)
            {
                categoryManager.defaultCategories[i].questions = categoryManager.defaultCategories[i].questions.OrderBy(g => g.questionWord).ToList();
            }
        }
    }

	void Update ()
	{
        // The answer is only polled while a round is running; Pause and GameOver clear the flag.
        if (gameStarted)
        {
            CheckAwnser();
        }
	}
	public void StartGame ()
	{
		questionsAsked = 0;
		currentQuestion = 0;
		txtLabel.text = currentQuestion.ToString() + "/" + categoryManager.defaultCategories[currentCategory].questions.Count.ToString();
		categoryImage.sprite = categoryManager.defaultCategories[currentCategory].category.categoryImage;
		questions = categoryManager.defaultCategories[currentCategory].questions;
		// A finished category is replayed in random order from its first question; an unfinished
		// one resumes at the number already solved. Example: 5 of 20 solved, so index 5 is shown
		// first and the label reads "6/20".
		if (categoryManager.categoriesPlayMode[currentCategory].categoryCompleted)
		{
			// Fisher–Yates shuffle: each position i swaps with a random position from 0 to i.
			System.Random rng = new System.Random();
			int n = questions.Count;
			for (int i = 1; i < n; i++)
			{
				int k = rng.Next(i + 1);
				Question value = questions[i];
				questions[i] = questions[k];
				questions[k] = value;
			}
		}
		else
		{
			currentQuestion = categoryManager.categoriesPlayMode[currentCategory].quesitonsCompleted;
		}
		NextQuestion ();
		gameStarted = true;
	}
	public void NextQuestion ()
	{
        Debug.Log("NEXTQUESTION");
        // Ad pacing uses a PlayerPrefs counter that grows on every call, including the one that
        // ends the game. Counts 0, 4, 8 … start a coroutine that shows the ad once it has loaded;
        // other calls only reload an ad that has not loaded.
        if (!StoreManager.reklamKaldir)
        {
            if (PlayerPrefs.GetInt("currentQuestion", 0) % 4 == 0)
            {
                StartCoroutine(ReklamiGoster());
            }
            else
            {
                //Reklam gösterilmeyecek
                if (!reklamObjesi.IsLoaded())
                {
                    requestInterstialAdmobAds();

                }

            }
            PlayerPrefs.SetInt("currentQuestion", PlayerPrefs.GetInt("currentQuestion", 0) + 1);
        }
        

		// Stops when either the session cap or the end of the question list is reached; both are
		// checked before questions is indexed.
		if (questionsAsked < questionsToAsk && currentQuestion < categoryManager.defaultCategories[currentCategory].questions.Count) {
			correctAwnser = questions[currentQuestion].questionWord.ToUpper ();
			currentInput = string.Empty;
			letterAwnserGameObjects.Clear ();
			elaspedTime = 0;
			preventActionsUI.SetActive (false);
			// Restores tiles dimmed by delete hints in the previous question.
			for (int i = 0; i < letterGameObjects.Count; i++) {
				letterGameObjects [i].transform.Find ("Disabled").GetComponent<Image> ().color = defaultColor;
			}	
			// The layout is chosen by which images are set, filled from image 1 upward; any other
			// combination leaves the panels as they were.
			if (questions [currentQuestion].questionImage1 != null && questions [currentQuestion].questionImage2 == null && questions [currentQuestion].questionImage3 == null && questions [currentQuestion].questionImage4 == null) {
				format1.SetActive (true);
				format2.SetActive (false);
				format3.SetActive (false);
				format4.SetActive (false);

				format1QuestionImage1.sprite = questions [currentQuestion].questionImage1;
			} else if (questions [currentQuestion].questionImage1 != null && questions [currentQuestion].questionImage2 != null && questions [currentQuestion].questionImage3 == null && questions [currentQuestion].questionImage4 == null) {
				format1.SetActive (false);
				format2.SetActive (true);
				format3.SetActive (false);
				format4.SetActive (false);

				format2QuestionImage1.sprite = questions [currentQuestion].questionImage1;
				format2QuestionImage2.sprite = questions [currentQuestion].questionImage2;
			} else if (questions [currentQuestion].questionImage1 != null && questions [currentQuestion].questionImage2 != null && questions [currentQuestion].questionImage3 != null && questions [currentQuestion].questionImage4 == null) {
				format1.SetActive (false);
				format2.SetActive (false);
				format3.SetActive (true);
				format4.SetActive (false);

				format3QuestionImage1.sprite = questions [currentQuestion].questionImage1;
				format3QuestionImage2.sprite = questions [currentQuestion].questionImage2;
				format3QuestionImage3.sprite = questions [currentQuestion].questionImage3;
			} else if (questions [currentQuestion].questionImage1 != null && questions [currentQuestion].questionImage2 != null && questions [currentQuestion].questionImage3 != null && questions [currentQuestion].questionImage4 != null) {
				format1.SetActive (false);
				format2.SetActive (false);
				format3.SetActive (false);
				format4.SetActive (true);

				format4QuestionImage1.sprite = questions [currentQuestion].questionImage1;
				format4QuestionImage2.sprite = questions [currentQuestion].questionImage2;
				format4QuestionImage3.sprite = questions [currentQuestion].questionImage3;
				format4QuestionImage4.sprite = questions [currentQuestion].questionImage4;
			}
			// Old answer slots are destroyed; Unity removes them at the end of the frame, and the
			// list cleared above no longer refers to them.
			foreach (Transform child in gridFormat1Grid1.transform) {
				GameObject.Destroy (child.gameObject);
			}
			foreach (Transform child in gridFormat2Grid1.transform) {
				GameObject.Destroy (child.gameObject);
			}
			foreach (Transform child in gridFormat2Grid2.transform) {
				GameObject.Destroy (child.gameObject);
			}
			// Words of up to 8 letters use one grid; longer words split over two grids, the first
			// taking the larger half. Example: 11 letters gives Ceiling(5.5) = 6 slots in the
			// first grid and 5 in the second.
			if (questions [currentQuestion].questionWord.Length <= 8) {
				gridFormat1.SetActive (true);
				gridFormat2.SetActive (false);
				for (int i = 0; i < questions [currentQuestion].questionWord.Length; i++) {
					GameObject letterAwnserGameObject = Instantiate (letterAwnserTemplate);
					letterAwnserGameObject.transform.SetParent (gridFormat1Grid1.transform, false);
					letterAwnserGameObject.transform.GetComponent<ThisAwnserLetter> ().thisAwnserLetter = i;
					letterAwnserGameObjects.Add (letterAwnserGameObject);
				}
			} else {
				gridFormat1.SetActive (false);
				gridFormat2.SetActive (true);
				int columnOneGridSize = (int)Math.Ceiling(questions [currentQuestion].questionWord.Length / 2d);
				for (int i = 0; i < columnOneGridSize; i++) {
					GameObject letterAwnserGameObject = Instantiate (letterAwnserTemplate);
					letterAwnserGameObject.transform.SetParent (gridFormat2Grid1.transform, false);
					letterAwnserGameObject.transform.GetComponent<ThisAwnserLetter> ().thisAwnserLetter = i;
					letterAwnserGameObjects.Add (letterAwnserGameObject);
				}
				// thisAwnserLetter restarts at 0 in the second grid, while the slot's position in
				// letterAwnserGameObjects keeps counting on.
				for (int i = 0; i < questions [currentQuestion].questionWord.Length - columnOneGridSize; i++) {
					GameObject letterAwnserGameObject = Instantiate (letterAwnserTemplate);
					letterAwnserGameObject.transform.SetParent (gridFormat2Grid2.transform, false);
					letterAwnserGameObject.transform.GetComponent<ThisAwnserLetter> ().thisAwnserLetter = i;
					letterAwnserGameObjects.Add (letterAwnserGameObject);
				}
			}
			// The pool is the answer's letters plus random fill up to 12 tiles. Example: "APPLE"
			// gives its 5 letters plus 7 random ones.
			List<char> validCharacters = new List<char> ();
			char[] charArray = correctAwnser.ToCharArray ();
			for (int i = 0; i < charArray.Length; i++) {
				charArray [i] = char.ToUpper (charArray [i]);
				validCharacters.Add (charArray [i]);
			}
			for (int i = 0; i < 12 - questions[currentQuestion].questionWord.Length; i++) {
				// Range(0, 26) excludes 26, so 65 + 0..25 yields 'A' to 'Z'; words of 12 or more
				// letters get no fill.
				int randomCharacterInt = UnityEngine.Random.Range (0, 26);
				char ch = (char)(65 + randomCharacterInt);
				validCharacters.Add (ch);
			}
			// Shuffles the pool so the answer letters are not grouped in order at its front.
			System.Random rng = new System.Random();
			int n = validCharacters.Count;
			for (int i = 1; i < n; i++)
			{
				int k = rng.Next(i + 1);
				char value = validCharacters[i];
				validCharacters[i] = validCharacters[k];
				validCharacters[k] = value;
			}
			for (int i = 0; i < validCharacters.Count; i++) {
				letterGameObjects [i].transform.GetComponent<ThisLetter> ().thisLetter = i;
				letterGameObjects [i].transform.GetComponent<ThisLetter> ().thisLetterChar = validCharacters [i];
				// canShowLetter marks a tile as still available; both hints switch it off.
				letterGameObjects [i].transform.GetComponent<ThisLetter> ().canShowLetter = true;
			}
			// Both counters grow only after setup succeeds, so the label shows the 1-based
			// position of the question on screen.
			questionsAsked++;
			currentQuestion++;
			txtLabel.text = currentQuestion.ToString () + "/" + categoryManager.defaultCategories [currentCategory].questions.Count.ToString ();
		} else {
			GameOver ();
		}
	}
	public void UseLetterHint ()
	{
		// Needs gold at least equal to the hint cost. Example: 30 gold with a cost of 30 is
		// allowed and leaves 0.
		if (StoreManager.gold - goldToRemoveOnHintUse >= 0) {
			List<int> emptyLetterSpots = new List<int> ();
			for (int i = 0; i < letterAwnserGameObjects.Count; i++) {
				if (letterAwnserGameObjects [i].GetComponent<ThisAwnserLetter> ().thisAwnserLetterChar == 0) {
					emptyLetterSpots.Add (i);
				}
			}
			// Picks a random empty slot; its index is also the character position in
			// correctAwnser.
			int rndIntEmptySpots = emptyLetterSpots [UnityEngine.Random.Range (0, emptyLetterSpots.Count)];
			for (int i = 0; i < letterGameObjects.Count; i++) {
				// Takes the first still-available tile holding that letter; gold is charged only
				// when such a tile is found.
				if (letterGameObjects [i].GetComponent<ThisLetter> ().canShowLetter && letterGameObjects [i].GetComponent<ThisLetter> ().thisLetterChar == correctAwnser [rndIntEmptySpots]) {
					StoreManager.gold -= goldToRemoveOnHintUse;
					letterGameObjects [i].GetComponent<ThisLetter> ().canShowLetter = false;
					// hintLetter keeps the slot filled and in the hint colour when CheckAwnser
					// clears a wrong answer.
					letterAwnserGameObjects [rndIntEmptySpots].GetComponent<ThisAwnserLetter> ().hintLetter = true;
					letterAwnserGameObjects [rndIntEmptySpots].GetComponent<ThisAwnserLetter> ().thisAwnserLetterChar = letterGameObjects [i].GetComponent<ThisLetter> ().thisLetterChar;
					letterAwnserGameObjects [rndIntEmptySpots].transform.Find ("Letter_Background").GetComponent<Image> ().color = hintColor;
					saveLoadManager.Save ();
					break;
				}
			}
		} else {
			uiManager.ChangeUI (9);
		}
	}
	public void UseDeleteHint ()
	{
		if (StoreManager.gold - goldToRemove >= 0) {
			List<int> removedGameObjectIndex = new List<int> ();
			for (int i = 0; i < letterGameObjects.Count; i++) {
				// Removes one wrong tile per call: the first available tile whose letter does not
				// occur in the answer. If none is left, no gold is taken.
				if (!correctAwnser.Contains (letterGameObjects [i].GetComponent<ThisLetter> ().thisLetterChar) && letterGameObjects [i].GetComponent<ThisLetter> ().canShowLetter) {
					StoreManager.gold -= goldToRemove;
					letterGameObjects [i].GetComponent<ThisLetter> ().canShowLetter = false;
					letterGameObjects [i].transform.Find ("Disabled").GetComponent<Image> ().color = wrongColor;
					saveLoadManager.Save ();
					break;
				}
			}
		} else {
			uiManager.ChangeUI (9);
		}
	}
	void CheckAwnser ()
	{
		// Rebuilt from scratch each frame, skipping empty slots (char 0), so currentInput.Length
		// counts the filled slots.
		currentInput = string.Empty;
		for (int i = 0; i < letterAwnserGameObjects.Count; i++) {
			if (letterAwnserGameObjects [i].GetComponent<ThisAwnserLetter> ().thisAwnserLetterChar != 0) {
				currentInput += letterAwnserGameObjects [i].GetComponent<ThisAwnserLetter> ().thisAwnserLetterChar;
			}
		}
		// Input is locked while the correct colour shows. Because the slots stay filled, this
		// branch repeats on later frames until 0.65 s have built up and the reward is paid.
		if (currentInput == correctAwnser) {
			preventActionsUI.SetActive (true);
			for (int i = 0; i < letterAwnserGameObjects.Count; i++) {
				letterAwnserGameObjects [i].transform.Find ("Letter_Background").GetComponent<Image> ().color = correctColor;
			}
			elaspedTime += Time.deltaTime;
			if (elaspedTime >= 0.65) {
				StoreManager.gold += goldToAddOnQuestionRight;
				// quesitonsCompleted is capped at the question count, so replays of a finished
				// category don't push it past the total that GameOver compares against.
				if (categoryManager.categoriesPlayMode[currentCategory].quesitonsCompleted < categoryManager.defaultCategories [currentCategory].questions.Count) {
					categoryManager.categoriesPlayMode[currentCategory].quesitonsCompleted++;
				}
				// NextQuestion resets elaspedTime and replaces the slots, so this branch does not
				// fire again for the same word.
				NextQuestion ();
				saveLoadManager.Save ();
			}
		} else if (currentInput.Length == correctAwnser.Length && currentInput != correctAwnser) {
			preventActionsUI.SetActive (true);
			for (int i = 0; i < letterAwnserGameObjects.Count; i++) {
				if (letterAwnserGameObjects [i].GetComponent<ThisAwnserLetter> ().hintLetter) {
					letterAwnserGameObjects [i].transform.Find ("Letter_Background").GetComponent<Image> ().color = hintColor;
				} else {
					letterAwnserGameObjects [i].transform.Find ("Letter_Background").GetComponent<Image> ().color = wrongColor;
				}
			}
			elaspedTime += Time.deltaTime;
			if (elaspedTime >= 0.65) {
				for (int i = 0; i < letterAwnserGameObjects.Count; i++) {
					if (letterAwnserGameObjects [i].GetComponent<ThisAwnserLetter> ().hintLetter) {
						letterAwnserGameObjects [i].transform.Find ("Letter_Background").GetComponent<Image> ().color = hintColor;
					} else {
						letterAwnserGameObjects [i].transform.Find ("Letter_Background").GetComponent<Image> ().color = defaultColor;
					}
				}
				for (int i = 0; i < letterAwnserGameObjects.Count; i++) {
					if (!letterAwnserGameObjects [i].GetComponent<ThisAwnserLetter> ().hintLetter) {
						letterAwnserGameObjects [i].GetComponent<ThisAwnserLetter> ().RemoveInput ();
					}
				}
				elaspedTime = 0;
				preventActionsUI.SetActive (false);
			}
		}
	}
	public void Pause ()
	{
		// Stops the per-frame answer check.
		gameStarted = false;
		uiManager.ChangeUI (5);
	}
	public void UnPause ()
	{
		gameStarted = true;
		uiManager.ChangeUI (4);
	}
	public void GameOver ()
	{
		gameStarted = false;
		// Only the first full completion marks the category complete and unlocks the next one.
		// Later runs, and runs that end before every question is solved, go to the other end
		// screen.
		if (!categoryManager.categoriesPlayMode[currentCategory].categoryCompleted) {
			// Completion needs every question solved, counted across sessions through
			// quesitonsCompleted.
			if (categoryManager.categoriesPlayMode [currentCategory].quesitonsCompleted == categoryManager.defaultCategories [currentCategory].questions.Count) {
				categoryManager.categoriesPlayMode [currentCategory].categoryCompleted = true;
				if (currentCategory + 1 < categoryManager.categoriesPlayMode.Count) {
					questionsUnlockedText.text = "You have unlocked the next category.";
					categoryManager.categoriesPlayMode [currentCategory + 1].categoryUnlocked = true;
				} else {
					questionsUnlockedText.text = "You have completed the game.";
				}
				uiManager.ChangeUI (7);
			} else {
				uiManager.ChangeUI (6);
			}
		} else {
			uiManager.ChangeUI (6);
		}
		saveLoadManager.Save ();
	}

    public void requestInterstialAdmobAds()
    {
        // The previous ad object is destroyed before a new one is created and loaded.
        reklamObjesi?.Destroy();
        reklamObjesi = new InterstitialAd("ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX");
        AdRequest request = new AdRequest.Builder().Build();
        reklamObjesi.LoadAd(request);
    }

    /// <summary>
    /// Polls once per frame until the ad has loaded, then shows it.
    /// </summary>
    IEnumerator ReklamiGoster()
    {
        while (!reklamObjesi.IsLoaded())
        {
            yield return null;
        }
        reklamObjesi.Show();
    }

    public GameObject reklamkaldirbuttonu;
}
