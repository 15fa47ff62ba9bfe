/*
 * Runs the multiplayer popup, which has a connect panel and a lobby panel. The connect panel shows
 * the player's character icon, name, score and a random-or-friend mode board, and the lobby panel
 * holds a chat list and a user count. Button handlers open touch keyboards, and Update polls each
 * pending keyboard until it closes. It then checks the text and passes it to CUserInfo and to the
 * CNetworkManager found by the "Network" tag. ShowMultiPlay sets up the connect panel, and
 * JoinedLobby swaps to the lobby and empties the chat. Two coroutines started by name animate the
 * loading sprite and the status text, and the show, hide and error methods stop them or end them
 * through the m_bLoading flag.
 */
using UnityEngine; 
using System.Collections;
using System.Collections.Generic;

using CodeStage.AntiCheat.ObscuredTypes;

public class CUIPopupMultiPlayManager : MonoBehaviour {

	public UILabel 			m_uiLabelMultiType;
	public UILabel 			m_uiLabelBtnMultiType;
	public UILabel 			m_uiLabelBtnJoin;

	public UISprite			m_uiSpriteCharacter;
	public UISprite			m_uiSpriteCharacterBG;

	public UILabel 			m_uiLabelName;
	public UILabel 			m_uiLabelScore;
	public UILabel 			m_uiLabelMsg;

	public UISprite 		m_uiSpriteLoading;
	public GameObject		m_goBtnJoin;

	public UISprite			m_uiSpriteMultiBoard;

	public GameObject		m_goConnectServer;

	public GameObject 		m_goLobby;
	public UIScrollView 	m_uiScrollViewChat;
	public UIGrid 			m_uiGridChat;
	private GameObject[] 	m_goChatMsg = new GameObject[10];
	private List<GameObject>	m_listChatMsg = new List<GameObject>();

	public GameObject		m_goBoardRandom;
	public GameObject		m_goBoardFriend;
	
	public UILabel 			m_uiLabelBtnJoinRandom;
	public UILabel 			m_uiLabelFriendNotice;
	public UILabel 			m_uiLabelBtnJoinFriend;

	public UILabel 			m_uiLabelBtnRandom;
	public UILabel 			m_uiLabelBtnFriend;

	public UILabel 			m_uiLabelBtnChat;
	public UILabel			m_uiLableLobbyUserCnt;


	/// <summary>
	/// Loop condition for StartLoading; HideLoadingBar clears it, and the animation then ends after
	/// its current 0.3 s wait.
	/// </summary>
	private bool 			m_bLoading = false;
	private bool			m_bFlash = false;
	/// <summary>
	/// Sequence number for lobby chat bubbles; it rises once per displayed message and InitChat
	/// resets it to 0.
	/// </summary>
	private int			m_nChatCount = 0;

	/// <summary>
	/// Each pending keyboard stays non-null from the moment its button opens it until Update
	/// consumes its text.
	/// </summary>
	TouchScreenKeyboard 	m_keyboardNick = null;
	TouchScreenKeyboard 	m_keyboardChat = null;
	TouchScreenKeyboard 	m_keyboardFriend = null;
	

