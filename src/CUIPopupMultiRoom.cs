/*
 * Runs the multiplayer room screen: the local player's own panel, five slots for other players,
 * the ready and master marks, the start buttons, a room-info chat list and a chat keyboard.
 * Network index 0 is the local player, and indices 1 to 5 map to entries 0 to 4 of the slot
 * arrays. ShowMultiRoom caches the CNetworkManager in m_cNM and fills every slot, so it must run
 * before any method that reads m_cNM. The room message and buttons follow the player count and
 * master status: a lone player gets the single-start button, and the master gets the start button.
 */
using UnityEngine; 

using CodeStage.AntiCheat.ObscuredTypes;

public class CUIPopupMultiRoom : MonoBehaviour {

	public UILabel 	m_uiLabelRoomName;
	public UISprite m_uiSpriteMyCharacter;
	public UISprite m_uiSpriteMyEmoticon;
	public UILabel	m_uiName;
	public UILabel	m_uiScore;
	public UISprite	m_uiSpriteMyReady;

	public UISprite[] m_uiSpriteBG = new UISprite[5];
	public UISprite[] m_uiSpriteCharacter = new UISprite[5];
	public UISprite[] m_uiSpriteEmoticon = new UISprite[5];
	public UILabel[] m_uiLabelName = new UILabel[5];
	public UILabel[] m_uiLabelScore = new UILabel[5];
	public UISprite[] m_uiSpriteReady = new UISprite[5];

	public GameObject m_goBtnStart;
	public GameObject m_goBtnSingleStart;

	public UILabel	m_uiLabelRoomMsg;

	public UIGrid 	m_uiGridChat;

	private int		m_nChatCount = 0;

	public UILabel	m_uiLabelBtnChat;

	TouchScreenKeyboard 	m_keyboardChat = null;

