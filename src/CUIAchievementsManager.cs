/*
 * Renders eight achievement boards per page and pays rewards for completed achievements.
 * ShowAchievements stores the page and redraws each board, and UpdateAchievementBoard maps a board
 * slot to an achievement index as slot + page * 8, reading progress from CAchievementsInfo.
 * OnClickGetReward subtracts the threshold from the stored value, raises the level and grants
 * reward items through CBlockBonusInfo. It then redraws that board and refreshes the main UI's
 * bubble tip.
 */
using UnityEngine;

public class CUIAchievementsManager : MonoBehaviour {
	
	public UILabel[] m_uiLabelAchievementTitle = new UILabel[8];
	public UILabel[] m_uiLabelAchievementData = new UILabel[8];
	public UISprite[] m_uiSpriteProgressBar = new UISprite[8];
	public	UISprite[]		m_uiSpriteReward = new UISprite[8];
	public	UISprite[]		m_uiSpriteBtnBG = new UISprite[8];
	
	/// <summary>
	/// Holds values passed through CTRAntiMemoryHack.EncryptionInt, so read them only through
	/// GetAchievementsValues.
	/// </summary>
	int [] m_nAchievementsValues = new int[8];
	
	int m_nPage;
	
	int [] m_nAchievementsReward = new int[8];
	
	// Use this for initialization
	void Start () {

		for(int i = 0; i < m_uiLabelAchievementTitle.Length; ++ i)
		{
			m_uiLabelAchievementTitle[i].trueTypeFont = GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CFontsManager>().GetLocalizingFont();
			m_uiLabelAchievementData[i].trueTypeFont = GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CFontsManager>().GetLocalizingFont();
		}
		
		SetAchievementsValues(0, 10000000);
		SetAchievementsValues(1, 20000000);
		SetAchievementsValues(2, 30000000);
		SetAchievementsValues(3, 40000000);
		SetAchievementsValues(4, 50000000);
		SetAchievementsValues(5, 60000000);
		SetAchievementsValues(6, 71000000);
		SetAchievementsValues(7, 84000000);
		
		for(int i = 0; i < 8; ++ i)
		{
			m_nAchievementsReward[i] = i;
		}
		
	}
	
	// Update is called once per frame
	void Update () {
	
	
	}
	
	void SetAchievementsValues(int nIndex, int nValue)
	{
		// Indexes at or above the array length are ignored.
		if(nIndex >= m_nAchievementsValues.Length)
		{
			return;
		}
		m_nAchievementsValues[nIndex] = CTRAntiMemoryHack.EncryptionInt(nValue);
	}
	
	public int GetAchievementsValues(int nIndex)
	{
		if(nIndex >= m_nAchievementsValues.Length)
		{
			// -1 signals an out-of-range index.
			return -1;
		}
		
		return CTRAntiMemoryHack.DecryptionInt(m_nAchievementsValues[nIndex]);
	}
	
	public void UpdateAchievementBoard(int nBoardIndex)
	{
		// Example: board 3 on page 1 maps to achievement 11.
		int nIndex = nBoardIndex + m_nPage * 8;
		
		m_uiLabelAchievementTitle[nBoardIndex].text = CAchievementsInfo.GetDataComment(nIndex);
		
		// data
		int nNow = CAchievementsInfo.GetAchievementValue(nIndex);
		int nNext = CAchievementsInfo.GetDataAchievementNextValue(nIndex);
		// A next value of -2 means there is no further threshold. It is shown as dashes and counts
		// as full progress.
		if(nNext == -2)
		{
			m_uiLabelAchievementData[nBoardIndex].text = nNow.ToString()+ " / -----";
		}
		else
		{
			m_uiLabelAchievementData[nBoardIndex].text = nNow.ToString()+ " / " + nNext.ToString();
		}
		
		float fPer = GetAchievementProcess(nIndex);
		
		// Progress is clamped to 1 for the bar, and the background color switches to mark the
		// reward as claimable.
		if(fPer >= 1f)
		{
			fPer = 1f;
			m_uiSpriteBtnBG[nBoardIndex].color = TRLib.Convert.ConvertRGB2Color(38, 158, 189);
		}
		else
		{
			m_uiSpriteBtnBG[nBoardIndex].color = TRLib.Convert.ConvertRGB2Color(128, 128, 128);
		}
		
		// The bar fills by scaling x from 0 to 1.
		m_uiSpriteProgressBar[nBoardIndex].transform.localScale = new Vector3(fPer, 1, 1);
		
		// reward
		int nRewardType = CAchievementsInfo.GetDataRewardType(nIndex);
		// snck info
		m_uiSpriteReward[nBoardIndex].spriteName = "icon_food" + nRewardType.ToString("000");
	}

	float GetAchievementProcess(int nIndex)
	{
		int nNow = CAchievementsInfo.GetAchievementValue(nIndex);
		int nNext = CAchievementsInfo.GetDataAchievementNextValue(nIndex);
		if(nNext == -2)
			return 1f;
		
		// Uses float division, so a value of 30 against a threshold of 40 gives 0.75. Values past
		// the threshold clamp to 1.
		float fPer = (float)nNow / nNext;
		
		if(fPer > 1f)
			return 1f;
		
		return fPer;
	}
	
	public void ShowAchievements(int nPage = 0)
	{
		m_nPage = nPage;
		// for
		for(int i = 0; i < Config.GetAchievementCnt(); ++ i)
		{
			UpdateAchievementBoard(i);
		}
	}
	
	public void OnClickGetReward(int nBoardIndex)
	{	
		int nIndex = nBoardIndex + m_nPage * 8;
		// Rewards are paid only at full progress, which includes the -2 case with no next
		// threshold.
		if(this.GetAchievementProcess(nIndex) < 1f)
		{
			return;
		}
		
		// check max lv
		int nLevel = CAchievementsInfo.GetAchievementLevel(nIndex);
		// Once at max level, nothing is granted.
		if(nLevel >= CAchievementsInfo.GetDataMaxLevel(nIndex))
		{
			return;
		}
		
		int nNowValue = CAchievementsInfo.GetAchievementValue(nIndex);
		int nNextValue = CAchievementsInfo.GetDataAchievementNextValue(nIndex);
		
		// data
		
		int nResultValue = nNowValue - nNextValue;
		// The surplus carries over: a value of 120 against a threshold of 100 leaves 20 toward the
		// next level.
		CAchievementsInfo.SetAchievementValue(nIndex, nResultValue);
		int nNewLevel = nLevel + 1;
		CAchievementsInfo.SetAchievementLevel(nIndex, nNewLevel);
		
		// add reward
		int nRewardType = CAchievementsInfo.GetDataRewardType(nIndex);
		int nValue = CAchievementsInfo.GetDataRewardValue(nIndex);
		// Each reward unit is one AddBlockCnt call, so a reward value of 3 adds three items of
		// that type.
		for(int i = 0; i < nValue; ++ i)
		{
			CBlockBonusInfo.AddBlockCnt(nRewardType);
		}
		
		UpdateAchievementBoard(nBoardIndex);
		
		// Refreshes the main screen's achievement bubble tip so it reflects the claim.
		GameObject.FindGameObjectWithTag("UIMain").GetComponent<CUIMainManager>().UpdateAchievementBubbleTip();
	}
}
