/*
 * Runs the coin-paid character draw popup. Show resets the popup to its pre-draw look.
 * OnClickGacha resets it again, spends 100 coins and starts AniGetGacha. That coroutine unlocks or
 * counts a random character, shakes and lifts the gift box to reveal it, then enables the play and
 * draw buttons. OnClickPlay makes the drawn character, kept in m_nCharacterIdx, the one in use and
 * moves to the ready scene.
 */
using UnityEngine;
using System.Collections;

public class CUIPopupGacha : MonoBehaviour 
{
	public GameObject m_goSpeechBubble;
	public UISprite m_uiSpriteCharacter;
	public UILabel m_uiLabelName;
	public GameObject m_goBtnGacha;
	public GameObject m_goBtnPlay;
	public GameObject m_goTxtNew;

	private int m_nCharacterIdx;

	public UISprite[] m_uiSpriteGiftBox = new UISprite[2];

	public void Show(bool bOnlyUpdate = false)
	{
		m_uiLabelName.trueTypeFont =  GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CFontsManager>().GetLocalizingFont();
		m_goSpeechBubble.GetComponentInChildren<UILabel>().trueTypeFont =  GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CFontsManager>().GetLocalizingFont();

		if(m_goBtnPlay.activeSelf)
		{
			m_goBtnPlay.SetActive(false);
		}

		if(m_goSpeechBubble.activeSelf)
		{
			m_goSpeechBubble.SetActive(false);
		}

		if(m_goTxtNew.activeSelf)
		{
			m_goTxtNew.SetActive(false);
		}

		if(!bOnlyUpdate)
		{
			if(!m_goBtnGacha.activeSelf)
			{
				m_goBtnGacha.SetActive(true);
			}
		}

		m_uiSpriteCharacter.alpha = 0;

		// Puts the first gift box sprite back at its rest position and makes the second one fully
		// opaque again, undoing the lift and fade of a previous draw.
		m_uiSpriteGiftBox[0].transform.localPosition = new Vector3(0, 60, 0);
		m_uiSpriteGiftBox[1].alpha = 1;

		m_uiSpriteCharacter.alpha = 0;

		m_uiLabelName.text = string.Empty;
	}

	/// <summary>
	/// 게임 플레이.
	/// </summary>
	public void OnClickPlay()
	{
		CUserInfo.SetUsingCharacter(m_nCharacterIdx);
		GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CScenesManager>().ChangeScene(CSystemConfig.STATE.READY, 0);
		GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CPopupManager>().HidePopup();
	}

	/// <summary>
	/// 가챠.
	/// </summary>
	public void OnClickGacha()
	{
		// The popup is reset before the coin check, so a failed UseCoin still clears the previous
		// result but leaves the draw button in its current state.
		Show(true);
		if(!GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CCommonUIManager>().UseCoin(100))
		{
			return;
		}
		CAchievementsInfo.AddAchievementValue(7, 1);
		m_goBtnGacha.SetActive(false);
		StartCoroutine("AniGetGacha");
	}

	IEnumerator AniGetGacha()
	{
		GameObject.FindGameObjectWithTag("SoundsManager").GetComponent<CSoundsManager>().PauseBGM();
		GameObject.FindGameObjectWithTag("SoundsManager").GetComponent<CSoundsManager>().PlayGachaReady();

		// Unity's integer Random.Range excludes the upper bound, so with a maximum count of 10 the
		// draw picks 1 to 9, and index 0 never comes up.
		int nGacha = Random.Range(1, Config.GetMaxCharacterCnt());
		bool bNew = false;
		if(CCharactersInfo.GetCharacterStateInfoLock(nGacha))
		{
			CCharactersInfo.SetCharacterStateInfoLock(nGacha, false);
			CCharactersInfo.SetGetCharacterCnt(nGacha, 1);
			bNew = true;
		}
		else
		{
			CCharactersInfo.AddGetCharacterCnt(nGacha);
		}
		m_nCharacterIdx = nGacha;
		
		string strKey = "boost_speech_" + nGacha.ToString("0000");
		m_goSpeechBubble.GetComponentInChildren<UILabel>().text = CLanguageManager.GetLanguage(strKey);

		strKey = "icon_player_" + nGacha.ToString("0000");
		m_uiSpriteCharacter.spriteName = strKey;
		
		float fTotalDelta = 0;
		float fDelta =0;

		int nDirection = 0;
		while(true)
		{
			fDelta = Time.deltaTime;
			fTotalDelta += fDelta;

			Vector3 vecPos = m_uiSpriteGiftBox[0].transform.localPosition;
			if(nDirection == 0)
			{
				// The direction flips only after the box passes ±5, and the box still moves once
				// more in that frame. At 60 fps each step is about 2.5 units, so the box swings
				// slightly past the bounds.
				if(vecPos.x <= -5)
				{
					nDirection = 1;
				}
				vecPos.x -= fDelta*150.0f;
			}
			else
			{
				if(vecPos.x >= 5)
				{
					nDirection = 0;
				}
				vecPos.x += fDelta*150.0f;
			}

			m_uiSpriteGiftBox[0].transform.localPosition = vecPos;
			if(fTotalDelta >= 1)
			{
				break;
			}
			yield return new WaitForEndOfFrame();
		}
		
		m_uiSpriteGiftBox[0].transform.localPosition = new Vector3(0, 60, 0);
		m_uiSpriteCharacter.alpha = 1;
		
		yield return new WaitForSeconds(0.5f);

		fTotalDelta = 0;

		GameObject.FindGameObjectWithTag("SoundsManager").GetComponent<CSoundsManager>().PlayGacha(bNew);
		while(true)
		{
			fDelta = Time.deltaTime;
			fTotalDelta += fDelta;
			
			Vector3 vecPos = m_uiSpriteGiftBox[0].transform.localPosition;
			vecPos.y += fDelta*1600.0f;
			m_uiSpriteGiftBox[0].transform.localPosition = vecPos;
			
			// The box rises 1600 units per second for 1.5 seconds. The second sprite starts fading
			// at 0.5 seconds, at 2 alpha per second, so it reaches zero about one second in.
			if(fTotalDelta >= 0.5f)
			{
				m_uiSpriteGiftBox[1].alpha -= fDelta*2.0f;
			}
			
			if(fTotalDelta >= 1.5f)
			{
				break;
			}
			yield return new WaitForEndOfFrame();
		}
		
		strKey = "charactername_" + m_nCharacterIdx.ToString("0000");
		m_uiLabelName.text = CLanguageManager.GetLanguage(strKey);
		m_goSpeechBubble.SetActive(true);
		
		// The draw button returns only when at least 100 coins remain for another draw.
		if(CSystemConfig.GetCoin() < 100)
		{
			if(m_goBtnGacha.activeSelf)
			{
				m_goBtnGacha.SetActive(false);
			}
		}
		else
		{
			if(!m_goBtnGacha.activeSelf)
			{
				m_goBtnGacha.SetActive(true);
			}
		}
		
		if(!m_goBtnPlay.activeSelf)
		{
			m_goBtnPlay.SetActive(true);
		}
		
		// A new character shows the new label, while a duplicate opens the level-up popup for that
		// character instead.
		if(bNew)
		{
			m_goTxtNew.SetActive(true);
		}
		else
		{
			GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CPopupManager>().ShowLevelUp(m_nCharacterIdx);
		}
		GameObject.FindGameObjectWithTag("SoundsManager").GetComponent<CSoundsManager>().PlayBGM();
	}
}
