/*
 * Serializable data for one category: its display name, color and image.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


[Serializable]
public class Category 
{
    public string categoryName;
    public Color categoryColor;
    public Sprite categoryImage;
}
