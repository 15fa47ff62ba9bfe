/*
 * Shows block bonus upgrades four per page, with the item counts each one needs, and spends those
 * items to level a bonus up. Show computes the page range, refreshes the eight item counters and
 * fills each visible board through UpdateBonusContent, hiding slots past the last bonus.
 * CheckSnackBonus decides whether current item counts cover every requirement of the bonus's
 * current level. UpgradeBlockBonus calls it before deducting items, raising the level and
 * redrawing. Show must set m_nPage before OnClickUpgrade maps a board slot to a bonus index. Next
 * and Back wrap around the page range.
 */
using UnityEngine;

public class CUIBlockManager : MonoBehaviour {
	
	public UILabel		m_uiLabelPage;
	public UILabel		m_uiLabelHelp;
	
	/// <summary>
	/// Zero-based current page; Show sets both this and the last page index.
	/// </summary>
	int					m_nPage;
	int					m_nTotalPage;
	
	public UILabel[]	m_uiLabelName = new UILabel[4];
	public UILabel[]	m_uiLabelExplain = new UILabel[4];
	/// <summary>
	/// Requirement slots laid out board by board, indexed as board * BLOCK_BONUS_COND_MAX +
	/// condition.
	/// </summary>
	public GameObject[]	m_goFoodCnt = new GameObject[16];
	public UILabel[]	m_uiLabelBlockValue = new UILabel[4];
	/// <summary>
	/// One counter per item type 0 to 7, refreshed by UpdateBlockCount.
	/// </summary>
	public UILabel[]	m_uiLabelCount = new UILabel[8];
	
	// Use this for initialization
	void Start () {

		for(int i = 0; i < m_uiLabelName.Length; ++ i)
		{
			m_uiLabelName[i].trueTypeFont = GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CFontsManager>().GetLocalizingFont();
			m_uiLabelExplain[i].trueTypeFont = GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CFontsManager>().GetLocalizingFont();
		}
		
		m_uiLabelHelp.trueTypeFont = GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CFontsManager>().GetLocalizingFont();
		
	}
	
	public	GameObject[] m_goBlockBonus = new GameObject[4];
	public	GameObject[] m_goBtnBlockUpgrade = new GameObject[4];
	public	UISprite[]		m_uiSpriteBtnBG = new UISprite[4];
	
	public void Show(int nPage = 0)
	{
		m_uiLabelHelp.text = CLanguageManager.GetLanguage("Help");
		
		
		
		// reset
		m_nTotalPage =  (Config.GetBlockBonusCnt() - 1) / 4;
		
		m_nPage = nPage;
		// (count - 1) / 4 with integer division gives the last zero-based page: 9 bonuses give 2,
		// displayed as "1 / 3" on the first page.
		m_uiLabelPage.text = (m_nPage + 1).ToString() +  " / " + (m_nTotalPage + 1).ToString();
		
		UpdateBlockCount();
		
		int nIndex = 0;
		for(int i = 0; i < m_uiLabelName.Length; ++ i)
		{
			nIndex = nPage * 4 + i;
			Debug.Log("BlockManagerManager : " + nIndex);
			// Slots past the last bonus on the final page are hidden; with 9 bonuses, page 2 shows
			// only index 8 and hides three slots.
			if(nIndex >= Config.GetBlockBonusCnt())
			{
				if(m_goBlockBonus[i].activeSelf == true)
				{
					m_goBlockBonus[i].SetActive(false);
				}
				
				continue;
				// not more
			}
			else
			{
				if(m_goBlockBonus[i].activeSelf == false)
				{
					m_goBlockBonus[i].SetActive(true);
				}
				
				UpdateBonusContent(i, nIndex);
			}
		}

	}
	
	// all
	void UpdateBlockCount()
	{
		// Refreshes all eight item counters, independent of the current page.
		for(int i = 0; i < 8; ++ i)
		{
			m_uiLabelCount[i].text = CBlockBonusInfo.GetBlockCnt(i).ToString();
			
		}
	}
	
