/*
 * Asset holding one category's display data and its list of questions.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class CategoryObject : ScriptableObject
{
    public Category category;
    public List<Question> questions = new List<Question>();
}
