/*
 * A single reusable button script whose action is chosen by the m_nIndex value set on each button
 * instance, with m_nSubIndex passed as an extra argument or used as a two-way switch where a
 * handler needs one. Start caches the object tagged "GameEngine", and many cases call popup,
 * scene, ads and social components on it, so Start must have run before the first click. Every
 * other target is looked up by tag or by object name at click time, so the panel that owns the
 * handler must exist in the scene when the button is clicked. OnClick plays the button sound and
 * then dispatches to the matching handler. OnPress reacts only for the brake and accelerator
 * indices.
 */
using UnityEngine;

public class CCommonBtnManager : MonoBehaviour
{
	/// <summary>
	/// Selects the action in both OnPress and OnClick. A value with no matching case does nothing
	/// beyond the click sound.
	/// </summary>
	public int							m_nIndex;

	// 2018. 11. 5
	public int							m_nSubIndex;

	/// <summary>
	/// Filled once in Start. If no object carried the tag at that moment, it stays null and every
	/// case that uses it throws.
	/// </summary>
	GameObject							m_goGameEngine;


	// Use this for initialization
	void Start()
	{
		m_goGameEngine = GameObject.FindGameObjectWithTag("GameEngine");
	}

	// Update is called once per frame
	void Update()
	{

	}

	/// <summary>
	/// Only index 17 (brake) and index 23 (accelerator) respond to a press. Every other index
	/// ignores it. The brake button gets OnPressBreak here and OnClickBreak through OnClick, so
	/// both handlers on CGamePlayManager run for the same button.
	/// </summary>
	void OnPress()
	{
		switch (m_nIndex)
		{
			// 브레이크
			case 17:
				GameObject.FindGameObjectWithTag("GamePlay").GetComponent<CGamePlayManager>().OnPressBreak();
				break;
			// 2017. 11. 21 액셀
			case 23:
				Debug.Log("Accelerator OnPress");
				break;
		}
	}

