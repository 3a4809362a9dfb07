/*
 * Serializable per-game entry; DataProvider unlocks games by list position and price.
 */
using System;
using UnityEngine;

[Serializable]
public class GameConfig
{
	public Sprite icon;
	public string name;
	public string path;
	public int price;
	public bool comingSoon;
}