	/// <summary>
	/// A keyboard is handled only once it is both hidden and done, and its field is set to null
	/// before the text is checked, so the same entry is never processed twice, even when it is
	/// rejected.
	/// </summary>
	void Update () 
	{
		if( !TouchScreenKeyboard.visible && m_keyboardNick != null )
		{
			if( m_keyboardNick.done )
			{
				string strName = m_keyboardNick.text;
				m_keyboardNick = null;

				// Names shorter than 4 characters are rejected with a notice and the stored name
				// stays unchanged; longer names are cut, so a 20-character entry keeps its first
				// 16.
				if( strName.Length < 4 )
				{
					GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CPopupManager>().ShowNotice(CLanguageManager.GetLanguage("SystemMsg0000"), 0);
					return;
				}

				if( strName.Length > 16 )
					strName = strName.Remove(16);

				CUserInfo.SetMultiUserName( strName );

				GameObject.FindGameObjectWithTag("Network").GetComponent<CNetworkManager>().SetMyName( strName );
				m_uiLabelName.text = strName;
			}
		}

		if( !TouchScreenKeyboard.visible && m_keyboardChat != null )
		{
			if( m_keyboardChat.done )
			{
				string strMsg = m_keyboardChat.text;
				m_keyboardChat = null;

				// Chat text is capped at 25 characters, and an empty entry sends nothing.
				if( strMsg.Length > 25 )
					strMsg = strMsg.Substring(0, 25);
				else if( strMsg.Length < 1 )
					return;

				GameObject.FindGameObjectWithTag("Network").GetComponent<CNetworkManager>().SendChat( CUserInfo.GetUsingCharacter(), CUserInfo.GetMultiUserName(), strMsg);
			}
		}

		if( !TouchScreenKeyboard.visible && m_keyboardFriend != null )
		{
			if( m_keyboardFriend.done )
			{
				string strMsg = m_keyboardFriend.text;
				m_keyboardFriend = null;

				// Room names must be 4 to 25 characters: longer input is cut to 25, and shorter
				// input shows a notice and makes no room request.
				if( strMsg.Length > 25 )
					strMsg = strMsg.Substring(0, 25);
				else if( strMsg.Length < 4 )
				{
					GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CPopupManager>().ShowNotice(CLanguageManager.GetLanguage("SystemMsg0000"), 0);
					return;
				}

				CUserInfo.SetMultiFriendRoomName( strMsg );
				GameObject.FindGameObjectWithTag("Network").GetComponent<CNetworkManager>().FriendRoom();
			}
		}
	}


	/// <summary>
	/// Resets the popup to its connect state: it hides the lobby, refreshes the localized texts and
	/// the mode board, shows the current character, and makes sure a multiplayer name exists and is
	/// registered with the network manager.
	/// </summary>
	public void ShowMultiPlay()	
	{
		if( m_goConnectServer.activeSelf == false )
			m_goConnectServer.SetActive(true);

		if( m_goLobby.activeSelf == true )
			m_goLobby.SetActive(false);

		m_uiLabelBtnChat.text 	= CLanguageManager.GetLanguage("SystemMsg0025");
		string strLanguage 		= CLanguageManager.GetLanguage("SystemMsg0016");
		m_uiLabelMultiType.text = strLanguage;
		m_uiLabelBtnJoin.text 	= strLanguage;
		UpdateMultiType();

		m_uiLabelMsg.text = string.Empty;

		int nCharacter = CUserInfo.GetUsingCharacter();
		// Sprite names use the character number padded to four digits, so character 7 maps to
		// icon_player_0007 and icon_player_bg_0007.
		string strCharacter = "icon_player_" + nCharacter.ToString("0000");
		m_uiSpriteCharacter.spriteName = strCharacter;

		strCharacter = "icon_player_bg_" + nCharacter.ToString("0000");
		m_uiSpriteCharacterBG.spriteName = strCharacter;

		m_uiLabelMsg.text = CLanguageManager.GetLanguage("SystemMsg0021");

		// The stored value "00" marks a player without a name; such a player gets a generated one
		// that is saved for later, so a roll of 42 gives Player000042.
		if( CUserInfo.GetMultiUserName().Equals("00") == true )
		{
			int nRand = Random.Range(0, 999999);
			strCharacter = "Player" + nRand.ToString("000000");
			CUserInfo.SetMultiUserName( strCharacter );
		}
		else
		{
			strCharacter = CUserInfo.GetMultiUserName();
		}

		m_uiLabelName.text = strCharacter;
		GameObject.FindGameObjectWithTag("Network").GetComponent<CNetworkManager>().SetMyName(strCharacter);

		m_uiLabelScore.text = CUserInfo.GetMultiScore().ToString() + " Point";

		// The loading sprite stays invisible until StartLoading raises its alpha, and the join
		// button is shown in case an earlier loading run hid it.
		m_uiSpriteLoading.alpha = 0.0f;
		if( m_goBtnJoin.activeSelf == false )
			m_goBtnJoin.SetActive(true);

	}

