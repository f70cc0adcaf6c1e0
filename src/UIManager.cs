/*
 * ChangeUI(i) shows screens[i] and hides every other screen; an index outside the list hides them
 * all.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIManager : MonoBehaviour
{
    [Header("Screens")]
    public List<GameObject> screens;
    public static bool soundOn;
    public static bool musicOn;

    public void ChangeUI (int index)
    {
        for (int i = 0; i < screens.Count; i++)
        {
            screens[i].SetActive(i == index);
        }
    }
}
