using System.Collections.Generic;
using UnityEngine;

// Note that the object has to be marked as serializable.
[System.Serializable]
class SaveData
{
    /// <summary>
    /// BinaryFormatter saves them under these names; renaming one drops its saved value.
    /// </summary>
    public int savedCurrentGame;
    public int savedCategoryCount;
    public List<CategoryPlayMode> savedCateogories;
    public int savedGold;
    public bool reklamSil;
    public bool savedSoundOn;
    public bool savedMusicOn;
}
