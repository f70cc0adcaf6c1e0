/*
 * Labels each category button with its name or "Locked", and starts play when an unlocked category
 * is picked.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class CategoryManager : MonoBehaviour
{
    public List<CategoryObject> defaultCategories;
    public List<CategoryPlayMode> categoriesPlayMode;
    [Header("Classes")]
    public GameManager gameManager;
    public UIManager uiManager;
    [Header("Category UI")]
    public Text[] categoryTexts;

    private void OnGUI()
    {
        for (int i = 0; i < categoryTexts.Length; i++)
        {
            // Label i reads entry i of both lists, so each list needs at least as many entries as
            // there are labels.
            categoryTexts[i].text = categoriesPlayMode[i].categoryUnlocked ? defaultCategories[i].category.categoryName : "Locked";
        }
    }
    public void SelectCategory(int index)
    {
        // Picking a locked category does nothing; the chosen index is stored before the game
        // starts.
        if (categoriesPlayMode[index].categoryUnlocked)
        {
            GameManager.currentCategory = index;
            uiManager.ChangeUI(4);
            gameManager.StartGame();
        }
    }
}