	/// <summary>
	/// Set only in ShowMultiRoom; the other room methods reach the network through it.
	/// </summary>
	CNetworkManager m_cNM;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// Same keyboard polling as the lobby: a keyboard is handled once it is hidden and done,
		// its field is cleared first, and text over 25 characters is cut to 25.
		if( !TouchScreenKeyboard.visible && m_keyboardChat != null )
		{
			if( m_keyboardChat.done )
			{
				string strMsg = m_keyboardChat.text;
				m_keyboardChat = null;

				if( strMsg.Length > 25 )
					strMsg = strMsg.Substring(0, 25);

				GameObject.FindGameObjectWithTag("Network").GetComponent<CNetworkManager>().SendChat( CUserInfo.GetUsingCharacter(), CUserInfo.GetMultiUserName(), strMsg);
			}
		}

	}

	public void ShowMultiRoom()		
	{
		m_cNM = GameObject.FindGameObjectWithTag("Network").GetComponent<CNetworkManager>();

		m_uiLabelBtnChat.text 	= CLanguageManager.GetLanguage("SystemMsg0025");

		// Entering the room moves the game scene to READY before the panel is filled.
		GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CScenesManager>().ChangeScene(CSystemConfig.STATE.READY, 0);

		UpdateRoomName();

		int nCharacter = CUserInfo.GetUsingCharacter();
		string strCharacter = "icon_player_" + nCharacter.ToString("0000");
		m_uiSpriteMyCharacter.spriteName = strCharacter;

		m_uiName.text  = m_cNM.GetMyName();
		m_uiScore.text = CUserInfo.GetMultiScore().ToString();
		m_uiSpriteMyEmoticon.alpha = 0.0f;

		UpdateMasterClientMarkAll();

		// A count of 0 or 1 means the local player is alone, so single play is offered; otherwise
		// the ready message for the player's master status is shown.
		if( m_cNM.GetRoomPlayerCnt() <= 1 )
		{
			ShowBtnSingleStart();
			RoomMsgWait();
		}
		else
		{
			HideBtnSingleStart();
			RoomMsgReady();
		}

		int nTotal = m_cNM.GetOtherPlayerCnt();
		for(int i=0; i<nTotal; i++)
		{
			Debug.Log( "Other[" + i + "] : " + m_cNM.GetOtherPlayerID(i)  );
		}

		// Array slot i shows network player i+1, so slot 0 holds player 1; an inactive player
		// clears its slot.
		for( int nIndex = 0; nIndex<5; nIndex++ )
		{
			UpdateUsersBoard(m_cNM.IsActivePlayerByIndex(nIndex+1), nIndex, m_cNM.GetPlayerCharacterByIndex(nIndex+1), m_cNM.GetPlayerNameByIndex(nIndex+1), m_cNM.GetPlayerScoreByIndex(nIndex+1) );
		}
	}

	public void HideUsersBoard(int nIndex)
	{
		m_uiSpriteBG[nIndex].alpha 			= 0.0f;
		m_uiSpriteCharacter[nIndex].alpha 	= 0.0f;
		m_uiSpriteEmoticon[nIndex].alpha 	= 0.0f;

		m_uiLabelName[nIndex].text = "";
		m_uiLabelScore[nIndex].text = "";

		m_uiSpriteReady[nIndex].alpha 		= 0.0f;
	}

	/// <summary>
	/// For an active player, it shows the background and icon with four-digit sprite names and
	/// fills in name and score; the emoticon and ready sprites stay as they are.
	/// </summary>
	public void UpdateUsersBoard(bool bActive, int nIndex, int nCharacter, string strName, int nScore)
	{
		if( bActive == false )
		{
			HideUsersBoard(nIndex);
			return;
		}

		string strBG = "icon_player_bg_" + nCharacter.ToString("0000");
		m_uiSpriteBG[nIndex].spriteName = strBG;
		m_uiSpriteBG[nIndex].alpha		= 1.0f;

		string strCharacter = "icon_player_" + nCharacter.ToString("0000");
		m_uiSpriteCharacter[nIndex].spriteName = strCharacter;
		m_uiSpriteCharacter[nIndex].alpha		= 1.0f;

		m_uiLabelName[nIndex].text  = strName;
		m_uiLabelScore[nIndex].text = nScore.ToString();
	}

	/// <summary>
	/// Index 0 writes the local score label; other indices shift down one, so index 3 writes slot
	/// 2.
	/// </summary>
	public void UpdateUserScore(int nIndex, int nScore)
	{
		if( nIndex == 0 )	// Myself
		{
			m_uiScore.text = nScore.ToString();
		}
		else				// Others
		{
			int nUserIndex = nIndex-1;
			m_uiLabelScore[nUserIndex].text = nScore.ToString();
		}
	}

	/// <summary>
	/// Acts only while the room is WAITING: exactly one player shows the wait message, and more
	/// players show the ready message.
	/// </summary>
	public void ShowRoomMsg()
	{
		if( m_cNM.GetRoomState() != CSystemConfig.MULTI_ROOM_STATE.WAITING )
			return;

		if( m_cNM.GetRoomPlayerCnt() == 1 )
		{
			RoomMsgWait();
		}
		else
		{
			RoomMsgReady();
		}
	}

	public void RoomMsgWait()
	{
		UpdateRoomMsg( CLanguageManager.GetLanguage("SystemMsg0006") );
		ShowBtnSingleStart();
		HideBtnStart();
	}

	/// <summary>
	/// The master and the other players get different ready texts; the buttons are not changed
	/// here.
	/// </summary>
	public void RoomMsgReady()
	{
		if( m_cNM.IsMasterClient() )
			UpdateRoomMsg( CLanguageManager.GetLanguage("SystemMsg0019") );
		else
			UpdateRoomMsg( CLanguageManager.GetLanguage("SystemMsg0018") );
	}

	public void UpdateRoomMsg(string strMsg)
	{
		m_uiLabelRoomMsg.text = strMsg;
	}

	public void UpdateRoomName()
	{
		if( CUserInfo.GetMultiType() == (int)CSystemConfig.MULTI_TYPE.RANDOM )
		{
			m_uiLabelRoomName.text = "RANDOM PLAY";
		}
		else if( CUserInfo.GetMultiType() == (int)CSystemConfig.MULTI_TYPE.FRIEND )
		{
			m_uiLabelRoomName.text = m_cNM.GetRoomName();
		}
	}

	/// <summary>
	/// Puts the misc user mark on the master's slot and hides it on the others. For index 0 it also
	/// shows or hides the start button, and as master it sets the master's ready message. For index
	/// 0, nReady is -1 but is used only in the branch for other players.
	/// </summary>
	public void UpdateMasterClientMark(int nIndex)
	{
		string strMark = "misc user";
		int	   nReady  = nIndex - 1;

		if( m_cNM.IsMasterPlayerByIndex(nIndex) == true )
		{
			if( nIndex == 0 )			// Myself
			{
				m_uiSpriteMyReady.spriteName = strMark;
				m_uiSpriteMyReady.alpha		 = 1.0f;
				ShowBtnStart ();

				UpdateRoomMsg ( CLanguageManager.GetLanguage("SystemMsg0019") );
			}
			else						// Others
			{
				m_uiSpriteReady[nReady].spriteName = strMark;
				m_uiSpriteReady[nReady].alpha	   = 1.0f;
			}
		}
		else
		{
			if( nIndex == 0 )			// Myself
			{
				m_uiSpriteMyReady.alpha	   = 0.0f;
				HideBtnStart ();
			}
			else						// Others
			{
				m_uiSpriteReady[nReady].alpha	   = 0.0f;
			}
		}
	}

	/// <summary>
	/// Covers indices 0 to 5: the local player and all five other slots.
	/// </summary>
	public void UpdateMasterClientMarkAll()
	{
		for( int i=0; i<6; i++ )
		{
			UpdateMasterClientMark(i);
		}
	}

	public void ShowBtnStart()
	{
		if( m_goBtnStart.activeSelf == false )
			m_goBtnStart.SetActive(true);
	}

	public void HideBtnStart()
	{
		if( m_goBtnStart.activeSelf == true )
			m_goBtnStart.SetActive(false);
	}

	/// <summary>
	/// Picks the ready sprite. An inactive slot or random mode shows none. In friend mode the
	/// master shows the misc user mark whatever nState is, NOT shows a red toggle and YET a green
	/// one.
	/// </summary>
	public void UpdateReady(int nIndex, int nState)
	{
		int nReady = nIndex-1;

		if( m_cNM.IsActivePlayerByIndex(nIndex) == false )
		{
			if( nIndex == 0 )
				m_uiSpriteMyReady.alpha = 0.0f;
			else
				m_uiSpriteReady[nReady].alpha = 0.0f;

			return;
		}

		Debug.Log("[" + nIndex + "] Ready 0");

		if( CUserInfo.GetMultiType() == (int)CSystemConfig.MULTI_TYPE.RANDOM )
		{
			Debug.Log("Ready 1");
			if( nIndex == 0 )
				m_uiSpriteMyReady.alpha = 0.0f;
			else
				m_uiSpriteReady[nReady].alpha = 0.0f;
		}
		else
		{
			Debug.Log("Ready 2");
			
			if( m_cNM.GetPlayerIDByIndex(nIndex) == m_cNM.GetMasterID() )
			{
				Debug.Log("Ready 3");
				if( nIndex == 0 )
				{
					m_uiSpriteMyReady.alpha = 1.0f;
					m_uiSpriteMyReady.spriteName = "misc user";
				}
				else
				{
					m_uiSpriteReady[nReady].alpha = 1.0f;
					m_uiSpriteReady[nReady].spriteName = "misc user";
				}

				return;
			}

			switch( nState )
			{
			case CSystemConfig.MULTIROOM_READY.NOT:
				if( nIndex == 0 )
				{
					m_uiSpriteMyReady.alpha = 1.0f;
					m_uiSpriteMyReady.spriteName = "toggle button red";
				}
				else
				{
					m_uiSpriteReady[nReady].alpha = 1.0f;
					m_uiSpriteReady[nReady].spriteName = "toggle button red";
				}
				break;
			case CSystemConfig.MULTIROOM_READY.YET:
				if( nIndex == 0 )
				{
					m_uiSpriteMyReady.alpha = 1.0f;
					m_uiSpriteMyReady.spriteName = "toggle button green";
				}
				else
				{
					m_uiSpriteReady[nReady].alpha = 1.0f;
					m_uiSpriteReady[nReady].spriteName = "toggle button green";
				}
				break;
			}
		}
	}

	public void ShowBtnSingleStart()
	{
		if( m_goBtnSingleStart.activeSelf == false )
			m_goBtnSingleStart.SetActive(true);
	}

	public void HideBtnSingleStart()
	{
		if( m_goBtnSingleStart.activeSelf == true )
			m_goBtnSingleStart.SetActive(false);
	}


	/// <summary>
	/// Same bubble flow as the lobby chat, with the ROOMINFO prefab and 30 as the per-bubble value;
	/// the sender and time are left empty.
	/// </summary>
	public void DisplayChat(string strMsg)
	{
		m_nChatCount++;

		CChatWinManager[] chats = m_uiGridChat.gameObject.GetComponentsInChildren<CChatWinManager>();
		foreach(CChatWinManager chat in chats)
		{
			chat.UpdateChat(m_nChatCount, 30.0f);
		}
		
		Object objectChat = GameObject.FindGameObjectWithTag("ObjectManager").GetComponent<CObjectManager>().GetUIChatMsg(CSystemConfig.CHATWIN_TYPE.ROOMINFO);
		GameObject goChat 	= (GameObject)Instantiate(objectChat, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity);
		GameObject goChild 	= NGUITools.AddChild(m_uiGridChat.gameObject, goChat);
		goChat.GetComponent<CChatWinManager>().DestroyChat();
		goChild.GetComponent<CChatWinManager>().ShowChat(m_nChatCount, 0, "", strMsg, "");
	}

	/// <summary>
	/// Toggles the local ready state by sending the opposite of the value stored at index 0; any
	/// other value sends nothing.
	/// </summary>
	public void OnClickReady()
	{
		if( m_cNM.GetReadyByIndex(0) == CSystemConfig.MULTIROOM_READY.NOT )
		{
			m_cNM.SendReady( CSystemConfig.MULTIROOM_READY.YET );
		}
		else if( m_cNM.GetReadyByIndex(0) == CSystemConfig.MULTIROOM_READY.YET )
		{
			m_cNM.SendReady( CSystemConfig.MULTIROOM_READY.NOT );
		}
	}

	public void OnClickStart()
	{
		m_cNM.SendReadyCount();
	}

	/// <summary>
	/// Single start moves the room straight to its countdown state.
	/// </summary>
	public void OnClickSingleStart()
	{
		m_cNM.ChangeRoomStateCountdown();
	}

	public void OnClickChat()
	{
		m_keyboardChat = TouchScreenKeyboard.Open("", TouchScreenKeyboardType.Default);
	}
}
