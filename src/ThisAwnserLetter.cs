/*
 * Holds one typed letter and the ThisLetter it came from, shows it through its Text child, and on
 * RemoveInput returns the letter unless the slot is empty or a hint.
 */
using UnityEngine;
using UnityEngine.UI;

public class ThisAwnserLetter : MonoBehaviour
{
    public int thisAwnserLetter;
    public char thisAwnserLetterChar;
    public bool hintLetter;
    /// <summary>
    /// The letter button whose letter this slot holds.
    /// </summary>
    public ThisLetter letter;

    private void OnGUI()
    {
        transform.Find("Text").GetComponent<Text>().text = thisAwnserLetterChar == 0 ? string.Empty : thisAwnserLetterChar.ToString();
    }
    public void RemoveInput ()
    {
        if (hintLetter || letter == null)
        {
            return;
        }
        letter.canShowLetter = true;
        letter = null;
        // Character 0 marks an empty slot, which OnGUI shows as blank and the next
        // ThisLetter.AddInput fills.
        thisAwnserLetterChar = (char)0;
    }
}
