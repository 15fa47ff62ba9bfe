/*
 * Drives the in-game HUD: the distance indicator, the 60-second match timer, the 7-second respawn
 * countdown, the accelerator buttons and chat. The timer and the distance indicator depend on
 * whether the network manager reports a connection. When the timer expires it ends the game and
 * reports the score to the network. Chat text typed on the touch keyboard is picked up in Update
 * and sent.
 */
using UnityEngine;
using System.Collections;

public class CUICommonInGameManager : MonoBehaviour
{
	public GameObject m_goMomDistance;
	public GameObject m_goBoost;
	public GameObject m_goTimeBar;
	public UISprite m_uiSpriteTimeBar;
	public UILabel m_uiLabelTime;
	public GameObject m_goRespawnTimeBar;
	public UISprite m_uiSpriteRespawnTimeBar;
	public UILabel m_uiLabelRespawnTime;
	public GameObject[] m_goBtnAccelerator= new GameObject[2];
	public GameObject m_goTipMsg;
	public UIGrid m_uiGridChat;

	public UILabel m_uiLabelBtnChat;
	private TouchScreenKeyboard m_keyboardChat;

	void Start()
	{
	}

	void Update()
	{
		// Reads the text only after the keyboard has closed and reports done. Clearing
		// m_keyboardChat first stops the same text from being sent again on later frames.
		if ((TouchScreenKeyboard.visible == false) && (m_keyboardChat != null) && (m_keyboardChat.done == true))
		{
			string strTemp= m_keyboardChat.text;
			m_keyboardChat= null;

			if (strTemp.Length > 25) strTemp= strTemp.Substring(0, 25);	// 메세지 사이즈가 25를 넘으면 줄임

			GameObject.FindGameObjectWithTag("Network").GetComponent<CNetworkManager>().SendChat(CUserInfo.GetUsingCharacter(), CUserInfo.GetMultiUserName(), strTemp);
		}
	}

	public void InitInGameManager()
	{
		m_uiLabelBtnChat.text= CLanguageManager.GetLanguage("SystemMsg0025");

		// The distance indicator is shown only when not connected.
		if (GameObject.FindGameObjectWithTag("Network").GetComponent<CNetworkManager>().IsConnect() == true)
		{
			if (m_goMomDistance.activeSelf == true) m_goMomDistance.SetActive(false);
		}
		else if (m_goMomDistance.activeSelf == false) m_goMomDistance.SetActive(true);

		HideTimeBar();
		HideRespawnTimeBar();
	}

	public void ShowTimeBar()
	{
		// The match timer runs only while connected.
		if (GameObject.FindGameObjectWithTag("Network").GetComponent<CNetworkManager>().IsConnect() == false) return;

		if (m_goTimeBar.activeSelf == false) m_goTimeBar.SetActive(true);
		// Started by name so that HideTimeBar's StopCoroutine with the same string can cancel it.
		StartCoroutine("DisplayTimeBar");
	}

	public void HideTimeBar()
	{
		StopCoroutine("DisplayTimeBar");

		if (m_goTimeBar.activeSelf == true) m_goTimeBar.SetActive(false);
	}

	IEnumerator DisplayTimeBar()
	{
		// Counts down from 60 seconds. The label shows two decimals and the bar's x scale is
		// remaining / 60; for example, 15 seconds left gives 0.25.
		float fTime= 60.0f;	

		while (fTime > 0.0f)
		{
			m_uiLabelTime.text= fTime.ToString("0.00");
			m_uiSpriteTimeBar.transform.localScale= new Vector3(fTime / 60.0f, 1.0f, 1.0f);

			yield return new WaitForEndOfFrame();
			fTime-= Time.deltaTime;
		}

		// On expiry the accelerators are hidden, the game ends with OVER_TIME, the multiplayer UI
		// is marked finished, and the score with its bonus is sent.
		HideAccelerator();

		GameObject.FindGameObjectWithTag("GamePlay").GetComponent<CGamePlayManager>().GameOver((int)CSystemConfig.PLAY.OVER_TIME);
		GameObject.FindGameObjectWithTag("UIInGameMulti").GetComponent<CUIInGameMultiManager>().SetGameFinish(true);

		int nScore= CUserInfo.GetScore();
		int nBonusScore= GameObject.FindGameObjectWithTag("GamePlay").GetComponent<CGamePlayManager>().GetBonusScore();
		GameObject.FindGameObjectWithTag("Network").GetComponent<CNetworkManager>().SendGameOver(nScore, nBonusScore);
	}

	public void Respawn()
	{
		StartCoroutine("RespawnProcess");
	}

	/// <summary>
	/// Holds the respawn flag for 7 seconds, with the accelerator hidden and a countdown bar at
	/// remaining / 7, then clears the flag and shows the accelerator again.
	/// </summary>
	IEnumerator RespawnProcess()
	{
		CUserInfo.SetRespawn(true);

		HideAccelerator();

		ShowRespawnTimeBar();

		float fTime= 7.0f;	

		while (fTime > 0.0f)
		{
			m_uiLabelRespawnTime.text= fTime.ToString("0.00");
			m_uiSpriteRespawnTimeBar.transform.localScale= new Vector3(fTime / 7.0f, 1.0f, 1.0f);

			yield return new WaitForEndOfFrame();
			fTime-= Time.deltaTime;
		}

		CUserInfo.SetRespawn(false);

		HideRespawnTimeBar();

		ShowAccelerator();
	}

	/// <summary>
	/// Element 0 is shown and element 1 hidden, so only the first button remains visible.
	/// </summary>
	public void ShowAccelerator()
	{
		if (m_goBtnAccelerator[0].activeSelf == false) m_goBtnAccelerator[0].SetActive(true);
		if (m_goBtnAccelerator[1].activeSelf == true) m_goBtnAccelerator[1].SetActive(false);
	}

	public void HideAccelerator()
	{
		if (m_goBtnAccelerator[0].activeSelf == true) m_goBtnAccelerator[0].SetActive(false);
		if (m_goBtnAccelerator[1].activeSelf == true) m_goBtnAccelerator[1].SetActive(false);
	}
	
	public void ShowTip()
	{
	}

	public void HideTip()
	{
	}

	public void ShowRespawnTimeBar()
	{
		if (m_goRespawnTimeBar.activeSelf == false) m_goRespawnTimeBar.SetActive(true);
	}

	public void HideRespawnTimeBar()
	{
		if (m_goRespawnTimeBar.activeSelf) m_goRespawnTimeBar.SetActive(false);
	}

	public void DisplayInGameChat(string strMsg)
	{
		Debug.Log("DisplayInGameChat : " + strMsg);

		// The chat template is instantiated once here, and AddChild makes another instance under
		// the grid. The loose copy is told to destroy itself, and only the grid child displays the
		// message.
		Object uiObject= GameObject.FindGameObjectWithTag("ObjectManager").GetComponent<CObjectManager>().GetUIChatMsg((int)CObjectManager.GAMEOBJECT_ID.CHAT_ID_INGAME);
		GameObject goChat= (GameObject)Instantiate(uiObject, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity);
		GameObject goChildChat= NGUITools.AddChild(m_uiGridChat.gameObject, goChat);

		goChat.GetComponent<CInGameChatManager>().DestroyChat();
		goChildChat.GetComponent<CInGameChatManager>().ShowChat(strMsg);

		// Re-lays out the grid so the new message takes its place among the others.
		m_uiGridChat.Reposition();
	}

	public void OnClickChat()
	{
		// Opens an empty default keyboard; Update collects its text once the player finishes.
		m_keyboardChat= TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.Default, false, false, false, false);
	}
}
