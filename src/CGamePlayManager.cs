/*
 * Runs one play session of a forward-running game. Start boots the shared managers and then either
 * shows a cartoon on first launch or continues through NextLoading, ReceiveBilling and
 * ReceiveLogin. Only ReceiveLogin with bInit true starts the GameProcess loop. Init resets per-run
 * stats from the chosen character and bonuses. Accelerator press and release set nState, and
 * Update turns that state into forward motion of the player and camera. GameProcess converts
 * distance into score, fires a two-second BoostOn when the boost gage passes 20, and GameOver
 * records scores before changing scene.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityStandardAssets.ImageEffects;

public class CGamePlayManager : MonoBehaviour {
	public GameObject	m_goUICamera;
	public GameObject	m_goGameModule;
	public UILabel		m_uiLabelVer;
	public CStageManager m_cStageManager;
	public UILabel		m_uiLabelScore;
	public GameObject	m_goPlayer;
	private CPlayerManager	m_cPlayerManager;
	public GameObject	m_goMainCamera;
	/// <summary>
	/// Camera rest position captured in NextLoading; Init puts the camera back here before each
	/// run.
	/// </summary>
	private Vector3		m_vecCameraPoz;
	/// <summary>
	/// Working camera position; Update and CharactersMove advance its z by the same amount as the
	/// player, so the camera keeps a fixed offset.
	/// </summary>
	private Vector3		m_vecNowCameraPoz;
	public GameObject	m_goMom;
	public GameObject	m_goUIDistance;
	public UILabel		m_uiLabelDistance;
	public UILabel		m_uiLabelBest;
	public GameObject	m_goBestBar;
	public GameObject	m_goBtnBreak;
	public UILabel		m_uiLabelBreakCnt;
	public CSoundsManager m_cSoundsManager;
	public GameObject	m_goBoostGage;
	public UISprite		m_uiSpriteBoostOn;
	public GameObject	m_goUICartoon;
	public UILabel		m_uiLabelStats;
	public UILabel		m_uiLabelGameLevel;
	public GameObject	m_goBtnTestDel;
		public UISprite		m_uiSpriteBtnAccelerator;
	public	GameObject		m_goBtnAccelerator;
	public	GameObject		m_goBtnAcceleratorArrow;
	public	GameObject		m_goBtnGPGLogin;
	public UILabel		m_uiLabelRankingTip;
	public	GameObject		m_goButtons;
	public	GameObject[]	m_goCoin = new GameObject[2];
	public	GameObject		m_goBGCutin;
	public	GameObject		m_goCutin;
	public	GameObject		m_goCutinSpeech;
	public	GameObject		m_goMomCutin;
	public UILabel			m_uiLabelMomBubbleSpeech;
	public GameObject		m_goMsgBoard;
	public GameObject		m_goRankBoard;
	public	UILabel			m_uiLabelLog;
	public	UISprite		m_uiSpriteGameCenter;
	public	UILabel			m_uiLabelCoin;
	/// <summary>
	/// Holds a CSystemConfig.GAME_STATE_CHANGE value: GO ramps speed up, STAY_MAX holds it, STOP
	/// ramps it down, and NONE freezes movement in Update.
	/// </summary>
	private	int				nState;
	/// <summary>
	/// Despite its name, this is the current forward speed in units per second, used by Update as
	/// the movement per second along z.
	/// </summary>
	private	float			m_fAcceleration;
	/// <summary>
	/// Rate in units per second² at which Init sets m_fAcceleration to rise or fall; GameStart may
	/// raise it further.
	/// </summary>
	private	float			m_fGoSpeed = 5.0f;
	private	float			m_fMaxSpeed = 6.0f;
	/// <summary>
	/// Counts 6.4-unit road segments the player has passed; GameProcess uses it to request more
	/// road.
	/// </summary>
	private	int				m_nPlayerScoreIndex;
	private float			m_fMomTime;
	private bool			m_bMomStart;
	private int				m_nScore;
	/// <summary>
	/// Vertical UI span of the distance indicator, set in ReceiveLogin to 640-375 = 265.
	/// </summary>
	private float 			m_fDistanceInterval;
	private int				m_nAgainCnt;
	/// <summary>
	/// Set after a crash that does not end the run; the next accelerator press calls PlayAgain to
	/// resume.
	/// </summary>
	private	bool			m_bWaitAgain;
	private int				m_nBreakCnt;
	/// <summary>
	/// While true, accelerator presses are ignored, and the next release clears the flag instead of
	/// issuing STOP.
	/// </summary>
	private	bool			m_bBreak;
	/// <summary>
	/// Guards FootStepProcess so that only one instance is started at a time by Update.
	/// </summary>
	private	bool			m_bIsFootStepProcess;
	public	Light			m_lightMain;
	private bool			m_bIsNight;
	private float			m_fDayNightTime;
	private int				m_nDayNightState;
	private CFXManager		m_cFXManager;
	private	float			m_fBoostSpeed;
	private	int				m_nPlayCharacter;
	/// <summary>
	/// Highest whole thousand of m_nDistance reached so far; a new value triggers the mom speed-up,
	/// bonus coins and the mom cut-in.
	/// </summary>
	private	float			m_fDistanceIdx;
	/// <summary>
	/// Distance in score points: player z times 10, truncated.
	/// </summary>
	private	int				m_nDistance;
	/// <summary>
	/// Score added on top of distance, set at Init and raised during a run by BoostOn for character
	/// 18.
	/// </summary>
	private	int				m_nBonusScore;

	/// <summary>
	/// Entry point: applies build settings, initialises the social, popup and notification managers
	/// and the localized fonts, then decides whether the loading chain continues right away.
	/// </summary>
	void Start () {
		m_goUICamera.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
		// Keeps the device screen from dimming during play.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		string strVer = "Ver. " + Config.GetVer();
		m_uiLabelVer.text = strVer;
		// A live build hides the test delete button and the log label; WriteLog also checks the
		// same flag and does nothing then.
		if (Config.GetVerLive()) {
			if (m_goBtnTestDel.activeSelf) {
				m_goBtnTestDel.SetActive(false);
			}
			m_uiLabelLog.enabled = false;
		}

		// Resets the event coin factor to 1.0; ReceiveLogin may raise it to 2.0.
		CUserInfo.SetEventCoin(1.0f);

		GameObject.FindGameObjectWithTag ("GameEngine").GetComponent<CSocialManager> ().InitLogin ();
		m_uiSpriteGameCenter.spriteName = "btn_googleplay";

		m_uiLabelRankingTip.trueTypeFont = GameObject.FindGameObjectWithTag ("GameEngine").GetComponent<CFontsManager> ().GetLocalizingFont ();
		m_uiLabelMomBubbleSpeech.trueTypeFont = GameObject.FindGameObjectWithTag ("GameEngine").GetComponent<CFontsManager> ().GetLocalizingFont ();
		m_goCutinSpeech.GetComponentInChildren <UILabel> ().trueTypeFont = GameObject.FindGameObjectWithTag ("GameEngine").GetComponent<CFontsManager> ().GetLocalizingFont ();
		if (m_goButtons.activeSelf) {
			m_goButtons.SetActive (false);
		}
		if (m_goBtnGPGLogin.activeSelf) {
			m_goBtnGPGLogin.SetActive (false);
		}

		GameObject.FindGameObjectWithTag ("UIMain").GetComponent<CUIMainManager> ().Init ();

		GameObject.FindGameObjectWithTag ("GameEngine").GetComponent<CPopupManager> ().Init ();

		m_uiLabelMomBubbleSpeech.text = CLanguageManager.GetLanguage ("boost_speech_mom");

		GameObject.FindGameObjectWithTag ("GameEngine").GetComponent<CNotificationManager> ().Init ();

		// On the very first launch (play count 0), the cartoon is shown and loading stops here,
		// because NextLoading is the call that raises that count.
		if (CUserInfo.GetPlayAppCnt() == 0) {
			m_goUICartoon.GetComponent<CUICartoonManager>().Show(true);
		}else{
			NextLoading();
		}
	}
	
	/// <summary>
	/// Second loading stage: counts the launch, starts music and ads, and initialises the object,
	/// stage and FX managers. CObjectManager must be initialised before GetPlayer is asked for a
	/// character. The stage ends by calling ReceiveBilling.
	/// </summary>
	public void NextLoading() {
		CUserInfo.AddPlayAppCnt ();

		m_cSoundsManager.PlayBGM ();
		m_uiLabelRankingTip.text = CLanguageManager.GetLanguage ("LoadingGame00");

		GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CAdsManager>().InitAds();
		GameObject.FindGameObjectWithTag ("ObjectManager").GetComponent<CObjectManager> ().InitObjectManager();
		GameObject.FindGameObjectWithTag ("ObjectManager").GetComponent<CStageManager> ().InitStageManager ();
		m_cFXManager = GameObject.FindGameObjectWithTag ("FXManager").GetComponent<CFXManager> ();
		m_cFXManager.Init ();

		m_uiLabelStats.text = string.Empty;

		UpdateMode ();

		m_uiLabelScore.text = "0";
		
		int nNowCharacter = CUserInfo.GetUsingCharacter ();
		// Fetches the player for the selected character so that m_cPlayerManager is set before
		// Init uses it; Init looks the player up again for the character it actually plays.
		m_goPlayer = GameObject.FindGameObjectWithTag ("ObjectManager").GetComponent<CObjectManager> ().GetPlayer (nNowCharacter);
		m_cPlayerManager = m_goPlayer.GetComponent<CPlayerManager> ();
		
		m_vecCameraPoz = m_goMainCamera.transform.localPosition;
		m_vecNowCameraPoz = m_vecCameraPoz;

		m_uiLabelRankingTip.text = CLanguageManager.GetLanguage ("LoadingGame01");

		GameObject.FindGameObjectWithTag ("GameEngine").GetComponent<CInAppManager> ().InitInApp ();
		ReceiveBilling ();
	}

	/// <summary>
	/// Final loading stage. If play login is configured, the social manager's GPGLogin is called.
	/// Otherwise ReceiveLogin(false, true) is called directly, so the game loop still starts and
	/// the login button is shown.
	/// </summary>
	public void ReceiveBilling () {
		m_uiSpriteBtnAccelerator.alpha = 0.5f;
		m_uiLabelRankingTip.text = CLanguageManager.GetLanguage ("LoadingGame02");

		if (CSystemConfig.IsGamePlayLogin ()) {
			GameObject.FindGameObjectWithTag ("GameEngine").GetComponent<CSocialManager> ().GPGLogin (true);
		} else {
			ReceiveLogin (false, true);
		}
	}

	#region ReceiveLogin
	/// <summary>
	/// Shows the login button and the ranking tip and hides the rank board, the same UI state as a
	/// failed login.
	/// </summary>
	public void SignOut() {
		m_uiLabelRankingTip.text = CLanguageManager.GetLanguage ("MainRankingTip");
		if (m_goBtnGPGLogin.activeSelf == false) {
			m_goBtnGPGLogin.SetActive (true);
		}
		if (m_goRankBoard.activeSelf) {
			m_goRankBoard.SetActive (false);
		}
	}

	/// <summary>
	/// bLogin only switches the login button. bInit starts GameProcess, shows the main buttons and,
	/// when the event check returns below 10, shows the event popup and doubles the event coin
	/// factor.
	/// </summary>
	public void ReceiveLogin (bool bLogin = false, bool bInit = false) {

		if (bLogin == false) {
			m_uiLabelRankingTip.text = CLanguageManager.GetLanguage ("MainRankingTip");
			if (m_goBtnGPGLogin.activeSelf == false) {
				m_goBtnGPGLogin.SetActive (true);
			}
		} else {
			if (m_goBtnGPGLogin.activeSelf) {
				m_goBtnGPGLogin.SetActive (false);
			}
		}
		if (bInit) {
			m_fDistanceInterval = 640.0f-375.0f;

			// Started by name, so each call with bInit true starts one more GameProcess loop.
			StartCoroutine ("GameProcess");
			
			if (m_goButtons.activeSelf == false) {
				m_goButtons.SetActive (true);
			}

			if (GameObject.FindGameObjectWithTag ("GameEngine").GetComponent<CEventManager> ().CheckEvent (0) < 10) {
				GameObject.FindGameObjectWithTag ("UIMain").GetComponent<CUIMainManager> ().ShowEventPopup ();
				CUserInfo.SetEventCoin (2.0f);
			}
		}
	}
	#endregion //ReceiveLogin

	/// <summary>
	/// Resets everything for a new run. It needs NextLoading to have run first, because it calls
	/// m_cPlayerManager before looking the player up again. It also sets the values GameStart later
	/// adds to: speeds, retries, breaks, boost settings and starting score.
	/// </summary>
	public void Init () {
		m_cPlayerManager.Init ();

		m_goMainCamera.transform.localPosition = m_vecCameraPoz;
		m_vecNowCameraPoz = m_vecCameraPoz;
		m_nPlayerScoreIndex = 0;
		
		m_fAcceleration = 0.0f;
		
		GameObject.FindGameObjectWithTag ("UICommonInGame").GetComponent<CUICommonInGameManager>().InitInGameManager();

		GameObject.FindGameObjectWithTag ("UICommonInGame").GetComponent<CUICommonInGameManager>().ShowAccelerator();
		GameObject.FindGameObjectWithTag ("UICommonInGame").GetComponent<CUICommonInGameManager>().ShowTip();
		GameObject.FindGameObjectWithTag ("UIReady").GetComponent<CUIReadyManager>().InitTodayCharacter();

		int nIdx = 0;

		// An experience character, when one is available, is played instead of the selected one.
		if (CUserInfo.IsExperience ()) {
			nIdx = CUserInfo.UseExperience();
		} else {
			nIdx = CUserInfo.GetUsingCharacter();
		}

		m_nPlayCharacter = nIdx;

		CGAManager.instance.WriteLogPlay( nIdx);
		CGAManager.instance.WriteLogPlayMode (CUserInfo.GetGameLevel());

		
		m_nScore = 0;
		m_nBonusScore = 0;

		// Starting score is built from block bonus 2, the day point if this is the day character,
		// and a flat 300 for character 17 outside arcade.
		if (CBlockBonusInfo.GetBlockBonusLevel (2) > 0) {
			m_nBonusScore = CBlockBonusInfo.GetBlockBonusNowValue (2);
		}

		if (nIdx == CUserInfo.GetDayCharacter ()) {
			m_nBonusScore += CUserInfo.GetDayPoint ();
			CAchievementsInfo.AddAchievementValue (4, 1);
		}

		if (nIdx == 17 && CUserInfo.GetGameLevel () != (int)CSystemConfig.EGAMELEVEL.ARCADE) {
			m_nBonusScore += 300;
		}

		// The bonus is also the score floor: GameProcess later recomputes the score as distance
		// plus m_nBonusScore, so the bonus is never lost.
		m_nScore += m_nBonusScore;
		m_uiLabelScore.text = m_nScore.ToString ();
		
		int nBestScore = 0;
		// The best score comes from a different store per level. NORMAL is kept in CSystemConfig,
		// the other levels in CUserInfo, and any other level leaves it at 0.
		if (CUserInfo.GetGameLevel () == (int)CSystemConfig.EGAMELEVEL.EASY) {
			nBestScore = CUserInfo.GetBestScoreEasy ();
		} else if(CUserInfo.GetGameLevel () == (int)CSystemConfig.EGAMELEVEL.NORMAL){
			nBestScore = CSystemConfig.GetBestScore ();
		}else if(CUserInfo.GetGameLevel () == (int)CSystemConfig.EGAMELEVEL.ARCADE){
			nBestScore = CUserInfo.GetBestScoreArcade ();
		}

		
		m_uiLabelBest.text = nBestScore.ToString ();
		
		if (m_goBtnAccelerator.activeSelf ==false) {
			m_goBtnAccelerator.SetActive (true);
		}
		TipDisplay ();
		
		m_fMomTime = 0.0f;
		m_bMomStart = false;
		m_goMom.GetComponent<CMomManager>().Init();
		
		// With no best score, the marker is moved far out of view. Otherwise it is placed where
		// the player's score will equal the best: score = z*10 + bonus, so z = (best - bonus)/10.
		// For example, best 1500 with bonus 300 gives z = 120.
		if (nBestScore <= 0) {
			m_goBestBar.transform.localPosition = new Vector3 (9999.0f, 9999.0f, 9999.0f);
		} else {
			
			float fZPoz = (nBestScore - m_nBonusScore) / 10.0f;
			m_goBestBar.transform.localPosition = new Vector3 (-0.35f, 0.0f, fZPoz);
		}

		for (int i = 0; i < m_goCoin.Length; i++) {
			m_goCoin[i].GetComponent<CCoinManager> ().Init ();
		}

		m_goMom.GetComponent<CMomManager>().AddSpeed (0);

		if (m_goMomCutin.activeSelf) {
			m_goMomCutin.SetActive(false);
		}
		
		
		m_fDistanceIdx = 0.0f;
		
		m_goPlayer = GameObject.FindGameObjectWithTag ("ObjectManager").GetComponent<CObjectManager> ().GetPlayer (nIdx);
		m_cPlayerManager = m_goPlayer.GetComponent<CPlayerManager> ();
		

		int nSpeedLv = CCharactersInfo.GetCharacterStateInfoSpeedLv (nIdx);
		int nDampingLv = CCharactersInfo.GetCharacterStateInfoDampingLv (nIdx);
		int nSpeed = CCharactersInfo.GetCharacterSpeed (nIdx) + CCharactersInfo.GetLevelUpStats (nIdx, (int)CCharactersInfo.STATS.SPEED);
		int nDamping = CCharactersInfo.GetCharacterDamping (nIdx) + CCharactersInfo.GetLevelUpStats (nIdx, (int)CCharactersInfo.STATS.DAMPING);
		// Arcade uses a fixed raw speed of 6, and later takes it as the max speed directly. Other
		// levels convert the stat through Config.GetSpeedValue. Block bonus 0 is still added in
		// arcade.
		if (CUserInfo.GetGameLevel () == (int)CSystemConfig.EGAMELEVEL.ARCADE) {
			nSpeed = 6; 
		}

		if (CBlockBonusInfo.GetBlockBonusLevel (0) > 0) {
			nSpeed += CBlockBonusInfo.GetBlockBonusNowValue (0);
		}

		if (CBlockBonusInfo.GetBlockBonusLevel (1) > 0) {
			nDamping += CBlockBonusInfo.GetBlockBonusNowValue (1);
		}

		if (CUserInfo.GetGameLevel () == (int)CSystemConfig.EGAMELEVEL.ARCADE) {
			m_fMaxSpeed = nSpeed;
		} else {
			m_fMaxSpeed = Config.GetSpeedValue (nSpeed, nSpeedLv);
		}
		m_fGoSpeed = Config.GetDampingValue (nDamping, nDampingLv);

		
		// Retries come from character option 3 and are zeroed in arcade before GameStart adds any
		// from the CB index or start items.
		m_nAgainCnt = CCharactersInfo.GetCharacterStateInfoOption (nIdx, 3);
		if (CUserInfo.GetGameLevel () == (int)CSystemConfig.EGAMELEVEL.ARCADE) {
			m_nAgainCnt = 0;
		}
		m_bWaitAgain = false;
		
		// Break uses come from character option 4; the break button is shown only when at least
		// one is available.
		m_nBreakCnt = CCharactersInfo.GetCharacterStateInfoOption (nIdx, 4);
		if (m_nBreakCnt > 0) {
			if (m_goBtnBreak.activeSelf == false) {
				m_goBtnBreak.SetActive(true);
			}
			m_uiLabelBreakCnt.text = m_nBreakCnt.ToString();
		} else {
			if (m_goBtnBreak.activeSelf) {
				m_goBtnBreak.SetActive(false);
			}
		}
		
		m_bIsNight = false;
		m_lightMain.intensity = 0.9f;
		m_fDayNightTime = 0.0f;
		m_nDayNightState = 0;

		
		// Boost power is the gage fill rate per second while running. The base is 2, character 6
		// adds 1 outside arcade, and block bonus 3 adds value*0.02, so a value of 50 gives 3.0.
		float fBoostPower = 2.0f;
		if (nIdx == 6 && CUserInfo.GetGameLevel () != (int)CSystemConfig.EGAMELEVEL.ARCADE) {
			fBoostPower += 1.0f;
		}
		if (CBlockBonusInfo.GetBlockBonusLevel (3) > 0) {
			fBoostPower += (float)(CBlockBonusInfo.GetBlockBonusNowValue (3) * 0.01 * 2.0);
			UnityEngine.Debug.Log ("BoostPower : " + fBoostPower);
		}

		// The gage starts at 10 and the boost triggers above 20, so at power 2 it takes about 5
		// seconds of running.
		CUserInfo.SetBoostGage(10.0f);
		CUserInfo.SetBoostPower(fBoostPower);
		CUserInfo.SetBoostDelPower (3.0f);
		CUserInfo.SetIsBoost (false);
		
		m_goMainCamera.GetComponent<MotionBlur>().enabled = false;
		
		// The boost speed is forced to at least max speed + 1 so that a boost is always faster
		// than normal running. For example, with max 6 and a stored 5, it becomes 7.
		m_fBoostSpeed = CUserInfo.GetBoostSpeed();
		if(m_fBoostSpeed <= m_fMaxSpeed + 1.0f){
			m_fBoostSpeed = m_fMaxSpeed + 1.0f;
		}
		
		m_goBoostGage.transform.localRotation = Quaternion.Euler(new Vector3(0.0f,0.0f,0.0f));
		m_uiSpriteBoostOn.spriteName = "icon_boost_off";

		// Parks the background cut-in at the same off-screen start that ShowCutin tweens from,
		// with all cut-in parts hidden.
		m_goBGCutin.transform.localPosition = new Vector3(650.0f,250.0f,0.0f);
		BoostCutinSpeechAlpha (0.0f);

		// Keys use the character index padded to four digits, so character 7 reads
		// "boost_speech_0007".
		string strSpeechKey = "boost_speech_" + nIdx.ToString ("0000");
		m_goCutinSpeech.GetComponentInChildren<UILabel> ().text = CLanguageManager.GetLanguage(strSpeechKey);

		strSpeechKey = "sprite_cutin_"+nIdx.ToString("0000");
		m_goCutin.GetComponent<UISprite>().spriteName = strSpeechKey;
		strSpeechKey = "sprite_cutin_bg_"+nIdx.ToString("0000");
		m_goBGCutin.GetComponent<UISprite> ().spriteName = strSpeechKey;
	}
	
	/// <summary>
	/// Per frame, a mouse-up anywhere counts as releasing the accelerator. During PLAY, the boost
	/// gage is filled or drained, nState is turned into a speed, and the player and camera are
	/// moved.
	/// </summary>
	void Update () {		

		if (Input.GetMouseButtonUp (0)) {
			OnUpAccelerator ();
		}

		if (CSystemConfig.stateGame == CSystemConfig.STATE.PLAY) {
			float fDeltaTime = Time.deltaTime;
			
			float fBoostDeltaTime = 0.0f;
			// Running (GO or STAY_MAX) fills the gage at boost power per second; any other state
			// drains it at the drain power. At 60 fps with power 2, that is about +0.033 per
			// frame. During a boost, the gage is left untouched.
			if (nState == CSystemConfig.GAME_STATE_CHANGE.GO || nState == CSystemConfig.GAME_STATE_CHANGE.STAY_MAX) {
				fBoostDeltaTime = CUserInfo.GetBoostPower() * fDeltaTime;
			} else {
				fBoostDeltaTime = CUserInfo.GetBoostDelPower() * fDeltaTime * -1.0f;
			}
			
			if (CUserInfo.IsBoost () == false) {
				CUserInfo.AddBoostGage (fBoostDeltaTime);
			}
			
			if (nState != CSystemConfig.GAME_STATE_CHANGE.NONE) {
				if (nState == CSystemConfig.GAME_STATE_CHANGE.GO) {
					if (m_bIsFootStepProcess == false) {
						m_bIsFootStepProcess = true;
						StartCoroutine ("FootStepProcess");
					}
					// IsBoostStop is set when a boost ends; the next GO frame consumes it to end
					// the player's bright effect.
					if (CUserInfo.IsBoostStop ()) {
						m_cPlayerManager.StopBright ();
						CUserInfo.SetIsBoostStop (false);
					}
						
					// In EASY and NORMAL, speed rises linearly by m_fGoSpeed per second until it
					// reaches max, then switches to STAY_MAX. With go 5 and max 6, that takes 1.2
					// seconds. The clamp happens one frame later, so speed can exceed max for one
					// frame.
					if (CUserInfo.GetGameLevel () == (int)CSystemConfig.EGAMELEVEL.EASY || CUserInfo.GetGameLevel () == (int)CSystemConfig.EGAMELEVEL.NORMAL) {
						if (m_fAcceleration < m_fMaxSpeed) {
							m_fAcceleration += fDeltaTime * m_fGoSpeed;
						} else {
							m_fAcceleration = m_fMaxSpeed;
							nState = CSystemConfig.GAME_STATE_CHANGE.STAY_MAX;
						}
					} else if (CUserInfo.GetGameLevel () == (int)CSystemConfig.EGAMELEVEL.ARCADE) {
						m_fAcceleration = m_fMaxSpeed;
						nState = CSystemConfig.GAME_STATE_CHANGE.STAY_MAX;
					}
				} else if (nState == CSystemConfig.GAME_STATE_CHANGE.STOP) {
					if (m_bIsFootStepProcess) {
						m_bIsFootStepProcess = false;
						StopCoroutine ("FootStepProcess");
					}
					// In EASY and NORMAL, speed falls at the same rate until zero, then nState
					// becomes NONE and movement stops.
					if (CUserInfo.GetGameLevel () == (int)CSystemConfig.EGAMELEVEL.EASY || CUserInfo.GetGameLevel () == (int)CSystemConfig.EGAMELEVEL.NORMAL) {
						if (m_fAcceleration > 0.0f) {
							m_fAcceleration -= fDeltaTime * m_fGoSpeed;
						} else {
							m_fAcceleration = 0.0f;
							nState = CSystemConfig.GAME_STATE_CHANGE.NONE;
						}
					} else if (CUserInfo.GetGameLevel () == (int)CSystemConfig.EGAMELEVEL.ARCADE) {
						m_fAcceleration = 0.0f;
						// Arcade keeps STOP during a boost so that the line below still moves the
						// player at boost speed.
						if (!CUserInfo.IsBoost ()) {
							nState = CSystemConfig.GAME_STATE_CHANGE.NONE;
						}
					}
						
					m_cPlayerManager.PlayRunIdle ();
				}
					
					
				// A boost overrides whatever the ramp produced, every frame it lasts.
				if (CUserInfo.IsBoost () == true) {
					m_fAcceleration = m_fBoostSpeed;
				}
				
				// Builds a unit vector along +z (Normalize leaves it unchanged) and scales it by
				// frame time and speed. The camera gets the same z step.
				Vector3 vPos = Vector3.zero;
				vPos.z ++;
				vPos.Normalize();
				vPos *= fDeltaTime * m_fAcceleration;
				
				m_cPlayerManager.TranslatePosition(vPos);
				m_vecNowCameraPoz.z += vPos.z;
				m_goMainCamera.transform.localPosition = m_vecNowCameraPoz;
			}
		}
	}

	/// <summary>
	/// Moves the player and camera forward by a fixed 0.5 units, independent of frame time or speed
	/// state.
	/// </summary>
	public void CharactersMove () {
		Vector3 vPos = Vector3.zero;
		vPos.z ++;
		vPos.Normalize();
		vPos *= 0.5f;
		m_cPlayerManager.TranslatePosition(vPos);
		m_vecNowCameraPoz.z += vPos.z;
		m_goMainCamera.transform.localPosition = m_vecNowCameraPoz;
	}
	
	public int GetPlayCharacterIdx() {
		return m_nPlayCharacter;
	}
	
	/// <summary>
	/// Switches to PLAY and applies run bonuses. A CB index above 0 raises go speed, above 1 raises
	/// max speed, and above 4 adds a retry. Start items 0, 1 and 2 add a retry, triple the speed
	/// step and triple the damping step. The summed coin cost of every selected item is then
	/// charged.
	/// </summary>
	public void GameStart() {
		m_goGameModule.GetComponent<CScenesManager>().ChangeScene(CSystemConfig.STATE.PLAY);
		
		if (m_goBtnAccelerator.activeSelf) {
			m_goBtnAccelerator.SetActive (false);
		}

		if (CUserInfo.GetCBIndex () > 0) {
			m_fGoSpeed += Config.GetLvDampingValue ();
		}
		if (CUserInfo.GetCBIndex () > 1) {
			m_fMaxSpeed += Config.GetLvSpeedValue ();
		}
		if (CUserInfo.GetCBIndex () > 4) {
			m_nAgainCnt ++;
		}

		if (CUserInfo.IsStartItem (0)) {
			m_nAgainCnt ++;
		}
		if (CUserInfo.IsStartItem (1)) {
			m_fMaxSpeed += Config.GetLvSpeedValue () * 3.0f;
		}
		if (CUserInfo.IsStartItem (2)) {
			m_fGoSpeed += Config.GetLvDampingValue () * 3.0f;
		}

		int nCoin = 0;
		for (int i = 0; i < CUserInfo.GetStartItemCount (); i++) {
			if (CUserInfo.IsStartItem (i)) {
				nCoin += Config.GetStartItemCoin (i);
			}
		}
		UseCoin (nCoin);

		GameObject.FindGameObjectWithTag ("UIInGame").GetComponent<CUIInGameManager> ().UpdateUILife (m_nAgainCnt);

		GameObject.FindGameObjectWithTag ("UICommonInGame").GetComponent<CUICommonInGameManager> ().HideTip ();
		GameObject.FindGameObjectWithTag ("UICommonInGame").GetComponent<CUICommonInGameManager> ().ShowTimeBar ();
	}
	
	/// <summary>
	/// In READY, the first press starts the run, but while a network connection is up nothing
	/// happens here. In PLAY, a press resumes after a crash wait, sets GO, and in EASY and NORMAL
	/// forwards the state to the network. Presses during a break are ignored.
	/// </summary>
	public void OnPressAccelerator() {
		if (CSystemConfig.stateGame == CSystemConfig.STATE.READY) {
			if (GameObject.FindGameObjectWithTag ("Network").GetComponent<CNetworkManager> ().IsConnect ()) {
			} else {
				GameStart();

				if (CUserInfo.GetGameLevel () == (int)CSystemConfig.EGAMELEVEL.EASY || CUserInfo.GetGameLevel () == (int)CSystemConfig.EGAMELEVEL.NORMAL) {
					nState = CSystemConfig.GAME_STATE_CHANGE.GO;
					m_cPlayerManager.PlayRunAni();
				} else if (CUserInfo.GetGameLevel () == (int)CSystemConfig.EGAMELEVEL.ARCADE) {
					nState = CSystemConfig.GAME_STATE_CHANGE.GO;
					m_cPlayerManager.PlayRunAni();
				}
			}
			
		} else if (CSystemConfig.stateGame == CSystemConfig.STATE.PLAY) {
			if (CUserInfo.GetGameLevel () == (int)CSystemConfig.EGAMELEVEL.EASY || CUserInfo.GetGameLevel () == (int)CSystemConfig.EGAMELEVEL.NORMAL) {
				if (m_bBreak) {
					return;
				}
				if (m_bWaitAgain) {
					PlayAgain ();
				}
				
				nState = CSystemConfig.GAME_STATE_CHANGE.GO;
				
				m_cPlayerManager.PlayRunAni();
				
				if (GameObject.FindGameObjectWithTag ("Network").GetComponent<CNetworkManager> ().IsConnect ()) {
					GameObject.FindGameObjectWithTag ("Network").GetComponent<CNetworkManager> ().InputMouse (nState);
				}
			} else if (CUserInfo.GetGameLevel () == (int)CSystemConfig.EGAMELEVEL.ARCADE) {
				if (m_bBreak) {
					return;
				}
				if (m_bWaitAgain) {
					PlayAgain ();
				}
				nState = CSystemConfig.GAME_STATE_CHANGE.GO;
				
				m_cPlayerManager.PlayRunAni();
			}
		}
	}
	
	/// <summary>
	/// While m_bBreak is set, a release only clears it, so lifting the finger after a break or a
	/// moving crash does not also issue STOP. Otherwise it issues STOP, which Update ramps down to
	/// NONE.
	/// </summary>
	public void OnUpAccelerator() {
		if (CSystemConfig.stateGame == CSystemConfig.STATE.PLAY) {
				if (m_bBreak) {
					m_bBreak = false;
				} else {
					nState = CSystemConfig.GAME_STATE_CHANGE.STOP;
					
					if (GameObject.FindGameObjectWithTag ("Network").GetComponent<CNetworkManager> ().IsConnect ()) {
						GameObject.FindGameObjectWithTag ("Network").GetComponent<CNetworkManager> ().InputMouse (nState);
					}
				}
		}
	}
	
	/// <summary>
	/// Plays footstep sounds and prints, cycling the sound index 0 to 7. The interval is based on
	/// max speed, not current speed: 1 - max/20, floored at 0.5 s. So max 6 gives 0.7 s, and max 10
	/// or more gives 0.5 s.
	/// </summary>
	IEnumerator FootStepProcess() {
		float fFootStepInterval = 0.0f;
		int nFootStepIndex = 0;
		
		while (true) {
			m_cSoundsManager.PlayFootStep(nFootStepIndex);
			m_cFXManager.PlayFootPrint (m_goPlayer.transform.localPosition);
			nFootStepIndex ++;
			if (nFootStepIndex >= 8) {
				nFootStepIndex = 0;
			}
			
			fFootStepInterval = 1.0f - (m_fMaxSpeed / 20.0f);
			if (fFootStepInterval < 0.5f) {
				fFootStepInterval = 0.5f;
			}
			yield return new WaitForSeconds (fFootStepInterval);
		}
	}
	
	/// <summary>
	/// Footstep pacing based on current speed: the interval is (10 - speed)/10, floored at 0.05 s.
	/// Speed 5 gives 0.5 s between steps, and speed 0 resets the index and polls every 0.05 s.
	/// </summary>
	IEnumerator SoundProcess () {
		float fTime = 0.05f;
		float fAcc = 0;
		int nFootStepIndex = 0;
		
		while (true) {
			yield return new WaitForSeconds (fTime);
			
			if (CSystemConfig.stateGame == CSystemConfig.STATE.PLAY) {
				
				if (m_fAcceleration >= 10.0f) {
					fAcc = 0.05f;
				} else {
					fAcc = (10.0f - m_fAcceleration) / 10.0f;
				}
				if (fAcc < 0.05f) {
					fAcc = 0.05f;
				}
				fTime = fAcc;
				if (m_fAcceleration > 0.0f) {
					m_cSoundsManager.PlayFootStep (nFootStepIndex);
					m_cFXManager.PlayFootPrint (m_goPlayer.transform.localPosition);
					nFootStepIndex++;
					if (nFootStepIndex >= 8) {
						nFootStepIndex = 0;
					}
				} else {
					fTime = 0.05f;
					nFootStepIndex = 0;
				}
			}
		}
	}
	
	/// <summary>
	/// Runs one boost of fixed length. IsBoost is set before the first yield, so GameProcess does
	/// not start another boost on the next frame. Update holds the speed at m_fBoostSpeed
	/// meanwhile.
	/// </summary>
	IEnumerator BoostOn() {
		CUserInfo.SetIsBoost(true);
		CAchievementsInfo.AddAchievementValue (5, 1);

		m_cFXManager.PlayBang(m_goPlayer.transform.localPosition);
		
		if (GameObject.FindGameObjectWithTag ("Network").GetComponent<CNetworkManager> ().IsConnect ()) {
			GameObject.FindGameObjectWithTag ("Network").GetComponent<CNetworkManager> ().PlayerBoost (true);
		}
		
		float fTotalDeltaTime = 0.0f;
		float fTotalBoostTime = 2.0f;
		float fRotation = 0.0f;
		int nBoostState = 0;
		int nBoostCutinState = 0;
		
		m_cSoundsManager.PlayBoost();
		while (true) {
			yield return new WaitForEndOfFrame();
			fTotalDeltaTime += Time.deltaTime;
			
			// Sweeps the gauge from -135° to +135° over 2 seconds. That is the reverse of
			// GameProcess, where an empty gage shows +135° and a gage of 20 shows -135°, so the
			// gauge visibly empties.
			fRotation = fTotalDeltaTime / fTotalBoostTime * 270.0f - 135.0f;
			
			m_goBoostGage.transform.localRotation = Quaternion.Euler(new Vector3(0.0f,0.0f,fRotation));
			
			// Phase 0 (0 to 0.25 s) starts the cut-in once and enables motion blur at its end.
			// Phase 1 starts HideCutin at 1.5 s and disables blur at 1.75 s. Phase 2 ends the loop
			// at 2.0 s. Blur is only touched when the console level is 1 or more.
			if (nBoostState == 0) {
				if (nBoostCutinState == 0) {
					nBoostCutinState ++;
					StartCoroutine ("ShowCutin");
				}
				if (fTotalDeltaTime >= 0.25f) {
					nBoostState = 1;
					if (CSystemConfig.GetConsoleLv () >= 1) {
						m_goMainCamera.GetComponent<MotionBlur> ().enabled = true;
					}
				}
			} 
			
			if (nBoostState == 1) {
				if (fTotalBoostTime - 0.5f <= fTotalDeltaTime && nBoostCutinState == 1) {
					nBoostCutinState ++;
					StartCoroutine ("HideCutin");
				}
				if ((fTotalBoostTime - 0.25f) <= fTotalDeltaTime) {
					nBoostState = 2;
					if (CSystemConfig.GetConsoleLv () >= 1) {
						m_goMainCamera.GetComponent<MotionBlur> ().enabled = false;
					}
				}
			} 
			
			if (nBoostState == 2) {
				if (fTotalBoostTime <= fTotalDeltaTime) {
					break;
				}
			}
		}
		
		m_goBoostGage.transform.localRotation = Quaternion.Euler(new Vector3(0.0f,0.0f,135.0f));
		m_uiSpriteBoostOn.spriteName = "icon_boost_off";
		
		// After a boost, the player stops completely (speed 0, NONE) and must press again;
		// BoostStop lets the next GO clear the bright effect.
		m_fAcceleration = 0.0f;
		nState = CSystemConfig.GAME_STATE_CHANGE.NONE;
		
		m_cPlayerManager.PlayBright();
		
		CUserInfo.SetIsBoost(false);
		CUserInfo.SetIsBoostStop (true);
		
		if (GameObject.FindGameObjectWithTag ("Network").GetComponent<CNetworkManager> ().IsConnect ()) {
			GameObject.FindGameObjectWithTag ("Network").GetComponent<CNetworkManager> ().PlayerBoost (false);
		}
		
		// Character 18 earns 100 bonus points per boost on levels numerically below ARCADE. The
		// points are added to m_nBonusScore, so they stay in the score.
		if (CUserInfo.GetGameLevel () < (int)CSystemConfig.EGAMELEVEL.ARCADE && GetPlayCharacterIdx () == 18) {
			m_nBonusScore += 100;
			GameObject.FindGameObjectWithTag ("UIInGame").GetComponent<CUIInGameManager> ().GetPoint (100);
		}
	}

	/// <summary>
	/// Slides the background from x 650 to 0 and the character from x 500 to 70 over 0.25 s. The
	/// speech bubble and its label stay invisible until the slide ends.
	/// </summary>
	IEnumerator ShowCutin () {

		m_goBGCutin.GetComponent<UISprite> ().alpha = 1.0f;
		m_goCutin.GetComponent<UISprite> ().alpha = 1.0f;
		m_goCutinSpeech.GetComponentInChildren<UISprite> ().alpha = 0.0f;
		m_goCutinSpeech.GetComponentInChildren<UILabel> ().alpha = 0.0f;

		TweenPosition tween = TweenPosition.Begin (m_goBGCutin, 0.25f, new Vector3(0.0f,250.0f,0.0f));
		tween.from = new Vector3 (650.0f, 250.0f, 0.0f);

		TweenPosition tween2 = TweenPosition.Begin (m_goCutin, 0.25f, new Vector3(70.0f,250.0f,0.0f));
		tween2.from = new Vector3 (500.0f, 250.0f, 0.0f);
		m_goCutin.GetComponent<TweenPosition> ().enabled = true;

		yield return new WaitForSeconds (0.25f);

		m_goCutinSpeech.GetComponentInChildren<UISprite> ().alpha = 1.0f;
		m_goCutinSpeech.GetComponentInChildren<UILabel> ().alpha = 1.0f;
	}
	/// <summary>
	/// Waits 0.25 s, then fades all four cut-in parts linearly to zero over 0.25 s. Started at 1.5
	/// s into a boost, this makes the fade run from 1.75 s to 2.0 s.
	/// </summary>
	IEnumerator HideCutin () {
		float fTotalDelta = 0.0f;
		float fAlpha = 0.0f;
		yield return new WaitForSeconds (0.25f);
		while (true) {
			fTotalDelta += Time.deltaTime;
			fAlpha = 1.0f - (fTotalDelta / 0.25f);
			if (fAlpha < 0.0f) {
				break;
			}
			BoostCutinSpeechAlpha (fAlpha);
			yield return new WaitForEndOfFrame ();
		}
		BoostCutinSpeechAlpha (0.0f);
	}

	void BoostCutinSpeechAlpha (float fAlpha) {
		m_goBGCutin.GetComponent<UISprite> ().alpha = fAlpha;
		m_goCutin.GetComponent<UISprite> ().alpha = fAlpha;
		m_goCutinSpeech.GetComponentInChildren<UISprite> ().alpha = fAlpha;
		m_goCutinSpeech.GetComponentInChildren<UILabel> ().alpha = fAlpha;
	}
	
	/// <summary>
	/// Runs at the end of every frame for the whole session. In PLAY it updates the boost gauge,
	/// starts the mom on the first frame, shows the gap to the mom, turns z into score, and
	/// triggers per-thousand and per-segment events. In READY it only refreshes the gap display.
	/// </summary>
	IEnumerator GameProcess () {
		float fZPoz = 0.0f;
		float fMomZPoz = 0.0f;
		float fDistance = 0.0f;
		
		int nGoIdx = 0;
		
		while (true) {
			yield return new WaitForEndOfFrame();
			
			if (CSystemConfig.stateGame == CSystemConfig.STATE.PLAY) {
				float fGage = CUserInfo.GetBoostGage();
				
				if (CUserInfo.IsBoost () == false) {
					float fRotation = fGage / 20.0f * 270.0f *-1.0f + 135.0f;
					m_goBoostGage.transform.localRotation = Quaternion.Euler(new Vector3(0.0f,0.0f,fRotation));
					// A gage above 20 triggers the boost; BoostOn then sets IsBoost, which stops
					// this branch from retriggering.
					if ( fGage > 20.0f) {
						m_uiSpriteBoostOn.spriteName = "icon_boost_on";
						StartCoroutine ("BoostOn");
					}
				}

				fZPoz = m_goPlayer.transform.localPosition.z;
				if (m_bMomStart == false) {
					m_bMomStart = true;
					m_goMom.GetComponent<CMomManager>().Run ();
				}else{
					fMomZPoz = m_goMom.transform.localPosition.z;
					fDistance = fZPoz - fMomZPoz;
					// Gaps above 20 pin the indicator at y -320. Below that, y = -55 -
					// 265*(gap/20), so a gap of 10 gives -187.5, and the two cases meet at exactly
					// -320 when the gap is 20.
					if(fDistance > 20.0f){
						m_goUIDistance.transform.localPosition = new Vector3(0,-320,0);
					}else{
						float fUIZPoz = m_fDistanceInterval * (fDistance / 20.0f);
						m_goUIDistance.transform.localPosition = new Vector3(0,-55-fUIZPoz,0);
					}
					m_uiLabelDistance.text = fDistance.ToString("0.00") + "m";
				}

				// Score is recomputed from position each frame rather than accumulated: z 123.45
				// gives 1234 distance points, plus the bonus.
				m_nDistance = (int)(fZPoz * 10.0f);
				m_nScore = (int)(fZPoz * 10.0f);
				m_nScore += m_nBonusScore;
				
				m_uiLabelScore.text = m_nScore.ToString();
				
				// Each 1000 distance points (100 units of z) is one step. Reaching a new step
				// speeds the mom by step*0.7, grants character coin bonuses and shows the mom
				// cut-in. If several steps pass in one frame, they fire once with the latest step.
				nGoIdx = m_nDistance / 1000;
				if (nGoIdx > m_fDistanceIdx) {
					m_fDistanceIdx = nGoIdx;
					
					m_goMom.GetComponent<CMomManager>().AddSpeed (m_fDistanceIdx* 0.7f);
					AddDistanceBonusCoin(nGoIdx);
					StartCoroutine("MomCutin");
				}
				// Every 6.4 units of z counts one road segment; from the third segment on, the
				// stage loads road segment+4, so z past 19.2 loads road 7.
				if (fZPoz > (6.4f * (m_nPlayerScoreIndex + 1))) {
					m_nPlayerScoreIndex++;
					if (m_nPlayerScoreIndex >= 3) {
						m_cStageManager.LoadRoad(m_nPlayerScoreIndex + 4);
					}
				}
			} else if (CSystemConfig.stateGame == CSystemConfig.STATE.READY) {
				fZPoz = m_goPlayer.transform.localPosition.z;
				fMomZPoz = m_goMom.transform.localPosition.z;
				fDistance = fZPoz - fMomZPoz;

				if(fDistance > 20.0f){
					m_goUIDistance.transform.localPosition = new Vector3(0,-320,0);
				}else{
					float fUIZPoz = m_fDistanceInterval * (fDistance / 20.0f);
					m_goUIDistance.transform.localPosition = new Vector3(0,-55-fUIZPoz,0);
				}
			
				m_uiLabelDistance.text = fDistance.ToString("0.00") + "m";

				nGoIdx = 0;
			}
		}
	}
	
	/// <summary>
	/// Shows the mom cut-in for 1.5 seconds.
	/// </summary>
	IEnumerator MomCutin() {
		if (m_goMomCutin.activeSelf == false) {
			m_goMomCutin.SetActive(true);
		}
		
		yield return new WaitForSeconds(1.5f);
		
		if (m_goMomCutin.activeSelf) {
			m_goMomCutin.SetActive(false);
		}
	}
	
	IEnumerator DayNightProcess () {
		yield return null;
	}
	
	/// <summary>
	/// Clears the crash wait and the break flag and restores the player's normal scale; called from
	/// OnPressAccelerator when resuming.
	/// </summary>
	void PlayAgain() {
		m_bWaitAgain = false;
		m_bBreak = false;
		m_cPlayerManager.NormalScale();
	}
	
	public bool IsWaitAgain(){
		return m_bWaitAgain;
	}
	
	#region GameOver
	/// <summary>
	/// A car crash (type 1) does not end the run when networked: it respawns and reports the
	/// distance. Offline, it spends a retry if one is left. Repeat crashes while already waiting
	/// are ignored. Other types stop the run, and every ending path below saves the score and
	/// changes scene.
	/// </summary>
	public void GameOver(int nType = (int)CSystemConfig.EGAMEOVER_TYPE.NORMAL) {
		CUserInfo.SetGameOverType(nType);
		if (nType == 1) {//CarCrash
			if (m_bWaitAgain)
				return;
			
			if (GameObject.FindGameObjectWithTag ("Network").GetComponent<CNetworkManager> ().IsConnect ()) {
				m_bWaitAgain = true;
				// Breaking only when the player was moving makes the still-held finger's release
				// clear m_bBreak rather than send STOP.
				if (nState == CSystemConfig.GAME_STATE_CHANGE.GO || nState == CSystemConfig.GAME_STATE_CHANGE.STAY_MAX) {
					m_bBreak = true;
				}
				m_fAcceleration = 0.0f;
				nState = CSystemConfig.GAME_STATE_CHANGE.NONE;
					
				m_cPlayerManager.StopAnimator();
				GameObject.FindGameObjectWithTag("UICommonInGame").GetComponent<CUICommonInGameManager>().Respawn();

				GameObject.FindGameObjectWithTag ("Network").GetComponent<CNetworkManager> ().PlayerDead (m_nDistance);
				m_bIsFootStepProcess = false;
				StopCoroutine ("FootStepProcess");
				return;
			} else {
				m_cSoundsManager.PlayGameOverByCar();
				
				if (m_nAgainCnt > 0) {
					m_bWaitAgain = true;
					if (nState == CSystemConfig.GAME_STATE_CHANGE.GO || nState == CSystemConfig.GAME_STATE_CHANGE.STAY_MAX) {
						m_bBreak = true;
					}
					m_fAcceleration = 0.0f;
					nState = CSystemConfig.GAME_STATE_CHANGE.NONE;
					m_nAgainCnt--;
					
					GameObject.FindGameObjectWithTag ("UIInGame").GetComponent<CUIInGameManager> ().UpdateUILife (m_nAgainCnt);
					
					m_cPlayerManager.StopAnimator();

					return;
				}else{
					m_cPlayerManager.StopAnimator();
				}
			}
		} else if (nType == (int)CSystemConfig.PLAY.OVER_TIME) {
			m_fAcceleration = 0.0f;
			nState = CSystemConfig.GAME_STATE_CHANGE.NONE;
		} else {
			m_cSoundsManager.PlayGameOverByMom();

			// Character 19 adds 500 to this final score on non-arcade levels; it is added to
			// m_nScore directly, not to the bonus.
			if (CUserInfo.GetGameLevel () < (int)CSystemConfig.EGAMELEVEL.ARCADE && GetPlayCharacterIdx () == 19) {
				m_nScore += 500;
			}

			m_cPlayerManager.PlayRunAni();
		}
		
		m_bBreak = false;
		m_bIsFootStepProcess = false;
		StopCoroutine ("FootStepProcess");
		
		StopCoroutine ("DayNightProcess");
		
		CUserInfo.SetScore (m_nScore);
		CGAManager.instance.WriteLogPlayScore (m_nScore);

		bool bNewRecord = false;
		int nNewRecord = 0;
		// Best scores, leaderboards and achievements are updated only when not connected, so a
		// networked game always reports no new record. Achievements unlock at 1000 in EASY, and at
		// 1000 or 3000 in NORMAL.
		if (!GameObject.FindGameObjectWithTag ("Network").GetComponent<CNetworkManager> ().IsConnect ()) {
		if (CUserInfo.GetGameLevel () == (int)CSystemConfig.EGAMELEVEL.EASY) {
			if (m_nScore > CUserInfo.GetBestScoreEasy ()) {
				CUserInfo.SetBestScoreEasy (m_nScore);
					bNewRecord = true;
			}
			m_goGameModule.GetComponent <CSocialManager> ().ReportScore (1, m_nScore);
			if (m_nScore >= 1000) {
				m_goGameModule.GetComponent <CSocialManager> ().ReportAchievement (1);
			}
		} else if (CUserInfo.GetGameLevel () == (int)CSystemConfig.EGAMELEVEL.NORMAL) {
			if (m_nScore > CSystemConfig.GetBestScore ()) {
				CSystemConfig.SetBestScore (m_nScore);
					bNewRecord = true;
			}
			m_goGameModule.GetComponent <CSocialManager> ().ReportScore (0, CUserInfo.GetScore ());
			if(m_nScore >= 3000){
				m_goGameModule.GetComponent <CSocialManager> ().ReportAchievement (3);
			} else if (m_nScore >= 1000) {
				m_goGameModule.GetComponent <CSocialManager> ().ReportAchievement (2);
			}
		} else if (CUserInfo.GetGameLevel () == (int)CSystemConfig.EGAMELEVEL.ARCADE) {
			if (m_nScore > CUserInfo.GetBestScoreArcade ()) {
				CUserInfo.SetBestScoreArcade (m_nScore);
					bNewRecord = true;
			}
			m_goGameModule.GetComponent <CSocialManager> ().ReportScore (3, CUserInfo.GetScore ());
		}
			if (bNewRecord) {
				nNewRecord = 1;
			}
		}
				
		// The scene change receives 1 when a best score was beaten and 0 otherwise.
		GameObject.FindGameObjectWithTag ("GameEngine").GetComponent<CScenesManager>().ChangeScene(CSystemConfig.STATE.GAMEOVER, nNewRecord);
	}
	#endregion //GameOver

	/// <summary>
	/// For the first three plays (total count 0, 1, 2), the accelerator hint is placed with its
	/// arrow and a numbered tip, and today's character is hidden. From the fourth play on, the hint
	/// is hidden and today's character is shown.
	/// </summary>
	void TipDisplay () {
		if (CSystemConfig.GetTotalPlayCnt () == 0) {
			if (m_goBtnAccelerator.activeSelf == false) {
				m_goBtnAccelerator.SetActive (true);
			}

			m_goBtnAcceleratorArrow.transform.localPosition = new Vector3 (20, -130, 0);
			m_goBtnAcceleratorArrow.transform.localRotation = Quaternion.Euler (new Vector3 (0.0f, 0.0f, -90.0f));
			m_goBtnAccelerator.transform.localPosition = new Vector3 (120, -100, 0);
			m_goBtnAccelerator.GetComponent<CUITipManager> ().Show (CLanguageManager.GetLanguage ("Tip_accelerator_000"));
			GameObject.FindGameObjectWithTag ("UIReady").GetComponent<CUIReadyManager> ().HideTodayCharacter ();
		} else if (CSystemConfig.GetTotalPlayCnt () == 1) {
			if (m_goBtnAccelerator.activeSelf == false) {
				m_goBtnAccelerator.SetActive (true);
			}

			m_goBtnAcceleratorArrow.transform.localPosition = new Vector3 (-180, 0, 0);
			m_goBtnAcceleratorArrow.transform.localRotation = Quaternion.Euler (new Vector3 (0.0f, 0.0f, 180.0f));
			m_goBtnAccelerator.transform.localPosition = new Vector3 (90, 180, 0);
			m_goBtnAccelerator.GetComponent<CUITipManager> ().Show (CLanguageManager.GetLanguage ("Tip_accelerator_001"));
			GameObject.FindGameObjectWithTag ("UIReady").GetComponent<CUIReadyManager> ().HideTodayCharacter ();
		} else if (CSystemConfig.GetTotalPlayCnt () == 2) {
			if (m_goBtnAccelerator.activeSelf == false) {
				m_goBtnAccelerator.SetActive (true);
			}

			m_goBtnAcceleratorArrow.transform.localPosition = new Vector3 (-180, 0, 0);
			m_goBtnAcceleratorArrow.transform.localRotation = Quaternion.Euler (new Vector3 (0.0f, 0.0f, 180.0f));
			m_goBtnAccelerator.transform.localPosition = new Vector3 (120, -100, 0);
			m_goBtnAccelerator.GetComponent<CUITipManager> ().Show (CLanguageManager.GetLanguage ("Tip_accelerator_002"));
			GameObject.FindGameObjectWithTag ("UIReady").GetComponent<CUIReadyManager> ().HideTodayCharacter ();
		} else {
			if (m_goBtnAccelerator.activeSelf == true) {
				m_goBtnAccelerator.SetActive (false);
			}
			GameObject.FindGameObjectWithTag ("UIReady").GetComponent<CUIReadyManager> ().ShowTodayCharacter ();
		}
	}
	
	/// <summary>
	/// Needs at least one break left. A press while already breaking does not spend another. The
	/// player stops instantly (speed 0, NONE), footsteps stop, and the network gets the new state.
	/// </summary>
	public void OnPressBreak () {
		if (m_nBreakCnt <= 0)
			return;
		
		if (m_bBreak == false) {
			m_nBreakCnt--;
		}
		
		m_bBreak = true;
		m_fAcceleration = 0.0f;
		nState = CSystemConfig.GAME_STATE_CHANGE.NONE;
		
		if (GameObject.FindGameObjectWithTag ("Network").GetComponent<CNetworkManager> ().IsConnect ()) {
			GameObject.FindGameObjectWithTag ("Network").GetComponent<CNetworkManager> ().InputMouse (nState);
		}
		m_bIsFootStepProcess = false;
		StopCoroutine ("FootStepProcess");
		
		m_uiLabelBreakCnt.text = m_nBreakCnt.ToString();
	}
	
	public void OnClickBreak () {
	}
	
	/// <summary>
	/// Steps to the next game level, wrapping past ARCADE to EASY. A level that becomes 2 is
	/// replaced by ARCADE, so this cycle never selects 2.
	/// </summary>
	public void OnClickChangeMode () {
		int nMode = CUserInfo.GetGameLevel ();
		nMode ++;
		if (nMode > (int)CSystemConfig.EGAMELEVEL.ARCADE) {
			GameObject.FindGameObjectWithTag ("UIMain").GetComponent <CUIMainManager> ().DisableBubbleTip ();
			nMode = (int)CSystemConfig.EGAMELEVEL.EASY;
		}
		if (nMode == 2) {
			nMode = (int)CSystemConfig.EGAMELEVEL.ARCADE;
		}
		OnClickChangeMode (nMode);
	}

	public void OnClickChangeMode ( int nMode) {
		CUserInfo.SetGameLevel (nMode);
		
		UpdateMode ();
	}

	/// <summary>
	/// Looks up the mode title with a two-digit key, so level 3 reads "ModeTitle03".
	/// </summary>
	private void UpdateMode () {
		int nMode = CUserInfo.GetGameLevel ();
		string strLabel = "ModeTitle" + nMode.ToString ("00");
		m_uiLabelGameLevel.text = CLanguageManager.GetLanguage (strLabel);
	}

	/// <summary>
	/// nDistance is the thousand-step index from GameProcess. Character 12 gets 10 coins at step 3,
	/// and character 13 gets 1 coin on each even step. NORMAL doubles these, so character 13 at
	/// step 4 gets 2, and arcade grants none.
	/// </summary>
	public void AddDistanceBonusCoin(int nDistance) {
		if (CUserInfo.GetGameLevel () == (int)CSystemConfig.EGAMELEVEL.ARCADE) {
			return;
		}

		int nBonusCoin = 0;
		if (m_nPlayCharacter == 12) {
			if (nDistance == 3) {
				nBonusCoin = 10;
			}
		} else if (m_nPlayCharacter == 13) {
			if (nDistance % 2 == 0) {
				nBonusCoin = 1;
			}
		}
		
		if (nBonusCoin > 0) {
			if (CUserInfo.GetGameLevel ()== (int)CSystemConfig.EGAMELEVEL.NORMAL) {
				nBonusCoin = nBonusCoin * 2;
			}
			GameObject.FindGameObjectWithTag ("UICoin").GetComponent<CUICoinManager> ().GetCoin (nBonusCoin);
			
			m_uiLabelCoin.text = CSystemConfig.AddCoin(nBonusCoin).ToString();
			GameObject.FindGameObjectWithTag("SoundsManager").GetComponent<CSoundsManager>().PlayCoin();
		}
	}
	
	public void AddCoin(int nCoin) {
		StartCoroutine(AddCoinEffect(nCoin));
	}
	
	/// <summary>
	/// The coins are stored at once; the label then counts up over 2 seconds. Adding 50 to 100
	/// shows 125 after 1 second, and the final label is set to the stored total.
	/// </summary>
	private IEnumerator AddCoinEffect(int nCoin) {
		int nOldCoin = CSystemConfig.GetCoin();
		int nNowCoin = CSystemConfig.AddCoin(nCoin);
		
		GameObject.FindGameObjectWithTag("SoundsManager").GetComponent<CSoundsManager>().PlayManyCoins();
		
		float fTotalDeltaTime = 0.0f;
		int nDisplayCoin = nOldCoin;
		while (true) {
			fTotalDeltaTime += Time.deltaTime;
			if (fTotalDeltaTime > 2.0f) {
				break;
			} else {
				nDisplayCoin = nOldCoin + (int)(nCoin * (fTotalDeltaTime/2.0f));
				m_uiLabelCoin.text = nDisplayCoin.ToString();
				yield return new WaitForEndOfFrame();
			}
		}
		m_uiLabelCoin.text = nNowCoin.ToString();
	}
	
	public void UseCoin(int nCoin) {
		StartCoroutine(UseCoinEffect(nCoin));
	}
	
	/// <summary>
	/// Only animates when CSystemConfig.UseCoin succeeds; the label counts down over 2 seconds to
	/// old - nCoin. GameStart calls this even when the cost is 0.
	/// </summary>
	private IEnumerator UseCoinEffect(int nCoin) {
		int nOldCoin = CSystemConfig.GetCoin();
		if(CSystemConfig.UseCoin(nCoin)){
			int nNowCoin = nOldCoin - nCoin;
			
			GameObject.FindGameObjectWithTag("SoundsManager").GetComponent<CSoundsManager>().PlayManyCoins();
			
			float fTotalDeltaTime = 0.0f;
			int nDisplayCoin = nOldCoin;
			while (true) {
				fTotalDeltaTime += Time.deltaTime;
				if (fTotalDeltaTime > 2.0f) {
					break;
				} else {
					nDisplayCoin = nOldCoin - (int)(nCoin * (fTotalDeltaTime/2.0f));
					m_uiLabelCoin.text = nDisplayCoin.ToString();
					yield return new WaitForEndOfFrame();
				}
			}
			m_uiLabelCoin.text = nNowCoin.ToString();
		}
	}

	public void WriteLog (string strLog) {
		if (Config.GetVerLive()) {
			return;
		}
		m_uiLabelLog.text = strLog;
	}

	/// <summary>
	/// Accessors for the current run; score and distance are refreshed each frame by GameProcess,
	/// and speeds are set by Init and GameStart.
	/// </summary>
	public int GetScore () {
		return m_nScore;
	}
	public int GetDistance () {
		return m_nDistance;
	}
	public float GetMaxSpeed () {
		return m_fMaxSpeed;
	}
	public float GetGoSpeed () {
		return m_fGoSpeed;
	}
	public float GetBoostSpeed () {
		return m_fBoostSpeed;
	}
	public int GetBonusScore () {
		return m_nBonusScore;
	}
}
