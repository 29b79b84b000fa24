/*
 * Plain data for one shop entry, serializable so Unity can store it.
 */
using UnityEngine;

[System.Serializable]
public class shopItem{
public string Type = "";
public string ID = "";
public string Name = "";
public int Price;
public int Value;
public string Script = "";
public Texture2D Icon;
}
