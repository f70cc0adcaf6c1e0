/*
 * A letter button: while usable, AddInput puts its letter in the first slot holding character 0,
 * in GameManager.letterAwnserGameObjects order, links that slot back to it and marks it used, and
 * does nothing when every slot is full; OnGUI blanks its Text while it is used.
 */
using UnityEngine;
using UnityEngine.UI;

public class ThisLetter : MonoBehaviour
{
    public int thisLetter;
    public char thisLetterChar;
    public bool canShowLetter;

    private void OnGUI()
    {
        transform.Find("Text").GetComponent<Text>().text = canShowLetter ? thisLetterChar.ToString() : string.Empty;
    }
    public void AddInput ()
    {
        if (!canShowLetter)
        {
            return;
        }
        foreach (GameObject letterAwnserGameObject in GameManager.letterAwnserGameObjects)
        {
            ThisAwnserLetter awnserLetter = letterAwnserGameObject.GetComponent<ThisAwnserLetter>();
            if (awnserLetter.thisAwnserLetterChar == 0)
            {
                awnserLetter.thisAwnserLetterChar = thisLetterChar;
                awnserLetter.letter = this;
                canShowLetter = false;
                return;
            }
        }
    }
}
