/*
 * Shows the coin count and the ranking board for three modes. Coin changes go through
 * CSystemConfig and then refresh the label.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class CCommonUIManager : MonoBehaviour
{
	/// <summary>
	/// Both arrays hold three pairs. Mode 1 uses slots 0 and 1, mode 0 uses slots 2 and 3, and mode
	/// 2 uses slots 4 and 5. The even label shows the rank and the odd label shows the change. The
	/// even sprite is the up arrow and the odd sprite is the down arrow.
	/// </summary>
	public UILabel[]		m_uiLabelRank = new UILabel[6];
	public UISprite[]		m_uiSpriteUpDown = new UISprite[6];
	public UILabel			m_uiLabelCoin;
	public GameObject		m_goRank;
	public UILabel			m_uiLabelRankingTip;
	

	public GameObject     m_goBtnLogin;


	// Use this for initialization
	void Start()
	{
		m_uiLabelCoin.text = CSystemConfig.GetCoin().ToString();

		if (m_goRank.activeSelf)
		{
			m_goRank.SetActive(false);
		}
	}

	// Update is called once per frame
	void Update()
	{

	}

	public bool UseCoin(int nCoin)
	{
		// The label is refreshed only when the spend succeeded.
		bool		bTemp = CSystemConfig.UseCoin(nCoin);
		if (bTemp)
		{
			m_uiLabelCoin.text = CSystemConfig.GetCoin().ToString();
		}
		return bTemp;
	}

	public int AddCoin(int nCoin)
	{
		int		nTemp = CSystemConfig.AddCoin(nCoin);

		m_uiLabelCoin.text = nTemp.ToString();
		return nTemp;
	}

	public void RankingLoadData()
	{
		for (int i = 0; i < 3; i++)
		{
			m_uiLabelRank[i * 2].text = CLanguageManager.GetLanguage("RankInfoLoadData");
			m_uiLabelRank[i * 2 + 1].text = string.Empty;
			m_uiSpriteUpDown[i * 2].alpha = 0;
			m_uiSpriteUpDown[i * 2 + 1].alpha = 0;
		}
	}

	public void FailRankingLoadData(int nMode)
	{
		int			nPoint = 0;
		// An unknown mode keeps nPoint at 0 and so writes into mode 1's slot.
		switch (nMode)
		{
			case 0:
				nPoint = 2;
				break;
			case 1:
				nPoint = 0;
				break;
			case 2:
				nPoint = 4;
				break;
		}

		m_uiLabelRank[nPoint].text = CLanguageManager.GetLanguage("RankInfoFailLoadData");

	}

	public void FinishLoginHideRank()
	{

	}

	public void ChangeRank(string strUserName, int nMode, int nRank)
	{
		m_uiLabelRankingTip.text = string.Empty;

		if (m_goBtnLogin.activeSelf)
		{
			m_goBtnLogin.SetActive(false);
		}
		if (!m_goRank.activeSelf)
		{
			m_goRank.SetActive(true);
		}

		int		nTempRank = 0;
		int		nPoint = 0;
		switch (nMode)
		{
			case 0:
				nPoint = 2;
				nTempRank = CSystemConfig.GetOldEasyRank();
				break;
			case 1:
				nPoint = 0;
				nTempRank = CSystemConfig.GetOldRank();
				break;
			case 2:
				nPoint = 4;
				nTempRank = CSystemConfig.GetOldSponsorRank();
				break;
		}

		m_uiLabelRank[nPoint].text = nRank.ToString();

		// An old rank of 0 means no earlier rank, so both arrows and the change label are hidden.
		if (nTempRank == 0)
		{
			m_uiSpriteUpDown[nPoint].alpha = 0;
			m_uiSpriteUpDown[nPoint + 1].alpha = 0;
			m_uiLabelRank[nPoint + 1].text = string.Empty;
			return;
		}

		int nDec = 0;
		// A lower number is a better rank. For example, old 10 and new 7 show the up arrow and
		// "3", while old 7 and new 10 show the down arrow and "3" in the other color.
		if (nRank < nTempRank)
		{
			m_uiSpriteUpDown[nPoint].alpha = 1;
			m_uiSpriteUpDown[nPoint + 1].alpha = 0;
			nDec = nTempRank - nRank;
			m_uiLabelRank[nPoint + 1].color = TRLib.Convert.ConvertRGB2Color(38, 158, 189);
			m_uiLabelRank[nPoint + 1].text = nDec.ToString();
		}
		else if (nRank == nTempRank)
		{
			m_uiSpriteUpDown[nPoint].alpha = 0;
			m_uiSpriteUpDown[nPoint + 1].alpha = 0;
			m_uiLabelRank[nPoint + 1].text = string.Empty;
		}
		else
		{
			m_uiSpriteUpDown[nPoint].alpha = 0;
			m_uiSpriteUpDown[nPoint + 1].alpha = 1;

			nDec = nRank - nTempRank;
			m_uiLabelRank[nPoint + 1].color = TRLib.Convert.ConvertRGB2Color(240, 85, 85);
			m_uiLabelRank[nPoint + 1].text = nDec.ToString();
		}
	}

}
