/*
 * One question entry: a word paired with four image sprites.
 */
using System;
using UnityEngine;

[Serializable]
public class Question
{
    public string questionWord;
    public Sprite questionImage1;
    public Sprite questionImage2;
    public Sprite questionImage3;
    public Sprite questionImage4;
}
