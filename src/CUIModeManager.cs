/*
 * Fills the mode selection screen with localized text when the component starts. The three
 * description labels get the engine's localizing font, and all six title and description labels
 * read their strings from the language table.
 */
using UnityEngine;

public class CUIModeManager : MonoBehaviour 
{
	public UILabel m_uiLabelEasyTitle;
	public UILabel m_uiLabelEasyContents;
	public UILabel m_uiLabelNormalTitle;
	public UILabel m_uiLabelNormalContents;
	public UILabel m_uiLabelArcadeTitle;
	public UILabel m_uiLabelArcadeContents;

	// Use this for initialization
	void Start () 
	{
		// Only the description labels get the localizing font; the title labels keep the font they
		// already have. Each line looks up the GameEngine-tagged object again.
		m_uiLabelEasyContents.trueTypeFont =  GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CFontsManager>().GetLocalizingFont();
		m_uiLabelNormalContents.trueTypeFont =  GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CFontsManager>().GetLocalizingFont();
		m_uiLabelArcadeContents.trueTypeFont =  GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CFontsManager>().GetLocalizingFont();

		m_uiLabelEasyTitle.text = CLanguageManager.GetLanguage("ModeTitle00");
		m_uiLabelEasyContents.text = CLanguageManager.GetLanguage("ModeContents00");

		m_uiLabelNormalTitle.text = CLanguageManager.GetLanguage("ModeTitle01");
		m_uiLabelNormalContents.text = CLanguageManager.GetLanguage("ModeContents01");

		m_uiLabelArcadeTitle.text = CLanguageManager.GetLanguage("ModeTitle10");
		m_uiLabelArcadeContents.text = CLanguageManager.GetLanguage("ModeContents10");
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	/// <summary>
	/// Shows the mode selector.
	/// 모드 선택
	/// </summary>
	public void ShowModeSelector()
	{
	}
}