	/// <summary>
	/// Shows the board that matches the mode stored in CUserInfo and tints the shared board sprite;
	/// any value other than FRIEND is treated as random.
	/// </summary>
	public void UpdateMultiType()
	{
		int nType = CUserInfo.GetMultiType();

		if( nType == (int)CSystemConfig.MULTI_TYPE.FRIEND )		// Friend
		{
			m_uiSpriteMultiBoard.color 	 = TRLib.Convert.ConvertRGB2Color(255, 183, 129);
			if( m_goBoardRandom.activeSelf == true )
				m_goBoardRandom.SetActive(false);

			if( m_goBoardFriend.activeSelf == false )
				m_goBoardFriend.SetActive(true);

			m_uiLabelBtnJoinFriend.text = CLanguageManager.GetLanguage("SystemMsg0013");
			m_uiLabelFriendNotice.text 	= CLanguageManager.GetLanguage("SystemMsg0017");
		}
		else													// Random
		{
			m_uiSpriteMultiBoard.color   = TRLib.Convert.ConvertRGB2Color(154, 214, 219);
			if( m_goBoardRandom.activeSelf == false )
				m_goBoardRandom.SetActive(true);

			if( m_goBoardFriend.activeSelf == true )
				m_goBoardFriend.SetActive(false);

			m_uiLabelBtnJoinRandom.text = CLanguageManager.GetLanguage("SystemMsg0012");
		}
	}

	/// <summary>
	/// Does nothing when the requested mode is already stored; otherwise it stores the mode and
	/// redraws the board.
	/// </summary>
	public void ChangeMultiMode(int nType)
	{
		int nPlayType = CUserInfo.GetMultiType();
		if( nPlayType == nType )
			return;

		CUserInfo.SetMultiType(nType);
		UpdateMultiType();
	}

	/// <summary>
	/// Only shows a notice; the room itself is requested through the keyboard opened by
	/// OnClickJoinFriend.
	/// </summary>
	public void CreateFriendRoom()
	{
		GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CPopupManager>().ShowNotice(CLanguageManager.GetLanguage("SystemMsg0017"), 0);
	}

	/// <summary>
	/// Dialog-callback form of the friend-room entry: it checks only the 4-character minimum, and
	/// on rejection it also ends the loading state.
	/// </summary>
	private void cbFriendRoomDialogClosed(string _buttonPressed, string _input)
	{
		if( _input.Length < 4 )
		{
			HideLoadingBar();
			GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CPopupManager>().ShowNotice(CLanguageManager.GetLanguage("SystemMsg0000"), 0);
			return;
		}

		CUserInfo.SetMultiFriendRoomName( _input );

		GameObject.FindGameObjectWithTag("Network").GetComponent<CNetworkManager>().FriendRoom();
	}

	/// <summary>
	/// The entry is checked and applied later by Update, not here.
	/// </summary>
	public void ChangeUserName()
	{
		m_keyboardNick = TouchScreenKeyboard.Open("", TouchScreenKeyboardType.Default, false , false, false, false, CLanguageManager.GetLanguage("SystemMsg0004"));
	}

	/// <summary>
	/// Callback form of the name entry in Update, with the same 4-character minimum and
	/// 16-character cut.
	/// </summary>
	private void cbChangeUserNameDialogClosed(string _buttonPressed, string _input)
	{
		string strName = _input;
		if( _input.Length < 4 )
		{
			GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CPopupManager>().ShowNotice(CLanguageManager.GetLanguage("SystemMsg0000"), 0);
			return;
		}

		if( _input.Length > 16 )
			strName = _input.Remove(16);

		CUserInfo.SetMultiUserName( strName );

		GameObject.FindGameObjectWithTag("Network").GetComponent<CNetworkManager>().SetMyName( strName );
		m_uiLabelName.text = strName;
	}

	/// <summary>
	/// Clearing m_bLoading does not stop StartLoading at once; the coroutine sees it at its next
	/// loop check, then hides the sprite and brings back the join button.
	/// </summary>
	public void HideLoadingBar()
	{
		m_bLoading = false;
		m_uiLabelMsg.text = "";
	}

	/// <summary>
	/// Hides the join button while loading; it returns when StartLoading ends or DisplayErrorMsg
	/// runs.
	/// </summary>
	public void ShowLoadingBar()
	{
		if( m_goBtnJoin.activeSelf == true )
			m_goBtnJoin.SetActive(false);

		StartCoroutine("StartLoading");
		DisplayMsg( CLanguageManager.GetLanguage("SystemMsg0005") );
	}

