/*
 * Sets the sprite name in Awake from the language reported by SelectableObjectsDisplayNames.
 * Portuguese uses portuguesName, and any other language uses englishName.
 */
using UnityEngine;

public class ChangeSpriteImageBasedLanguage : MonoBehaviour 
{
	public UISprite sprite;
	public string englishName;
	public string portuguesName;

	void Awake()
	{
		if(SelectableObjectsDisplayNames.GetLanguage() == Language.Portuguese)
		{
			sprite.spriteName = portuguesName;
		}
		else
		{
			sprite.spriteName = englishName;
		}
	}
}