	void OnClick()
	{
		// Every index except the brake plays the button sound first. This includes indices with no
		// case, which play the sound and then do nothing else.
		if (m_nIndex != 17)
		{
			GameObject.FindGameObjectWithTag("SoundsManager").GetComponent<CSoundsManager>().PlayButton();
		}

		switch (m_nIndex)
		{
			// 설정화면.
			case 0:
				m_goGameEngine.GetComponent<CPopupManager>().ShowOption();
				break;
			// 로그아웃
			case 1:
				{
					// The network logout runs before the popup is hidden, so the popup stays up
					// while the logout call runs.
					GameObject.FindGameObjectWithTag("Network").GetComponent<CNetworkManager>().Logout();
					m_goGameEngine.GetComponent<CPopupManager>().HidePopup();
				}
				break;
			// 사운드 조절
			case 2:
				m_goGameEngine.GetComponent<CPopupManager>().OnClickOptionSound();
				break;
			// 상점
			case 3:
				m_goGameEngine.GetComponent<CPopupManager>().ShowShop();
				break;
			// 업그레이드
			case 4:
				m_goGameEngine.GetComponent<CPopupManager>().ShowUpgrade();
				break;
			// 충전소
			case 5:
				m_goGameEngine.GetComponent<CPopupManager>().ShowFree();
				break;
			// 응원받기
			case 6:
				m_goGameEngine.GetComponent<CAdsManager>().WatchVideoAds(0);
				break;
			// FB공유
			case 7:
				GameObject.FindGameObjectWithTag("UIFree").GetComponent<CUIFreeManager>().ShareFB();
				break;
			// 리더보드
			case 8:
				m_goGameEngine.GetComponent<CSocialManager>().ShowLeaderboard();
				break;
			// 업적
			case 9:
				m_goGameEngine.GetComponent<CSocialManager>().ShowAchievements();
				break;
			// 레디.
			case 10:
				// Both scene changes pass 0 as the second argument, together with the target state
				// READY or TITLE.
				m_goGameEngine.GetComponent<CScenesManager>().ChangeScene(CSystemConfig.STATE.READY, 0);
				break;
			case 11:
				GameObject.FindGameObjectWithTag("UIUpgrade").GetComponent<CUIUpgradeManager>().OnClickBackPage();
				break;
			case 12:
				GameObject.FindGameObjectWithTag("UIUpgrade").GetComponent<CUIUpgradeManager>().OnClickNextPage();
				break;
			// 타이틀로 돌아가기.
			case 13:
				m_goGameEngine.GetComponent<CScenesManager>().ChangeScene(CSystemConfig.STATE.TITLE, 0);
				break;
			// 잠금해제
			case 14:
				GameObject.FindGameObjectWithTag("UIUpgrade").GetComponent<CUIUpgradeManager>().OnClickUnlock();
				break;
			// 업그레이드 하기.
			case 15:
				GameObject.FindGameObjectWithTag("UIUpgrade").GetComponent<CUIUpgradeManager>().OnClickUpgrade(m_nSubIndex);
				break;
			// 캐릭터 선택하기.
			case 16:
				GameObject.FindGameObjectWithTag("UIUpgrade").GetComponent<CUIUpgradeManager>().OnClickSelect();
				break;
			// 브레이크
			case 17:
				{
					GameObject.FindGameObjectWithTag("GamePlay").GetComponent<CGamePlayManager>().OnClickBreak();
				}
				break;
			// 2017. 11. 21 모드선택버튼
			case 18:
				m_goGameEngine.GetComponent<CPopupManager>().ShowModeSelector();
				break;
			// 2017. 12. 21 광고보고 점수두배
			case 19:
				GameObject.FindGameObjectWithTag("UIGameOver").GetComponent<CUIGameOverManager>().OnClickWatchAds();
				break;
			// 2017. 12. 27 유저정보초기화
			case 20:
				// Every stored preference is deleted and the app then quits. On the next launch,
				// CCommonLoadManager reads only the fallback values, for example Coin 0, Sound on
				// and ConsoleLv 1.
				SecurityPlayerPrefs.DeleteAll();
				Application.Quit();
				break;
			// 2018. 01. 19 옵션맥스화질변경
			case 21:
				GameObject.FindGameObjectWithTag("UIPopupOption").GetComponent<CUIOptionManager>().OnClickQuality();
				break;
			// 2019. 06. 02 옵션 인트로보기
			case 22:
				GameObject.FindGameObjectWithTag("UIPopupOption").GetComponent<CUIOptionManager>().OnClickShowIntro();
				break;

			// 2017. 11. 21 액셀러레이터
			case 23:
				Debug.Log("Accelerator OnClick");
				break;
			// 2017. 12. 30
			case 24:
				{
					m_goGameEngine.GetComponent<CSocialManager>().LoadPlayerCenteredScoresAll();
				}
				break;
			// 2017. 12. 30
			case 25:
				{
					m_goGameEngine.GetComponent<CSocialManager>().GPGLogin(false);
				}
				break;
			// 2018. 01. 03
			case 26:
				GameObject.FindGameObjectWithTag("UIShop").GetComponent<CUIShopManager>().OnClickBuyCoin(m_nSubIndex);
				break;
			// 뽑기기.
			case 27:
				m_goGameEngine.GetComponent<CPopupManager>().ShowGacha();
				break;
			// 2018. 09. 04 뽑기기
			case 28:
				GameObject.FindGameObjectWithTag("UIPopupGacha").GetComponent<CUIPopupGacha>().OnClickGacha();
				break;
			// 2018. 09. 04 시작하기기
			case 29:
				GameObject.FindGameObjectWithTag("UIPopupGacha").GetComponent<CUIPopupGacha>().OnClickPlay();
				break;
			// 2018. 10. 24 점프맨 공지창 닫기
			case 30:
				GameObject.FindGameObjectWithTag("UIPopupCartoonNotice").GetComponent<CUICartoonNoticeManager>().OnClickHide();
				break;
			// 2018. 10. 24 점프맨 공지창 리뷰하기
			case 31:
				// 예 아니오
				if (m_nSubIndex == 0)
				{
					GameObject.FindGameObjectWithTag("UIPopupCartoonNotice").GetComponent<CUICartoonNoticeManager>().OnClickReview(true);
				}
				else
				{
					GameObject.FindGameObjectWithTag("UIPopupCartoonNotice").GetComponent<CUICartoonNoticeManager>().OnClickReview(false);
				}
				break;
			// 2018. 10. 24 점프맨 공지창 더보기
			case 32:
				GameObject.FindGameObjectWithTag("UIPopupCartoonNotice").GetComponent<CUICartoonNoticeManager>().OnClickMoreGames();
				break;
			// 2018. 10. 24 어플리케이션 검정색화면에서 강제 종료
			case 33:
				Application.Quit();
				break;
			// 2018. 10. 24 점프맨 공유하기
			case 34:
				GameObject.FindGameObjectWithTag("UIGameOver").GetComponent<CUIGameOverManager>().OnClickShare(m_nSubIndex);
				break;
			// 2018. 10. 27 일시정지버튼
			case 35:
				GameObject.FindGameObjectWithTag("UIInGame").GetComponent<CUIInGameManager>().OnClickPause();
				break;
			// 2018. 10. 27 플레이인게임버튼
			case 36:
				GameObject.FindGameObjectWithTag("UIInGame").GetComponent<CUIInGameManager>().OnClickPlay();
				break;
			// 2018. 11. 1 게임도움윈도우보기
			case 37:
				m_goGameEngine.GetComponent<CPopupManager>().OnClickNotice();
				break;
			// 2018. 11. 1 크레딧버튼
			case 38:
				// Resolves the popup manager through a fresh tag lookup instead of the cached
				// field. It passes the localized text for the key "Credit" and 0 as the second
				// argument.
				GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CPopupManager>().ShowNotice(CLanguageManager.GetLanguage("Credit"), 0);
			break;
			// 2018. 11. 1 램펭 보여주기
			case 39:
				GameObject.FindGameObjectWithTag("UIMain").GetComponent<CUIMainManager>().ShowCartoon();
				break;
			// 2018. 11. 4 레벨업버튼
			case 40:
				GameObject.FindGameObjectWithTag("UIPopupLevelUp").GetComponent<CUIPopupLevelUp>().OnClickLevelUp(m_nSubIndex);
				break;
			// 2018. 11. 5 옵션윈도우 언어클릭
			case 41:
				GameObject.FindGameObjectWithTag("UIPopupOption").GetComponent<CUIOptionManager>().OnClickLanguage();
				break;
			// 2018. 11. 5 옵션윈도우 언어변경
			case 42:
				GameObject.FindGameObjectWithTag("UIPopupOption").GetComponent<CUIOptionManager>().OnClickChangeLanguage(m_nSubIndex);
				break;
			// 2018. 11. 6 블록쌓기 창열기
			case 43:
				m_goGameEngine.GetComponent<CPopupManager>().ShowBlock();
				break;
			// 2018. 11. 6 블록쌓기 페이지 뒤로넘기기
			case 44:
				// 이전
				if (m_nSubIndex == 0)
				{
					GameObject.FindGameObjectWithTag("UIBlock").GetComponent<CUIBlockManager>().OnClickBack();
				}
				// 다음
				else
				{
					GameObject.FindGameObjectWithTag("UIBlock").GetComponent<CUIBlockManager>().OnClickNext();
				}
				break;
			// 2018. 11. 6 블록쌓기 업그레이드
			case 45:
				GameObject.FindGameObjectWithTag("UIBlock").GetComponent<CUIBlockManager>().OnClickUpgrade(m_nSubIndex);
				break;
			// 2018. 11. 6 블록쌓기 도움말보기
			case 46:
				GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CPopupManager>().ShowNotice(CLanguageManager.GetLanguage("HelpBlock"), 0);
				break;
			// 2018. 11. 7 업적윈도우창
			case 47:
				m_goGameEngine.GetComponent<CPopupManager>().ShowAchievements();
				break;
			// 2018. 11. 7 업적리워드
			case 48:
				GameObject.FindGameObjectWithTag("UIAchievements").GetComponent<CUIAchievementsManager>().OnClickGetReward(m_nSubIndex);
				break;
			// 2018. 11. 7 옵션윈도우 음성클릭
			case 49:
				GameObject.FindGameObjectWithTag("UIPopupOption").GetComponent<CUIOptionManager>().OnClickVoice();
				break;
			// 2018. 11. 15 10.27업데이트내용보기창 보기
			case 50:
				{
					string strURL = "";
					// Picks one of two web pages by the current game language. Korean gets the
					// first, and every other language gets the second.
					if (CLanguageManager.GetGameLanguage() == (int)CLanguageManager.LANGUAGE.KOREAN)
					{
						strURL = "http://cafe.example/community/6";
					}
					else
					{
						strURL = "https://social.example/gamepage/posts/1";
					}
					Application.OpenURL(strURL);
				}
				break;
			// 2022. 10. 10 모드버튼클릭
			case 51:
				// The current popup is hidden first, and then the play manager switches to the
				// mode given by m_nSubIndex.
				m_goGameEngine.GetComponent<CPopupManager>().HidePopup();
				GameObject.FindGameObjectWithTag("GamePlay").GetComponent<CGamePlayManager>().OnClickChangeMode(m_nSubIndex);
				break;
			// 2018. 11. 21 콜렉터창열기
			case 52:
				m_goGameEngine.GetComponent<CPopupManager>().ShowCollector();
				break;
			// 2018. 11. 22 콜렉터 이전다음 클릭
			case 53:
				// The collector panel is found by its object name rather than a tag.
				// GameObject.Find only returns active objects, so the collector popup must be
				// showing for cases 53 to 55 to work.
				if (m_nSubIndex == 0)
				{
					GameObject.Find("UIPopupCollect").GetComponent<CUICollectorManager>().OnClickBack();
				}
				else
				{
					GameObject.Find("UIPopupCollect").GetComponent<CUICollectorManager>().OnClickNext();
				}
				break;
			// 2018. 11. 22 콜렉터 캐릭터 클릭
			case 54:
				GameObject.Find("UIPopupCollect").GetComponent<CUICollectorManager>().OnClickCharacter(m_nSubIndex);
				break;
			// 2018. 11. 22 콜렉터 보기 끄기
			case 55:
				GameObject.Find("UIPopupCollect").GetComponent<CUICollectorManager>().OnClickHide();
				break;
			// 2018. 11. 22 광고보고보너스받기 확장버튼
			case 56:
				GameObject.FindGameObjectWithTag("UIMain").GetComponent<CUIMainManager>().OnClickShowExtraButton();
				break;
			// 2019. 01. 10 멀티플레이버튼
			case 57:
				m_goGameEngine.GetComponent<CPopupManager>().ShowMultiplayer();
				break;
			// 2019. 01. 10 멀티플레이 패스코드 입력버튼
			case 58:
				{
					// The room join is requested first and the loading bar is shown afterwards.
					// The bar appears even though the join result has not come back yet.
					GameObject.FindGameObjectWithTag("Network").GetComponent<CNetworkManager>().JoinRoom();
					GameObject.Find("UIPopupMultiplay").GetComponent<CUIPopupMultiPlayManager>().ShowLoadingBar();
				}
				break;
			// 2019. 01. 10 멀티플레이 창닫기
			case 59:
				{
					// The scene change to the title is requested before leaving the network room.
					m_goGameEngine.GetComponent<CScenesManager>().ChangeScene(CSystemConfig.STATE.TITLE, 0);
					GameObject.FindGameObjectWithTag("Network").GetComponent<CNetworkManager>().LeaveRoom();
				}
				break;
			// 2019. 03. 3 멀티플레이 창 이름 변경하기기
			case 60:
				{
					GameObject.Find("UIPopupMultiplay").GetComponent<CUIPopupMultiPlayManager>().ChangeUserName();
				}
				break;
			// 2019. 03. 3 멀티플레이 창 모드 변경하기기
			case 61:
				{
					GameObject.Find("UIPopupMultiplay").GetComponent<CUIPopupMultiPlayManager>().ChangeMultiMode(m_nSubIndex);
				}
				break;
			// 2019. 03. 3 멀티플레이 대기방 준줌비
			case 62:
				{
					GameObject.Find("UIPopupMultiRoom").GetComponent<CUIPopupMultiRoom>().OnClickReady();
				}
				break;
			// 2019. 03. 3 멀티플레이 대기방 시작
			case 64:
				{
					GameObject.Find("UIPopupMultiRoom").GetComponent<CUIPopupMultiRoom>().OnClickStart();
				}
				break;
			// 2019. 03. 3 멀티플레이 대기방 싱글로 시작
			case 65:
				{
					GameObject.Find("UIPopupMultiRoom").GetComponent<CUIPopupMultiRoom>().OnClickSingleStart();
				}
				break;
			// 2019. 03. 3 멀티플레이 대기방 채팅입력
			case 66:
				{
					GameObject.Find("UIPopupMultiplay").GetComponent<CUIPopupMultiPlayManager>().InputChat();
				}
				break;
			// 2019. 03. 3 멀티플레이 창 퀵매치 버튼		
			case 67:
				{
					// Quick match asks the network manager to join a game room with the RANDOM
					// join type instead of a passcode.
					GameObject.FindGameObjectWithTag("Network").GetComponent<CNetworkManager>().JoinGameRoom(CSystemConfig.MULTI_JOINTYPE.RANDOM);
				}
				break;
			// 2019. 03. 3 멀티플레이 레디방 채팅버튼
			case 68:
				{
					GameObject.Find("UIPopupMultiRoom").GetComponent<CUIPopupMultiRoom>().OnClickChat();
				}
				break;
			// 2019. 03. 3 멀티플레이 인게임 채팅버튼
			case 69:
				{
					GameObject.Find("UICommonInGame").GetComponent<CUICommonInGameManager>().OnClickChat();
				}
				break;
			// 2019. 03. 3 멀티플레이 친구 참가버튼
			case 70:
				{
					GameObject.Find("UIPopupMultiplay").GetComponent<CUIPopupMultiPlayManager>().OnClickJoinFriend();
				}
				break;


			// 2019. 05. 19  구글 로그아웃
			case 71:
				{
					// Signs out of the social service first and then tells the play manager, so
					// both hold the signed-out state.
					m_goGameEngine.GetComponent<CSocialManager>().SignOut();
					GameObject.FindGameObjectWithTag("GamePlay").GetComponent<CGamePlayManager>().SignOut();
				}
				break;

			// 2019. 08. 23 준비씬 아이템창 클릭
			case 72:
				{
					// m_nSubIndex picks which start-game item slot was clicked in the ready scene.
					GameObject.Find("UIReady").GetComponent<CUIReadyManager>().OnClickStartGameItem(m_nSubIndex);
				}
				break;

			// 2019. 08. 23 보드확장창 클릭
			case 73:
				{
					GameObject.FindGameObjectWithTag("UIUpgrade").GetComponent<CUIUpgradeManager>().OnClickBoardExDialog(m_nSubIndex);
				}
				break;

			// 2019. 08. 23 레이블바 다이얼로그 숨기기
			case 74:
				{
					GameObject.FindGameObjectWithTag("UIUpgrade").GetComponent<CUIUpgradeManager>().OnClickHideBoardExDialog();
				}
				break;

			// 2019. 08. 23 레이블바 다이얼로그 코인 획득하기
			case 75:
				{
					GameObject.FindGameObjectWithTag("UIUpgrade").GetComponent<CUIUpgradeManager>().OnClickGetCBBonus(m_nSubIndex);
				}
				break;
			// Unknown indices end here after the sound, which played above for any index other
			// than 17.
			default:
				break;
		}
	}
}
