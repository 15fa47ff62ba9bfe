/*
 * Drives the main menu: picks the Korean or English title sprite, toggles a set of extra buttons,
 * and shows bubble tips when any snack's block requirements are met or any achievement has reached
 * its next target. Init and ShowMain re-check both conditions; Init also hides the general tip,
 * which ShowBubbleTip shows until DisableBubbleTip records the current version.
 */
using UnityEngine;

public class CUIMainManager : MonoBehaviour
{
	public GameObject	m_goCartoon;

	public	UISprite	m_uiSpriteTitle;

	public GameObject	m_goBubbleTip;
	public GameObject	m_goSnackBubbleTip;
	public GameObject	m_goAchievementBubbleTip;

	public GameObject	m_goBtnShowExtra;
	public GameObject	m_goBtnMultiplay;

	/// <summary>
	/// Mirrors whether the extra buttons are shown; OnClickShowExtraButton toggles on it.
	/// </summary>
	bool				m_bExtraBtn;
	public GameObject[]	m_goBtnExtra = new GameObject[3];	//details,slots,event.

	void Start ()
    {
		if(CLanguageManager.GetGameLanguage() == (int)CLanguageManager.LANGUAGE.KOREAN)
		{
			m_uiSpriteTitle.spriteName="bg_main_title";
		}
		else
		{
			m_uiSpriteTitle.spriteName="bg_main_title_en";
		}

		HideExtraButton();
    }
	
	public void Init()
	{
		HideBubbleTip();

		//Check snacks.
		UpdateSnackBubbleTip();
		//Check achievements.
		UpdateAchievementBubbleTip();
	}


	public	void	ShowMain()
	{
		//Check snacks.
		UpdateSnackBubbleTip();
		//Check achievements.
		UpdateAchievementBubbleTip();
	}

	public void OnClickShowExtraButton()
	{
		if( m_bExtraBtn == true )
		{
			HideExtraButton();
		}
		else
		{
			ShowExtraButton();
		}
	}

	public void ShowExtraButton()
	{
		m_bExtraBtn = true;

		for( int i = 0, n = m_goBtnExtra.Length; i < n; ++i )
		{
			if (!m_goBtnExtra[i].activeSelf)
			{
				m_goBtnExtra[i].SetActive( true );
			}
		}
	}

	public void HideExtraButton()
	{
		m_bExtraBtn = false;
		for( int i = 0, n = m_goBtnExtra.Length; i < n; ++i )
		{
			if (m_goBtnExtra[i].activeSelf)
			{
				m_goBtnExtra[i].SetActive( false );
			}
		}
	}

	/// <summary>
	/// Shows the snack tip if any of the Config.GetBlockBonusCnt() snacks passes CheckSnackBonus,
	/// stopping at the first match.
	/// </summary>
	public void UpdateSnackBubbleTip()
	{
		bool bSnackBonus = false;
		for (int i = 0; i < Config.GetBlockBonusCnt (); i++)
		{
			if (CheckSnackBonus (i))
			{
				bSnackBonus = true;
				break;
			}
		}

		if (bSnackBonus) {
			ShowSnackBubbleTip();
		} else {
			HideSnackBubbleTip();
		}
	}

	/// <summary>
	/// True when, at the snack's current level, the player holds at least the needed count of every
	/// required block type, up to BLOCK_BONUS_COND_MAX types. A snack with no required types
	/// passes.
	/// </summary>
	public bool CheckSnackBonus(int nSnackIndex)
	{
		int			nNeedBlockCnt		= 0;
		int			nCurBlockCnt		= 0;
		int			nNowSnackLevel		= CBlockBonusInfo.GetBlockBonusLevel(nSnackIndex);
		int			nBlockType;

		for (int i = 0; i < CSystemConfig.BLOCK_BONUS_COND_MAX; i++)
		{
			if(i >= CBlockBonusInfo.GetBlockBonusNeedBlockTypeCnt(nSnackIndex))
				break;

			nBlockType = CBlockBonusInfo.GetBlockBonusNeedBlockType(nSnackIndex, i);
			nNeedBlockCnt = CBlockBonusInfo.GetNeedBlockCnt(nSnackIndex, i, nNowSnackLevel);
			nCurBlockCnt = CBlockBonusInfo.GetBlockCnt(nBlockType);

			if (nCurBlockCnt < nNeedBlockCnt)
				return false;
		}

		return true;
	}