	/// <summary>
	/// Stops the flashing first so the error text stays fully visible at alpha 1, and ends loading
	/// so the join button comes back.
	/// </summary>
	public void DisplayErrorMsg(string strMsg)
	{
		StopCoroutine("FlashMsg");
		HideLoadingBar();
		m_uiLabelMsg.text = strMsg;
		m_uiLabelMsg.alpha = 1.0f;
		if( m_goBtnJoin.activeSelf == false )
			m_goBtnJoin.SetActive(true);
	}

	/// <summary>
	/// Stopping before starting keeps a single FlashMsg running, so repeated calls don't stack
	/// blink cycles.
	/// </summary>
	public void DisplayMsg(string strMsg)
	{
		m_uiLabelMsg.text = strMsg;
		StopCoroutine("FlashMsg");
		StartCoroutine("FlashMsg");
	}

	/// <summary>
	/// Cycles the sprite through Loading_Bar_Type_001_1 to _4, one frame every 0.3 s and wrapping
	/// from 4 back to 1, until m_bLoading turns false.
	/// </summary>
	IEnumerator StartLoading()
	{
		m_uiSpriteLoading.alpha = 1.0f;
		string strKey = "Loading_Bar_Type_001_";
		int nIndex = 1;

		m_bLoading = true;
		while( m_bLoading )
		{
			strKey = "Loading_Bar_Type_001_" + nIndex.ToString();
			m_uiSpriteLoading.spriteName = strKey;
			yield return new WaitForSeconds (0.3f);
			nIndex++;
			if( nIndex > 4 )
				nIndex = 1;
		}

		m_uiSpriteLoading.alpha = 0.0f;
		if( m_goBtnJoin.activeSelf == false )
			m_goBtnJoin.SetActive(true);
	
		yield return null;
	}

	/// <summary>
	/// Blinks the status label endlessly, 0.7 s visible and 0.3 s hidden, until DisplayMsg or
	/// DisplayErrorMsg stops it by name.
	/// </summary>
	IEnumerator FlashMsg()
	{
		if( m_bFlash == true )
			yield return null;

		while( true )
		{
			m_bFlash = true;
			m_uiLabelMsg.alpha = 1.0f;
			yield return new WaitForSeconds (0.7f);
			m_uiLabelMsg.alpha = 0.0f;
			yield return new WaitForSeconds (0.3f);
		}
	}

	/// <summary>
	/// Switches from the connect panel to the lobby, sets the lobby button texts, refreshes the
	/// user count and removes every chat bubble left from an earlier visit.
	/// </summary>
	public void JoinedLobby()
	{
		if( m_goConnectServer.activeSelf == true )
			m_goConnectServer.SetActive(false);

		if( m_goLobby.activeSelf == false )
			m_goLobby.SetActive(true);

		m_uiLabelBtnRandom.text = CLanguageManager.GetLanguage("SystemMsg0014");
		m_uiLabelBtnFriend.text = CLanguageManager.GetLanguage("SystemMsg0015");

		UpdateChatUserCnt();
		m_listChatMsg.Clear();
		InitChat();
	}

	public void InputChat()
	{
		m_keyboardChat = TouchScreenKeyboard.Open("", TouchScreenKeyboardType.Default);
	}

	/// <summary>
	/// Bumps the counter and hands every existing bubble the new count with 70, the value for other
	/// players' messages, against 45 for own messages and 35 for info lines; a bubble from the
	/// OTHER prefab is then added to the grid.
	/// </summary>
	public void DisplayChatMsg(int nCharacterIndex, string strNick, string strMsg, string strTime)
	{
		m_nChatCount++;

		Debug.Log("DisplayChatMsg CharacterIndex : " + nCharacterIndex + ", Nick : " + strNick + ", Msg : " + strMsg + ", strTime : " + strTime);

		CChatWinManager[] chats = m_uiGridChat.gameObject.GetComponentsInChildren<CChatWinManager>();
		foreach(CChatWinManager chat in chats)
		{
			chat.UpdateChat(m_nChatCount, 70.0f);
		}

		Object objectChat 	= GameObject.FindGameObjectWithTag("ObjectManager").GetComponent<CObjectManager>().GetUIChatMsg(CSystemConfig.CHATWIN_TYPE.OTHER);
		// Instantiate makes a temporary copy, NGUITools.AddChild clones it again under the grid,
		// and DestroyChat removes the temporary copy, leaving only the grid child for ShowChat to
		// fill.
		GameObject goChat 	= (GameObject)Instantiate(objectChat, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity);
		GameObject goChild 	= NGUITools.AddChild(m_uiGridChat.gameObject, goChat);
		goChat.GetComponent<CChatWinManager>().DestroyChat();
		goChild.GetComponent<CChatWinManager>().ShowChat(m_nChatCount, nCharacterIndex, strNick, strMsg, strTime);
	}

