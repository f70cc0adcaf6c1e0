/*
 * Keeps the categories' play state, gold, the reklamKaldir flag and the sound settings in one
 * BinaryFormatter file, save.dat, under Application.persistentDataPath. Awake calls CreateSave,
 * which writes defaults if the file is missing and then calls Load. Load copies the stored values
 * into StoreManager, UIManager and categoryManager.categoriesPlayMode. Save overwrites the file
 * with the current values. A stored category count that differs from defaultCategories, or any
 * read error, deletes the file and starts over with defaults.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

public class SaveLoadManager : MonoBehaviour {
    [Header("Classes")]
    public CategoryManager categoryManager;
    /// <summary>
    /// Category count read from the file and compared with defaultCategories to detect a changed
    /// set of categories.
    /// </summary>
    int categoryCount;
    void Awake () {
        CreateSave();
    }
    public void CreateSave ()
    {
        if (!File.Exists(Application.persistentDataPath + "/save.dat")) {
            BinaryFormatter formatter = new BinaryFormatter();
            FileStream file = File.Open(Application.persistentDataPath + "/save.dat", FileMode.Create);
            SaveData data = new SaveData ();
            data.savedCategoryCount = 0;
            // Defaults are one play-mode entry per category with only the first unlocked, 100
            // gold, and sound and music on.
            InitializeCategories ();
            data.savedCategoryCount = categoryManager.defaultCategories.Count;
            data.savedCateogories = categoryManager.categoriesPlayMode;
            data.savedGold = 100;
            data.savedSoundOn = true;
            data.savedMusicOn = true;
            data.reklamSil = false;
            formatter.Serialize (file, data);
            file.Close ();
        }
        // Load also runs after defaults are written, so a fresh file's values reach the static
        // fields too.
        Load();
    }
    public void Save()
    {        
        if (File.Exists (Application.persistentDataPath + "/save.dat")) {
            BinaryFormatter formatter = new BinaryFormatter ();
            FileStream file = File.Open (Application.persistentDataPath + "/save.dat", FileMode.Open);
            SaveData data = new SaveData ();
            data.savedCategoryCount = categoryManager.defaultCategories.Count;
            data.savedCateogories = categoryManager.categoriesPlayMode;
            data.savedGold = StoreManager.gold;
            data.reklamSil = StoreManager.reklamKaldir;
            data.savedSoundOn = UIManager.soundOn;
            data.savedMusicOn = UIManager.musicOn;            
            formatter.Serialize(file, data);
            file.Close ();
        }
        else
        {

            // If the file has vanished, a new default file is written instead, and the current
            // progress is not stored.
            CreateSave();
        }
    }
    /// <summary>
    /// Resets both PlayerPrefs counters, including the one that paces ads in GameManager, and
    /// replaces the save with defaults.
    /// </summary>
    public void Sifirla()
    {
        PlayerPrefs.SetInt("quesitonsCompleted", 0);
        PlayerPrefs.SetInt("currentQuestion", 0);
        File.Delete(Application.persistentDataPath + "/save.dat");
        CreateSave();
    }
    public void Load()
    {
        try
        {
            if (File.Exists(Application.persistentDataPath + "/save.dat"))
            {
                BinaryFormatter formatter = new BinaryFormatter();
                using FileStream file = File.Open(Application.persistentDataPath + "/save.dat", FileMode.Open);
                SaveData data = (SaveData)formatter.Deserialize(file);
                StoreManager.gold = data.savedGold;
                StoreManager.reklamKaldir = data.reklamSil;
                UIManager.soundOn = data.savedSoundOn;
                UIManager.musicOn = data.savedMusicOn;
                categoryCount = data.savedCategoryCount;
                // A mismatch discards the whole save, so adding or removing a category resets all
                // progress. The stream is closed first because it still holds the file open.
                if (categoryCount != categoryManager.defaultCategories.Count)
                {
                    categoryCount = categoryManager.defaultCategories.Count;
                    file.Close();
                    File.Delete(Application.persistentDataPath + "/save.dat");
                    CreateSave();
                }
                else
                {
                    categoryManager.categoriesPlayMode = data.savedCateogories;
                }
                file.Close();
            }
            else
            {
                CreateSave();
            }
        }
        catch (System.Exception ex)
        {
            // Any failure while reading, such as a file that will not deserialize, resets the save
            // to defaults.
            File.Delete(Application.persistentDataPath + "/save.dat");
            CreateSave();
            Debug.Log(ex);
        }            
    }
    public void InitializeCategories()
    {
        categoryManager.categoriesPlayMode.Clear();
        for (int i = 0; i < categoryManager.defaultCategories.Count; i++)
        {
            CategoryPlayMode categoryPlayMode = new CategoryPlayMode();
            if (i == 0)
            {
                categoryPlayMode.categoryUnlocked = true;
            }
            else
            {
                categoryPlayMode.categoryUnlocked = false;
            }
            categoryManager.categoriesPlayMode.Add(categoryPlayMode);
        }
    }
}
