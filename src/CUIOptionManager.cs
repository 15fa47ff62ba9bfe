/*
 * Drives the options panel. Show switches from the language panel back to the options panel and
 * refreshes the button labels. The voice and quality handlers flip settings kept in CSystemConfig
 * and redraw the matching label. The panel handlers show one of the options and language panels
 * and hide the other. Choosing a language stores the choice and quits the application.
 */
using UnityEngine;

public class CUIOptionManager : MonoBehaviour 
{
	public UILabel m_uiLabelBtnShowIntro;
	public UILabel m_uiLabelBtnQuality;
	public UILabel m_uiLabelVoice;
	public GameObject m_goCartoon;
	public GameObject m_goOption;
	public GameObject m_goLanguage;
	public GameObject m_goBtnLogout;
	public UILabel m_uiLabelLanguageExplain;

	/// <summary>
	/// 초기화
	/// </summary>
	public void Show()
	{
		m_uiLabelBtnShowIntro.trueTypeFont =  GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CFontsManager>().GetLocalizingFont();

		if(m_goLanguage.activeSelf)
		{
			m_goLanguage.SetActive(false);
		}

		if(!m_goOption.activeSelf)
		{
			m_goOption.SetActive(true);
		}

		m_uiLabelBtnShowIntro.text = CLanguageManager.GetLanguage("OptionBtnIntro");

		UpdateLabelQuality();
		UpdateLabelVoice();
	}

	/// <summary>
	/// Updates the label quality.
	/// </summary>
	void UpdateLabelQuality()
	{
		// Console level 0 shows LOW, and every other level shows NORMAL.
		if(CSystemConfig.GetConsoleLv() == 0)
		{
			m_uiLabelBtnQuality.text = "LOW";
		}
		else
		{
			m_uiLabelBtnQuality.text = "NORMAL";
		}
	}

	/// <summary>
	/// Updates the label voice.
	/// </summary>
	void UpdateLabelVoice()
	{
		if(CSystemConfig.IsVoice())
		{
			m_uiLabelVoice.text = "ON";
		}
		else
		{
			m_uiLabelVoice.text = "OFF";
		}
	}

	/// <summary>
	/// 음성끄기.
	/// </summary>
	public void OnClickVoice()
	{
		if(CSystemConfig.IsVoice())
		{
			CSystemConfig.SetVoice(false);
		}
		else
		{
			CSystemConfig.SetVoice(true);
		}

		UpdateLabelVoice();
	}

	/// <summary>
	/// 화질설정.
	/// </summary>
	public void OnClickQuality()
	{
		// Cycles the level between 0 and 1: from 0 it becomes 1, and from 1 it becomes 2 and wraps
		// to 0.
		int nLv = CSystemConfig.GetConsoleLv() + 1;
		if(nLv > 1)
		{
			nLv = 0;
		}
		CSystemConfig.SetConsoleLv(nLv);

		UpdateLabelQuality();
	}

	/// <summary>
	/// 인트로 보기.
	/// </summary>
	public void OnClickShowIntro()
	{
		if(!m_goCartoon.activeSelf)
		{
			m_goCartoon.SetActive(true);
		}
		m_goCartoon.GetComponent<CUICartoonManager>().Show(false);
	}

	public void OnClickLanguage()
	{
		if(m_goOption.activeSelf)
		{
			m_goOption.SetActive(false);
		}
		
		if(!m_goLanguage.activeSelf)
		{
			m_goLanguage.SetActive(true);
		}

		m_uiLabelLanguageExplain.text = CLanguageManager.GetLanguage("LanguageExplain000");
	}

	public void OnClickChangeLanguage(int nIndex)
	{
		if(m_goLanguage.activeSelf)
		{
			m_goLanguage.SetActive(false);
		}
		
		if(!m_goOption.activeSelf)
		{
			m_goOption.SetActive(true);
		}

		CLanguageManager.SetGameLanguage(nIndex);
		
		// The application quits right after the choice is stored, so no label on screen is
		// refreshed with the new language.
		Application.Quit();
	}
}
