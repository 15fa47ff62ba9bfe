/*
 * Shows the character collection nine slots per page, with a page counter and an unlocked-progress
 * bar. ShowCollector computes the page count and progress and redraws each slot through
 * UpdateCharacter. It remembers m_nPage so the back, next and character buttons work relative to
 * the page last shown. Choosing an unlocked character sets it as the one in use and opens the
 * upgrade screen.
 */
using UnityEngine;

public class CUICollectorManager : MonoBehaviour
{
	public UISprite m_uiSpriteBG;
	public UILabel m_uiLabelPage;
	public UISprite m_uiSpriteProgress;
	public UILabel m_uiLabelProgress;

	private int m_nPage;
	private int m_nMaxPage;

	public UISprite[] m_uiSpriteCharacter= new UISprite[9];
	public UISprite[] m_uiSpriteCharacterBG= new UISprite[9];
	public GameObject[] m_goBtnCharacter= new GameObject[9];

	void Start()
	{
		m_uiSpriteBG.alpha= 0.7f;
	}

	public void ShowCollector(int nPage= 0)
	{
		int nMaxCnt= Config.GetMaxCharacterCnt();
		int nUnLockCnt= 0;

		// Rounds up to whole pages: 10 characters give (9 / 9.0) + 1 = 2 pages, 9 give 0 + 1 = 1,
		// and 0 also gives 1 because -1 / 9.0 truncates to 0.
		m_nMaxPage= (int)((nMaxCnt - 1) / 9.0f) + 1;
		m_nPage= nPage;

		m_uiLabelPage.text= (nPage + 1).ToString() + " / " + m_nMaxPage.ToString();

		for (int a= 0; a < nMaxCnt; a++)
		{
			if (CCharactersInfo.GetCharacterStateInfoLock(a) == false) nUnLockCnt++;
		}
		
		m_uiLabelProgress.text= nUnLockCnt.ToString() + " / " + nMaxCnt.ToString();
		// The bar's x scale is the unlocked fraction; for example, 3 unlocked of 12 gives 0.25.
		m_uiSpriteProgress.transform.localScale= new Vector3((float)nUnLockCnt / nMaxCnt, 1.0f, 1.0f);

		for (int a= 0; a < m_goBtnCharacter.Length; a++)
		{
			UpdateCharacter(nPage, a);
		}
	}

	void UpdateCharacter(int nPage, int nBoardIndex)
	{
		// Global character index; page 1, slot 4 gives 13.
		int nIndex= nPage * 9 + nBoardIndex;
		string strName;

		// Slots past the last character are hidden, which only happens on the final page.
		if (nIndex >= Config.GetMaxCharacterCnt())
		{
			if (m_goBtnCharacter[nBoardIndex].activeSelf == true) m_goBtnCharacter[nBoardIndex].SetActive(false);
			return;
		}

		if (m_goBtnCharacter[nBoardIndex].activeSelf == false) m_goBtnCharacter[nBoardIndex].SetActive(true);

		strName= "icon_player_" + (nIndex).ToString("0000");
		m_uiSpriteCharacter[nBoardIndex].spriteName= strName;

		strName= "icon_player_bg_" + (nIndex).ToString("0000");
		m_uiSpriteCharacterBG[nBoardIndex].spriteName= strName;

		// A locked character is drawn as a black silhouette on a grey background, and an unlocked
		// one in full colour.
		if (CCharactersInfo.GetCharacterStateInfoLock(nIndex))
		{
			m_uiSpriteCharacter[nBoardIndex].color= TRLib.Convert.ConvertRGB2Color(0, 0, 0);
			m_uiSpriteCharacterBG[nBoardIndex].color= TRLib.Convert.ConvertRGB2Color(85, 85, 85);
		}
		else
		{
			m_uiSpriteCharacter[nBoardIndex].color= TRLib.Convert.ConvertRGB2Color(255, 255, 255);
			m_uiSpriteCharacterBG[nBoardIndex].color= TRLib.Convert.ConvertRGB2Color(255, 255, 255);
		}

	}

	public void OnClickBack()
	{
		int nTempPage= m_nPage;
		nTempPage--;

		// Stops at the first page instead of wrapping.
		if (nTempPage < 0) return;

		ShowCollector(nTempPage);
	}

	public void OnClickNext()
	{
		int nTempPage= m_nPage;
		nTempPage++;

		// Stops at the last page instead of wrapping.
		if (nTempPage >= m_nMaxPage) return;

		ShowCollector(nTempPage);
	}

	public void OnClickCharacter(int nBoardIndex)
	{
		// Uses the page from the last ShowCollector call; locked characters ignore the click.
		int nIndex= m_nPage * 9 + nBoardIndex;

		if (CCharactersInfo.GetCharacterStateInfoLock(nIndex)) return;

		CUserInfo.SetUsingCharacter(nIndex);

		GameObject.FindGameObjectWithTag("UIUpgrade").GetComponent<CUIUpgradeManager>().Show(false);
		gameObject.SetActive(false);
	}

	public void OnClickHide()
	{
		gameObject.SetActive(false);
	}

}