	public void ShowSnackBubbleTip()
	{
		if(!m_goSnackBubbleTip.activeSelf)
		{
			m_goSnackBubbleTip.SetActive(true);
		}
	}

	public void HideSnackBubbleTip()
	{
		if(m_goSnackBubbleTip.activeSelf)
		{
			m_goSnackBubbleTip.SetActive(false);
		}
	}

	/// <summary>
	/// Unlike the snack check, this keeps looping after a match; the result is the same.
	/// </summary>
	public void UpdateAchievementBubbleTip()
	{
		bool bAchievementReady = false;
		for (int j = 0; j < Config.GetAchievementCnt(); j++)
		{
			if (CheckAchievement(j))
			{
				bAchievementReady = true;
			}
		}
		if (bAchievementReady) {
			ShowAchievementBubbleTip();
		} else {
			HideAchievementBubbleTip();
		}
	}

	/// <summary>
	/// Converts to float before dividing, so 3 of 4 gives 0.75 and fails, and a zero target throws
	/// no exception: a positive value over 0 is infinity and passes, while 0 over 0 is NaN and
	/// fails.
	/// </summary>
	public bool CheckAchievement(int nIndex)
	{
		int		nNowValue = CAchievementsInfo.GetAchievementValue(nIndex);
		int		nTargetValue = CAchievementsInfo.GetDataAchievementNextValue(nIndex);
		float	fPercentage			= (float)nNowValue / nTargetValue;

		if(fPercentage >= 1)
			return true;
		else
			return false;
	}

	public void ShowAchievementBubbleTip()
	{
		if(!m_goAchievementBubbleTip.activeSelf)
		{
			m_goAchievementBubbleTip.SetActive(true);
		}
	}

	public void HideAchievementBubbleTip()
	{
		if(m_goAchievementBubbleTip.activeSelf)
		{
			m_goAchievementBubbleTip.SetActive(false);
		}
	}

	public void ShowCartoon()
	{
		if(!m_goCartoon.activeSelf)
		{
			m_goCartoon.SetActive(true);
		}

		m_goCartoon.GetComponent<CUICartoonManager>().Show(false);
	}

	public void ShowEventPopup()
	{
		Debug.Log ("ShowEventPopup");
		GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CPopupManager>().ShowNotice(CLanguageManager.GetLanguage("Event00001"), 0);
	}

	/// <summary>
	/// Shows the tip only while the stored MainTipBubble value is below Config.GetVerInt(); only
	/// index 0 sets a position, and other indices show the tip where it was.
	/// </summary>
	public void	ShowBubbleTip(int nIndex = 0)
	{

		string				strTipBubbleKey		= "MainTipBubble";
		int					nTipShowed			= SecurityPlayerPrefs.GetInt(strTipBubbleKey, 0);

		if (nTipShowed >= Config.GetVerInt())
			return;

		if (!m_goBubbleTip.activeSelf)
			m_goBubbleTip.SetActive(true);


		switch (nIndex)
		{
		case 0:
			m_goBubbleTip.transform.localPosition = new Vector3(280f, -240f, 0f);
			break;
		}
	}



	public	void	HideBubbleTip()
	{
		if(m_goBubbleTip.activeSelf)
		{
			m_goBubbleTip.SetActive(false);
		}
	}

	/// <summary>
	/// Stores the current version number, so ShowBubbleTip stays silent until Config.GetVerInt()
	/// grows.
	/// </summary>
	public	void	DisableBubbleTip()
	{
		string				strTipBubbleKey		= "MainTipBubble";

		SecurityPlayerPrefs.SetInt(strTipBubbleKey, Config.GetVerInt());
		HideBubbleTip();
	}
}