	// 0~3 btn index?
	void UpdateBonusContent(int nBoardIndex, int nIndex)
	{
		// lang
		string strLang = "BlockBonusName" + nIndex.ToString("000");
		m_uiLabelName[nBoardIndex].text = CLanguageManager.GetLanguage(strLang);
		
		strLang = "BlockBonusExplain" + nIndex.ToString("000");
		m_uiLabelExplain[nBoardIndex].text = CLanguageManager.GetLanguage(strLang);
		
		// bonus
		int nBonus, nBonusNext;
		
		int nLevel = CBlockBonusInfo.GetBlockBonusLevel(nIndex);
		
		
		// reset
		if(nIndex == 3)
		{
			// Bonus index 3 shows its values with a percent sign; the other branch uses the same
			// logic without it. At max level only the max-level value is shown and the upgrade
			// button is hidden; below it, "current -> next" is shown.
			if(nLevel >= CBlockBonusInfo.GetBlockMaxLevel(nIndex))
			{
				nBonus = CBlockBonusInfo.GetBlockBonusValue(nIndex, CBlockBonusInfo.GetBlockMaxLevel(nIndex));
				m_uiLabelBlockValue[nBoardIndex].text = nBonus.ToString() + "%";
				if(m_goBtnBlockUpgrade[nBoardIndex].activeSelf == true)
				{
					m_goBtnBlockUpgrade[nBoardIndex].SetActive(false);
				}
			}
			else
			{
				nBonus = CBlockBonusInfo.GetBlockBonusValue(nIndex, nLevel);
				nBonusNext = CBlockBonusInfo.GetBlockBonusValue(nIndex, nLevel+1);
				
				m_uiLabelBlockValue[nBoardIndex].text = nBonus.ToString() + "% -> " + nBonusNext.ToString()+ "%";
				
				if(m_goBtnBlockUpgrade[nBoardIndex].activeSelf == false)
				{
					m_goBtnBlockUpgrade[nBoardIndex].SetActive(true);
				}
			}
		}
		else
		{
			if(nLevel >= CBlockBonusInfo.GetBlockMaxLevel(nIndex))
			{
				nBonus = CBlockBonusInfo.GetBlockBonusValue(nIndex, CBlockBonusInfo.GetBlockMaxLevel(nIndex));
				m_uiLabelBlockValue[nBoardIndex].text = nBonus.ToString();
				
				if(m_goBtnBlockUpgrade[nBoardIndex].activeSelf == true)
				{
					m_goBtnBlockUpgrade[nBoardIndex].SetActive(false);
				}
			}
			else
			{
				nBonus = CBlockBonusInfo.GetBlockBonusValue(nIndex, nLevel);
				nBonusNext = CBlockBonusInfo.GetBlockBonusValue(nIndex, nLevel+1);
				
				m_uiLabelBlockValue[nBoardIndex].text = nBonus.ToString() + " -> " + nBonusNext.ToString();
				
				if(m_goBtnBlockUpgrade[nBoardIndex].activeSelf == false)
				{
					m_goBtnBlockUpgrade[nBoardIndex].SetActive(true);
				}
			}
		}
		
		int nValue = 0;
		int nNeedBlockType = 0;
		int nIdx = 0;
		for(int i = 0; i < CSystemConfig.BLOCK_BONUS_COND_MAX; ++ i)
		{
			// Conditions beyond this bonus's requirement count hide their slot. The others show
			// the item icon and the count needed at the current level.
			nIdx = nBoardIndex * CSystemConfig.BLOCK_BONUS_COND_MAX + i;
			if(i >= CBlockBonusInfo.GetBlockBonusNeedBlockTypeCnt(nIndex))
			{
				if(m_goFoodCnt[nIdx].activeSelf == true)
				{
					m_goFoodCnt[nIdx].SetActive(false);
				}
				continue;
			}
			else
			{
				if(m_goFoodCnt[nIdx].activeSelf == false)
				{
					m_goFoodCnt[nIdx].SetActive(true);
				}
				
				nNeedBlockType = CBlockBonusInfo.GetBlockBonusNeedBlockType(nIndex, i);
				
				m_goFoodCnt[nIdx].GetComponentInChildren<UISprite>().spriteName = "icon_food" + nNeedBlockType.ToString("000");
				
				nValue = CBlockBonusInfo.GetNeedBlockCnt(nIndex, i, nLevel);
				m_goFoodCnt[nIdx].GetComponentInChildren<UILabel>().text = nValue.ToString();
			}
		}
		
		
		
		////////////
		if(CheckSnackBonus(nIndex, nBoardIndex) == true)
		{
			// The button background color shows whether the items on hand already cover the
			// upgrade.
			m_uiSpriteBtnBG[nBoardIndex].color = TRLib.Convert.ConvertRGB2Color(38, 158, 189);
		}
		else
		{
			m_uiSpriteBtnBG[nBoardIndex].color = TRLib.Convert.ConvertRGB2Color(128, 128, 128);
		}
	}
	
