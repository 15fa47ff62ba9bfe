/*
 * Shows a level-up choice for one character. Show fills the two stat lines with the character's
 * current value plus any bonus already earned. It then rolls a grade for each of the three bonus
 * slots and labels it. OnClickLevelUp applies the chosen slot's bonus to that character and closes
 * the popup through an exit animation. Show must run first, because the character index and the
 * rolled grades are kept in fields between the two calls.
 */
using UnityEngine;

public class CUIPopupLevelUp : MonoBehaviour 
{
	public UILabel[] m_uiLabelBonus = new UILabel[3];
	public UILabel m_uiLabelTitle;
	public UILabel m_uiLabelExplain;
	public UILabel m_uiLabelStat01;
	public UILabel m_uiLabelStat02;
	public UISprite m_uiSpriteCharacter;
	public UISprite m_uiSpriteCharacterBG;
	public GameObject[] m_goLucky = new GameObject[3];
	public UILabel[] m_uiLabelLucky = new UILabel[3];
	public string exitAnimationName;

	private int    m_nIndex;
	/// <summary>
	/// Holds the grade rolled for each bonus slot, indexed like m_uiLabelBonus.
	/// </summary>
	private int[]  m_nType = new int[3];

	void Start () 
	{
		m_uiLabelTitle.trueTypeFont =  GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CFontsManager>().GetLocalizingFont();
		m_uiLabelExplain.trueTypeFont =  GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CFontsManager>().GetLocalizingFont();
		m_uiLabelStat01.trueTypeFont =  GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CFontsManager>().GetLocalizingFont();
		m_uiLabelStat02.trueTypeFont =  GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CFontsManager>().GetLocalizingFont();
		// The loop bound comes from m_uiLabelBonus, so m_uiLabelLucky needs at least as many
		// entries.
		for(int i = 0; i < m_uiLabelBonus.Length; ++i)
		{
			m_uiLabelBonus[i].trueTypeFont =  GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CFontsManager>().GetLocalizingFont();
			m_uiLabelLucky[i].trueTypeFont =  GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CFontsManager>().GetLocalizingFont();
		}
	}
	
	void Update () 
	{
		
	}

