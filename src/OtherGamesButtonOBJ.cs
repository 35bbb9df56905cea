/*
 * Serializable name, link and image entry, editable in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class OtherGamesButtonObj
{
	public string GameName;
	public string GameLink;
	public Sprite GameImage;
};
