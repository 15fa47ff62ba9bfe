/*
 * Shows one of two popups, a review request or a quit notice, over a shared background and board,
 * filling its labels from language keys. Show picks the popup from the type, ShowNotice activates
 * only the matching notice child and deactivates the rest, and Hide clears the notices, board and
 * background. The review buttons record the player's answer in CUserInfo before closing.
 */
using UnityEngine;

public class CUICartoonNoticeManager : MonoBehaviour
{
	public GameObject m_goPopupBG;
	public GameObject m_goBoard;
	public GameObject[] m_goCartoonNotice= new GameObject[2];
	public UILabel[] m_uiLabelReview= new UILabel[6];
	public UILabel[] m_uiLabelQuit= new UILabel[5];

	/// <summary>
	/// Stores the type of the last Show call; it is read only inside Show.
	/// </summary>
	private int m_nType;

	public void Show(int nType)
	{
		m_nType= nType;

		if (m_goPopupBG.activeSelf == false) m_goPopupBG.SetActive(true);
		if (m_goBoard.activeSelf == false) m_goBoard.SetActive(true);

		transform.localPosition= new Vector3(0.0f, 0.0f, 0.0f);

		// For any other type the background and board appear with no notice content.
		switch (m_nType)
		{
			case (int)CSystemConfig.CARTOON_NOTICE.REVIEW:
				ShowReview();
				break;
			case (int)CSystemConfig.CARTOON_NOTICE.QUIT:
				ShowQuit();
				break;
			default:
				break;
		}
	}

	public void Hide()
	{
		// Every notice whose index differs from NOTICE_UNKNOWN is deactivated before the board and
		// background go away.
		ShowNotice((int)CSystemConfig.CARTOON_NOTICE_TYPE.NOTICE_UNKNOWN);

		if (m_goBoard.activeSelf == true) m_goBoard.SetActive(false);
		if (m_goPopupBG.activeSelf == true) m_goPopupBG.SetActive(false);
	}

	/// <summary>
	/// Only the notice children are checked, not the board or background.
	/// </summary>
	public bool IsActive()
	{
		for (int a= 0; a < m_goCartoonNotice.Length; a++)
		{
			if (m_goCartoonNotice[a].activeSelf == true) return true;
		}

		return false;
	}

	/// <summary>
	/// Activates the child whose index equals nIndex and deactivates all others. An index outside
	/// the array therefore leaves every notice off.
	/// </summary>
	void ShowNotice(int nIndex)
	{
		for (int a= 0; a < m_goCartoonNotice.Length; a++)
		{
			if (a == nIndex)
			{
				if (m_goCartoonNotice[a].activeSelf == false) m_goCartoonNotice[a].SetActive(true);
			}
			else
			{
				if (m_goCartoonNotice[a].activeSelf == true) m_goCartoonNotice[a].SetActive(false);
			}
		}
	}

	public void OnClickHide()
	{
		Hide();
	}

	void ShowReview()
	{
		ShowNotice((int)CSystemConfig.CARTOON_NOTICE_TYPE.NOTICE_REVIEW);

		for (int a= 0; a < m_uiLabelReview.Length; a++)
		{
			string strTemp= "NoticeReview_" + a.ToString("000");
			m_uiLabelReview[a].text= CLanguageManager.GetLanguage(strTemp);
		}		
	}

	public void OnClickReview(bool bWrite)
	{
		if (bWrite == true)
		{
			// The answer is stored before the review page opens, and the popup then closes through
			// Hide.
			CUserInfo.SetReviewStat((int)CSystemConfig.CARTOON_NOTICE.REVIEW_FINISH);

			Application.OpenURL(CLanguageManager.GetLanguage("ReviewURL"));
		}
		else CUserInfo.SetReviewStat((int)CSystemConfig.CARTOON_NOTICE.REVIEW_LATER);

		Hide();
	}

	void ShowQuit()
	{
		ShowNotice((int)CSystemConfig.CARTOON_NOTICE_TYPE.NOTICE_QUIT);

		for (int a= 0; a < m_uiLabelQuit.Length; a++)
		{
			string strTemp= "NoticeQuit_" + a.ToString("000");
			m_uiLabelQuit[a].text= CLanguageManager.GetLanguage(strTemp);
		}
	}

	public void OnClickMoreGames()
	{
		Application.OpenURL(CLanguageManager.GetLanguage("MoreGames"));
	}

}