	public void Show(int nIndex)
	{
		m_uiLabelTitle.text = CLanguageManager.GetLanguage("GachaLevelUpTitle");
		m_uiLabelExplain.text = CLanguageManager.GetLanguage("GachaLevelUpExplain");

		m_nIndex = nIndex;

		string strText = CLanguageManager.GetLanguage("Speed") + " : " + CCharactersInfo.GetCharacterSpeed(nIndex).ToString();
		int nValue = CCharactersInfo.GetLevelUpStats(nIndex, (int)CCharactersInfo.STATS.SPEED);
		// The earned bonus is appended only when it is positive. With speed 5 and a bonus of 2,
		// the label reads the localized speed word followed by " : 5 ( +2 )".
		if(nValue > 0)
		{
			strText = strText + " ( +" + nValue + " )";
		}
		m_uiLabelStat01.text = strText;

		strText = CLanguageManager.GetLanguage("Damping") + " : " + CCharactersInfo.GetCharacterDamping(nIndex).ToString();
		nValue = CCharactersInfo.GetLevelUpStats(nIndex, (int)CCharactersInfo.STATS.DAMPING);
		if(nValue > 0)
		{
			strText = strText + " ( +" + nValue + " )";
		}
		m_uiLabelStat02.text = strText;

		strText = "icon_player_" + nIndex.ToString("0000");
		m_uiSpriteCharacter.spriteName = strText;

		strText = "icon_player_bg_" + nIndex.ToString("0000");
		m_uiSpriteCharacterBG.spriteName = strText;
		
		int nRandom = 0;
		m_nType.Initialize();
		for(int i = 0; i < m_uiLabelBonus.Length; ++i)
		{
			// Random.Range(0, 100) yields 0 to 99. Values 0 to 2 give ULTRA (3%), 3 to 17 give
			// LUCKY (15%), and the other 82 values give NORMAL, which hides the lucky marker.
			nRandom = Random.Range(0, 100);
			if(nRandom < 3)
			{
				m_nType[i] = (int)CCharactersInfo.LEVELUPTYPE.ULTRA;
				if(!m_goLucky[i].activeSelf)
				{
					m_goLucky[i].SetActive(true);
				}
				m_uiLabelLucky[i].text = CLanguageManager.GetLanguage("GachaLevelUpLucky01");
			}
			else if(nRandom < 18)
			{
				m_nType[i] = (int)CCharactersInfo.LEVELUPTYPE.LUCKY;
				if(!m_goLucky[i].activeSelf)
				{
					m_goLucky[i].SetActive(true);
				}
				m_uiLabelLucky[i].text = CLanguageManager.GetLanguage("GachaLevelUpLucky00");
			}
			else
			{
				m_nType[i] = (int)CCharactersInfo.LEVELUPTYPE.NORMAL;
				if(m_goLucky[i].activeSelf)
				{
					m_goLucky[i].SetActive(false);
				}
			}
			
			// The slot index is cast to STATS, so slot i offers the stat whose enum value is i.
			// Its amount comes from GetLevelUpValue for that stat and the rolled grade.
			switch((CCharactersInfo.STATS)i)
			{
			case CCharactersInfo.STATS.SPEED:
				strText = CLanguageManager.GetLanguage("Speed") + " +" + CCharactersInfo.GetLevelUpValue(i, m_nType[i]);
				break;
			case CCharactersInfo.STATS.DAMPING:
				strText = CLanguageManager.GetLanguage("Damping") + " +" + CCharactersInfo.GetLevelUpValue(i, m_nType[i]);
				break;
			case CCharactersInfo.STATS.RETURNCOIN:
				strText = CCharactersInfo.GetLevelUpValue(i, m_nType[i]) + CLanguageManager.GetLanguage("GachaLevelUpReturnCoin");
				break;
			}
			m_uiLabelBonus[i].text = strText;
		}
	}

	public void OnClickLevelUp(int nBtnIndex)
	{
		// Recomputes the amount from the same stat index and the grade that Show stored for this
		// slot.
		int nValue = CCharactersInfo.GetLevelUpValue(nBtnIndex, m_nType[nBtnIndex]);
		switch((CCharactersInfo.STATS)nBtnIndex)
		{
		case CCharactersInfo.STATS.SPEED:
			break;
		case CCharactersInfo.STATS.DAMPING:
			break;
		case CCharactersInfo.STATS.RETURNCOIN:
			// Only the coin bonus pays out at once, through the GamePlay-tagged manager. Every
			// choice then raises the character's level-up count and adds the amount to that stat.
			GameObject.FindGameObjectWithTag("GamePlay").GetComponent<CGamePlayManager>().AddCoin(nValue);
			break;
		}
		CCharactersInfo.AddCharacterLevelUpCnt(m_nIndex);
		CCharactersInfo.AddLevelUpStats(m_nIndex, nBtnIndex, nValue);

		Hide();
	}

	void OnExit (GameObject obj)
	{
		// Adds an AnimationEntity when the object has none, then plays the exit animation. The
		// popup is deactivated only when the animation finishes, so it stays visible while the
		// animation plays.
		AnimationEntity animationEntity = GetComponent<AnimationEntity>();
		if(animationEntity == null)
			animationEntity = gameObject.AddComponent<AnimationEntity>();
		
		AnimationEntity.OnAnimationFinishDelegate onAnimationFinish = (AnimationEntity entity) =>
		{
			gameObject.SetActive(false);
		};
		
		animationEntity.Play(exitAnimationName, onAnimationFinish, true);
	}

	public void Hide()
	{
		OnExit(null);
	}
}