	// all snack bonus check
	public bool CheckSnackBonus(int nSnackIndex, int nBoardIndex)
	{
		// Returns false at the first requirement whose owned count is below the count needed at
		// the current level; with zero requirements it returns true.
		int nCnt = 0;
		int nCurrentCnt = 0;
		
		int nLevel = CBlockBonusInfo.GetBlockBonusLevel(nSnackIndex);
		
		int nNeedBlockType = 0;
		// check type
		for(int i = 0; i < CSystemConfig.BLOCK_BONUS_COND_MAX; ++ i)
		{
			if(i >= CBlockBonusInfo.GetBlockBonusNeedBlockTypeCnt(nSnackIndex))
				break;
			
			nNeedBlockType = CBlockBonusInfo.GetBlockBonusNeedBlockType(nSnackIndex, i);
			nCnt = CBlockBonusInfo.GetNeedBlockCnt(nSnackIndex, i, nLevel);
			nCurrentCnt = CBlockBonusInfo.GetBlockCnt(nNeedBlockType);
			
			// Example: needing 5 of a type while holding 4 fails.
			if(nCurrentCnt < nCnt)
				return false;
		}
		
		return true;
	}
	
	// from main
	public bool UpgradeBlockBonus(int nBlockIndex, int nBoardIndex)
	{
		// check block
		int nCnt = 0;
		
		int nLevel = CBlockBonusInfo.GetBlockBonusLevel(nBlockIndex);
		
		bool bCheck = true;
		int nNeedBlockType = 0;
		// check type
		bCheck =  CheckSnackBonus(nBlockIndex, nBoardIndex);
		
		// Items are deducted only after the full check passes, so a failed upgrade leaves counts
		// untouched.
		if(bCheck == true)
		{
			// use
			for(int i = 0; i < CSystemConfig.BLOCK_BONUS_COND_MAX; ++ i)
			{
				nNeedBlockType = CBlockBonusInfo.GetBlockBonusNeedBlockType(nBlockIndex, i);
				nCnt = CBlockBonusInfo.GetNeedBlockCnt(nBlockIndex, i, nLevel);
				// Conditions with a needed count of 0 deduct nothing.
				if(nCnt > 0)
					CBlockBonusInfo.UseBlockCnt(nNeedBlockType, nCnt);
			}
			
			//level up
			CBlockBonusInfo.UpgradeBlockBonusLevel(nBlockIndex);
			
			// update ui
			UpdateBlockCount();
			// Redraws the same board with the new level's values and requirements.
			UpdateBonusContent(nBoardIndex, nBlockIndex);
			
		}
		
		// False tells the caller that nothing was spent.
		return bCheck;
	}
	
	public void OnClickUpgrade(int nBoardIndex)
	{
		//base
		int nIndex = m_nPage * 4 + nBoardIndex;
		// Same slot-to-index mapping as Show: board 2 on page 1 is bonus 6.
		if(UpgradeBlockBonus(nIndex, nBoardIndex) == false)
		{
			// notice
			Debug.Log("Not enough Block");
			
			return;
		}
		
		// The main screen's snack bubble tip is refreshed only after a successful upgrade.
		GameObject.FindGameObjectWithTag("UIMain").GetComponent<CUIMainManager>().UpdateSnackBubbleTip();
	}
	
	public void OnClickNext()
	{
		// check page
		int nIdxPage = m_nPage + 1;
		// Going past the last page wraps to page 0.
		if(nIdxPage > m_nTotalPage)
		{
			nIdxPage = 0;
		}
		
		this.Show(nIdxPage);
	}
	
	public void OnClickBack()
	{
		// check page
		int nIdxPage = m_nPage - 1;
		// Going back from page 0 wraps to the last page.
		if(nIdxPage < 0)
		{
			nIdxPage = m_nTotalPage;
		}
		
		this.Show(nIdxPage);
	}
}
