/*
 * Shows or hides the GUIText on this object. With oneTime set, Start enables it and sizes its font
 * from the screen; otherwise the text is hidden and the whole object is deactivated.
 */
using UnityEngine;

public class IRDSInitialCounter : MonoBehaviour
{
	public int fontSize;
	public Color fontColor;
	float inGameScreenFontModifier;
	public bool oneTime;

	void Start()
	{
		if ( oneTime )
		{
			activateGUI();
			// The scale is the smaller screen side over 1000: at 1920x1080 it is 1.08, so a
			// fontSize of 40 becomes floor(43.2) = 43.
			inGameScreenFontModifier = Mathf.Min( Screen.width / 1000.0f, Screen.height / 1000.0f );
			applyModifications();
		}else
		{
			deactivateGUI();
		}
	}

	public void applyModifications()
	{
		applyModifications( Vector2.zero );
	}

	public void applyModifications( Vector2 sceneScreen )
	{
		// Outside play mode the scale comes from the given scene size, and the parameterless
		// overload passes zero, which gives a font size of 0. In play mode the size argument is
		// ignored and the colour is applied instead.
		if ( !Application.isPlaying )
			inGameScreenFontModifier = Mathf.Min( sceneScreen.x / 1000, sceneScreen.y / 1000 );
		else
			guiText.material.color = fontColor;
	
		guiText.fontSize = Mathf.FloorToInt( fontSize * inGameScreenFontModifier );
	}

	public void activateGUI()
	{
		GetComponent<GUIText>().enabled = true;
	}

	public void deactivateGUI()
	{
		GetComponent<GUIText>().enabled = false;
		if ( !oneTime )
			gameObject.SetActive( false );
	}
}
