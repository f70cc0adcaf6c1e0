using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class CategoryManager : MonoBehaviour
{
    /// <summary>
    /// Built-in categories, each kept as a CategoryObject asset set in the Inspector.
    /// </summary>
    public List<CategoryObject> defaultCategories;
    public List<CategoryPlayMode> categoriesPlayMode;
}
