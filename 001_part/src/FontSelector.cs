/*
 * Sets the UI language and font once at start. Korean systems get Korean localization and, unless
 * quality is Low, the KR font; every other case keeps English and DefaultFont. Each loaded font
 * whose name contains RefFont is then pointed at the chosen font.
 */
using UnityEngine;

[AddComponentMenu("UI Scripts/Font Selector")]
public class FontSelector : MonoBehaviour
{
	void Start()
	{
		Debug.Log("Current language is " + Application.systemLanguage.ToString());

		string fontName = "DefaultFont";
		string language = "English";

		if(Application.systemLanguage == SystemLanguage.Korean)
		{
			language = Application.systemLanguage.ToString();
		}

		if(MwQualityCheck.GetQuality() != MwQuality.Low)
		{
			if(Application.systemLanguage == SystemLanguage.Korean)
			{
				fontName = "KR";
			}
		}

		Localization.language = language;

		// Loads the chosen font so that the search below finds it among the loaded objects.
		Resources.Load("GUI/Fonts/" + fontName,typeof(UIFont));

		UIFont[] fonts = Resources.FindObjectsOfTypeAll(typeof(UIFont)) as UIFont[];

		foreach(UIFont font in fonts)
		{
			if(font.name.Contains("RefFont"))
			{
				foreach(UIFont selectedFont in fonts)
				{
					if(selectedFont.name == fontName)
					{
						font.replacement = selectedFont;
							
						Debug.Log("FontSelector setting replacementFont: " + selectedFont);
							
						break;
					}
				}
			}
		}
	}
}
