using System;

/// <summary>
/// A category's progress, kept in the save file.
/// </summary>
[Serializable]
public class CategoryPlayMode
{
    public bool categoryUnlocked;
    public bool categoryCompleted;
    public int quesitonsCompleted;
}