	/// <summary>
	/// Same flow as DisplayChatMsg with the ME prefab, passing character 0 and an empty nick.
	/// </summary>
	public void DisplayMyChatMsg(string strMsg, string strTime)
	{
		m_nChatCount++;

		Debug.Log("DisplayMyChatMsg Msg : " + strMsg + ", strTime : " + strTime);

		CChatWinManager[] chats = m_uiGridChat.gameObject.GetComponentsInChildren<CChatWinManager>();
		foreach(CChatWinManager chat in chats)
		{
			chat.UpdateChat(m_nChatCount, 45.0f);
		}
		
		Object objectChat 	= GameObject.FindGameObjectWithTag("ObjectManager").GetComponent<CObjectManager>().GetUIChatMsg(CSystemConfig.CHATWIN_TYPE.ME);
		GameObject goChat 	= (GameObject)Instantiate(objectChat, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity);
		GameObject goChild 	= NGUITools.AddChild(m_uiGridChat.gameObject, goChat);
		goChat.GetComponent<CChatWinManager>().DestroyChat();
		goChild.GetComponent<CChatWinManager>().ShowChat(m_nChatCount, 0, "", strMsg, strTime);
	}

	/// <summary>
	/// Same flow with the INFO prefab; this method also refreshes the user count label each time.
	/// </summary>
	public void DisplayChatInfoMsg(string strMsg, string strTime = "")
	{
		m_nChatCount++;

		Debug.Log("DisplayMyChatMsg Msg : " + strMsg + ", strTime : " + strTime);

		CChatWinManager[] chats = m_uiGridChat.gameObject.GetComponentsInChildren<CChatWinManager>();
		foreach(CChatWinManager chat in chats)
		{
			chat.UpdateChat(m_nChatCount, 35.0f);
		}
		
		Object objectChat 	= GameObject.FindGameObjectWithTag("ObjectManager").GetComponent<CObjectManager>().GetUIChatMsg(CSystemConfig.CHATWIN_TYPE.INFO);
		GameObject goChat 	= (GameObject)Instantiate(objectChat, new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity);
		GameObject goChild 	= NGUITools.AddChild(m_uiGridChat.gameObject, goChat);
		goChat.GetComponent<CChatWinManager>().DestroyChat();
		goChild.GetComponent<CChatWinManager>().ShowChat(m_nChatCount, 0, "", strMsg, strTime);

		UpdateChatUserCnt();
	}

	/// <summary>
	/// Resets the numbering to 0 and destroys every bubble under the chat grid, so each lobby visit
	/// starts empty.
	/// </summary>
	public void InitChat()
	{
		m_nChatCount = 0;

		CChatWinManager[] chats = m_uiGridChat.gameObject.GetComponentsInChildren<CChatWinManager>();
		foreach(CChatWinManager chat in chats)
		{
			chat.DestroyChat();
		}
	}



	public void UpdateChatUserCnt()
	{
		int nCnt = GameObject.FindGameObjectWithTag("Network").GetComponent<CNetworkManager>().GetRoomPlayerCnt();

		m_uiLableLobbyUserCnt.text = "Users Count : " + nCnt.ToString();
	}

	/// <summary>
	/// Opens the keyboard whose result Update turns into a friend-room request.
	/// </summary>
	public void OnClickJoinFriend()
	{
		m_keyboardFriend = TouchScreenKeyboard.Open("", TouchScreenKeyboardType.Default, false , false, false, false, CLanguageManager.GetLanguage("SystemMsg0017"));
	}
}
