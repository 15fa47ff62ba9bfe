/*
 * Runs the multiplayer race HUD for six player slots, with slot 0 the local player: a countdown, a
 * live minimap with a rank label, and an awards table at the end. StartCountdown loads each slot
 * from CNetworkManager into m_mpiData and starts three coroutines that share it. PlayerProcess
 * moves players by their speed state, MMProcess draws their distances and the local rank, and
 * DisplayCountdown starts play and waits until every active player is done before calling
 * SendAwards. StartAwards sorts by score, hands out rewards and animates the table before
 * returning to the ready scene.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class CUIInGameMultiManager : MonoBehaviour
{
	public UILabel			m_uiLabelCountdown;
	public GameObject		m_goGameOver;
	public GameObject		m_goAward;

	public UILabel			m_uiLabelGameOverMsg;

	public GameObject		m_goMiniMap;

	public UISprite			m_uiSpriteMinimapBG;

	public GameObject		m_goMMDistance;

	public UILabel			m_uiLabelRank;

	CNetworkManager			m_cNM;

	/// <summary>
	/// Ranking rows, sprites, backgrounds, names and score labels, all indexed by player slot
	/// rather than by rank; m_fYPoz holds the row y for each rank position, top first, and is
	/// filled in ShowInGameMulti.
	/// </summary>
	public GameObject[]		m_goRanking		= new GameObject[6];
	public UISprite[]		m_uiSpritePlayer= new UISprite[6];
	public UISprite[]		m_uiSpriteBG	= new UISprite[6];
	public UILabel[]		m_uiLabelName	= new UILabel[6];
	public UILabel[]		m_uiLabelGameScore	= new UILabel[6];
	float[]					m_fYPoz			= new float[6];

	/// <summary>
	/// Award table widgets, also indexed by player slot; m_fAwardPoz gives the row y for each rank
	/// position, from 300 at the top down to -300.
	/// </summary>
	public GameObject[]		m_goAwardRanking		= new GameObject[6];
	public UISprite[]		m_uiSpriteAwardPlayer	= new UISprite[6];
	public UILabel[]		m_uiLabelAwardName		= new UILabel[6];
	public UILabel[]		m_uiLabelAwardGameScore	= new UILabel[6];
	public UILabel[]		m_uiLabelAwardGameBonusScore = new UILabel[6];
	public UILabel[]		m_uiLabelAwardPoint		= new UILabel[6];
	public UILabel[]		m_uiLabelAwardCoin		= new UILabel[6];
	float[]					m_fAwardPoz				= new float[6];

	/// <summary>
	/// Reward tables for points and coins by table index 0 to 5, stored only as returned by
	/// CTRAntiMemoryHack.EncryptionInt; read them through GetMultiScore and GetMultiCoin.
	/// </summary>
	int[]					m_nMultiScore	= new int[6];
	int[]					m_nMultiCoin	= new int[6];

	/// <summary>
	/// Coins won by the local player, set in ShowAwards and counted out to the common UI in
	/// DisplayAwards.
	/// </summary>
	int						m_nGetMyCoin;

	bool[]					m_bActive		= new bool[6];

	/// <summary>
	/// Per-slot player data copied from CNetworkManager.GetMultiPlayInfo; m_nSortRanking lists slot
	/// indices from highest to lowest score, with -1 in the unused trailing positions.
	/// </summary>
	MultiPlayerInfo[]		m_mpiData		= new MultiPlayerInfo[6];
	int[]					m_nSortRanking	= new int[6];

	/// <summary>
	/// When true, the PlayerProcess and MMProcess loops stop; InitMinimap clears it before they
	/// start.
	/// </summary>
	bool					m_bGameFinish;

	CGamePlayManager		m_cGPM;

	public UISprite[]		m_uiSpriteMMCharacter	= new UISprite[6];

	void Start ()
    {
		m_uiSpriteMinimapBG.alpha = 0.3f;

		// Cached for InitMyCharacter, which reads the local player's speeds from it.
		m_cGPM = GameObject.FindGameObjectWithTag("GamePlay").GetComponent<CGamePlayManager>();
		SortRanking();
    }

    void Update ()
    {
        
    }
	public void ShowInGameMulti()
	{
		// YPoz..
		m_fYPoz[0]	= 130;
		m_fYPoz[1]	= 80;
		m_fYPoz[2]	= 30;
		m_fYPoz[3]	= -20;
		m_fYPoz[4]	= -70;
		m_fYPoz[5]	= -120;

		// AwardPoz..
		m_fAwardPoz[0]	= 300;
		m_fAwardPoz[1]	= 180;
		m_fAwardPoz[2]	= 60;
		m_fAwardPoz[3]	= -60;
		m_fAwardPoz[4]	= -180;
		m_fAwardPoz[5]	= -300;

		// Index 0 is the prize for first place in a full six-player room; ShowAwards reads index 6
		// - players + rank position, so in a three-player room first place reads index 3 (2
		// points, 3 coins) and last reads index 5 (0 points, 1 coin).
		SetMultiScore(0, 10);
		SetMultiScore(1, 5);
		SetMultiScore(2, 3);
		SetMultiScore(3, 2);
		SetMultiScore(4, 1);
		SetMultiScore(5, 0);

		SetMultiCoin(0, 15);
		SetMultiCoin(1, 9);
		SetMultiCoin(2, 5);
		SetMultiCoin(3, 3);
		SetMultiCoin(4, 2);
		SetMultiCoin(5, 1);

		// m_cNM is set only here, so ShowInGameMulti must run before StartCountdown, the award
		// flow or ChangeReadyScene.
		m_cNM =GameObject.FindGameObjectWithTag("Network").GetComponent<CNetworkManager>();

		m_uiLabelCountdown.text = string.Empty;

		HideGameOver();
		HideAwards();
		HideMinimap();

		// Parks every ranking row at x 430, keeping its y; DisplayRanking slides rows in from
		// there.
		float fY = 0;

		for(int i = 0; i < m_goRanking.Length; i++)
		{
			fY = m_goRanking[i].transform.localPosition.y;
			m_goRanking[i].transform.localPosition = new Vector3((430), fY, 0);
		}
	}
	
	public void StartCountdown()
	{
		// InitMinimap must run first: it loads m_mpiData and clears the finish flag that
		// PlayerProcess checks.
		InitMinimap();

        PlayersManager();
        
		StartCoroutine("DisplayCountdown");
	}
	
	/// <summary>
	/// Each of the four passes shows one step (nCnt 3, 2, 1, then 0 as GO), scales the label up to
	/// 3 over 0.5 s, clears it after 0.8 s and resets the scale to 2, then waits 0.2 s. Play starts
	/// only on the GO pass, through CGamePlayManager.GameStart and the room state change.
	/// </summary>
	IEnumerator DisplayCountdown()
	{
		int			nCnt		= 3;

		for (int i = 0; i < 4; i++)
		{
			if (nCnt == 0)
			{
                m_uiLabelCountdown.color = new Color(1f,0f,0f);
                m_uiLabelCountdown.text = "GO";
				GameObject.FindGameObjectWithTag("GamePlay").GetComponent<CGamePlayManager>().GameStart();
				m_cNM.ChangeRoomStateGamePlaying();
			}
			else
			{
				m_uiLabelCountdown.color = new Color(1f,1f,1f);
                m_uiLabelCountdown.text = (nCnt).ToString();
			}

            m_uiLabelCountdown.transform.DOScale(3, 0.5f);
			yield return new WaitForSeconds(0.8f);

            m_uiLabelCountdown.text = string.Empty;
            m_uiLabelCountdown.transform.localScale = new Vector3(2,2,2);

			nCnt--;
			yield return new WaitForSeconds(0.2f);
		}

		// After a 3 s grace period, polls every 0.3 s until IsAllGameOver reports each active
		// player finished or gave up; the loop has no timeout.
		yield return new WaitForSeconds(3f);

		while(true)
		{
			if(IsAllGameOver())
				break;

			yield return new WaitForSeconds(0.3f);
		}

		HideMinimap();

        // The award table itself is started by StartAwards, not from this coroutine.
        m_cNM.SendAwards();
	}

	/// <summary>
	/// Copies all six slots from the network manager without touching the minimap or the finish
	/// flag.
	/// </summary>
	void InitPlayerRanking()
	{
		for(int i = 0; i < m_goRanking.Length; i++)
		{
			m_mpiData[i] = m_cNM.GetMultiPlayInfo(i);
		}
	}

	/// <summary>
	/// Refreshes score labels of active slots, re-sorts, then slides each ranked row from x 430 to
	/// 250 at its rank's y, 0.1 s apart. Rows of players who finished or gave up get a grey
	/// background, others light blue; slot 0 keeps its own background.
	/// </summary>
	IEnumerator DisplayRanking()
	{
		for (int i = 0; i < m_goRanking.Length; i++)
		{
						if(m_mpiData[i].bActive)
							m_uiLabelGameScore[i].text = GetPlayerGameScoreByIndex(i).ToString();
		}

		SortRanking();

		int	nSortIndex	= 0;
		int	nPlayerState= 0;

		for (int i = 0; i < m_goRanking.Length; i++)
		{
			nSortIndex = m_nSortRanking[i];
            if (nSortIndex < 0)
                continue;

			{
				nPlayerState = GetPlayerStateByIndex(nSortIndex);

				if(nPlayerState == CSystemConfig.MULTIPLAY_RESULT_STATE.FINISH	|| nPlayerState== CSystemConfig.MULTIPLAY_RESULT_STATE.GIVEUP)
				{
					if(nSortIndex != 0)
						m_uiSpriteBG[nSortIndex].color = TRLib.Convert.ConvertRGB2Color(114, 114, 114);
				}
				else
				{
					if(nSortIndex != 0)
						m_uiSpriteBG[nSortIndex].color = TRLib.Convert.ConvertRGB2Color(217, 244, 255);
				}
				m_goRanking[nSortIndex].transform.localPosition = new Vector3(430, m_fYPoz[i], 0);
				m_goRanking[nSortIndex].transform.DOLocalMoveX(250, 0.2f, false);	//一瞬だけ速さをつける

				yield return new WaitForSeconds(0.1f);
			}
		}

		yield return null;
	}

	/// <summary>
	/// Insertion sort of active slots by decoded score, highest first: each new slot goes before
	/// the first placed slot with a strictly lower score, so equal scores keep slot order. Example:
	/// slots 0, 1, 2 scoring 100, 300, 200 give [1, 0] after slot 1 and [1, 2, 0] after slot 2,
	/// with -1 in the rest.
	/// </summary>
	void SortRanking()
	{
		for(int k = 0; k < m_nSortRanking.Length; k++)
		{
			m_nSortRanking[k] = -1;
		}

		int		nFillIndex		= 0;
		int		nMasterRank		= 0;
		int		nMasterRankIndex= -1;

		for (int i = 0; i < m_nSortRanking.Length; i++)
		{
			if (m_mpiData[i].bActive)
			{
				m_nSortRanking[nFillIndex] = i;

				nMasterRankIndex = -1;

				for (int j = 0; j < nFillIndex; j++)
				{
					nMasterRank = m_nSortRanking[j];

					if (GetPlayerGameScoreByIndex(i) > GetPlayerGameScoreByIndex(nMasterRank))
					{
						nMasterRankIndex = j;
						m_nSortRanking[nFillIndex] = -1;

						// Shifts entries from the insertion point one place right; the position
						// being filled was reset to -1 first, so no placed slot is lost.
						for (int k = 5; k > nMasterRankIndex; k--)
						{
							m_nSortRanking[k] = m_nSortRanking[k - 1];
						}
						m_nSortRanking[nMasterRankIndex] = i;
						break;
					}
				}
				nFillIndex++;
			}
		}
	}
	
	/// <summary>
	/// Entry point for the results screen; DisplayAwards calls ShowAwards, which credits rewards,
	/// so start it once per game.
	/// </summary>
	public void StartAwards()
	{
		Debug.Log(TRLib.Time.GetDebugNowTime() + "ShowAwards");
		StartCoroutine("DisplayAwards");
	}
	
	IEnumerator DisplayAwards()
	{
		Debug.Log(TRLib.Time.GetDebugNowTime() + "DisplayAwards 01");
		
		HideGameOver();
		ShowAwards();
		
		int	nIndex		= 0;
		
		// Drops rows in from the last rank position to the first, 0.5 s apart with a sound, moving
		// each from its parked x 9999 to x 0 at its rank's y.
		for (int i = 5; i >= 0; i--)
		{
			nIndex = m_nSortRanking[i];
			
			if (nIndex < 0)
				continue;
			
			m_goAwardRanking[nIndex].transform.localPosition = new Vector3(0, m_fAwardPoz[i], 0);
			GameObject.FindGameObjectWithTag("SoundsManager").GetComponent<CSoundsManager>().PlayDropPaper();
			
			yield return new WaitForSeconds(0.5f);
		}
		
		yield return new WaitForSeconds(2f);
		
		// Counts the local coin label down in four 0.2 s steps to about 80%, 60%, 40% and 20% of
		// m_nGetMyCoin, adding each drop to the common UI, then adds the remainder after the loop.
		// With 100 coins the adds are about 20 each, and for a positive amount the total added
		// equals m_nGetMyCoin.
		float	fInterval		= 1.0f;
		int		nDisplayCoin	= 0;
		int		nGetCoin		= 0;
		int		nOldCoin		= 0;

		if(m_nGetMyCoin > 0)
			GameObject.FindGameObjectWithTag("SoundsManager").GetComponent<CSoundsManager>().PlayManyCoins();

		nOldCoin = m_nGetMyCoin;

		for (int i = 0; i < 4; i++)
		{
			fInterval -= 0.2f;
			nDisplayCoin = (int)(m_nGetMyCoin * fInterval);
			nGetCoin = nOldCoin - nDisplayCoin;

			if (nGetCoin > 0)
			{
				nOldCoin = nDisplayCoin;
				GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CCommonUIManager>().AddCoin(nGetCoin);
			}

			m_uiLabelAwardCoin[0].text = nDisplayCoin.ToString();
			
			yield return new WaitForSeconds(0.2f);
		}

		nGetCoin = nDisplayCoin;

		if (nGetCoin > 0)
			GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CCommonUIManager>().AddCoin(nGetCoin);
		// The label ends at 0 once all coins have been moved over.
		m_uiLabelAwardCoin[0].text = "0";
		
		yield return new WaitForSeconds(5f);
		
		Debug.Log(TRLib.Time.GetDebugNowTime() + "DisplayAwards 02");
		ChangeReadyScene();
	}
	
	/// <summary>
	/// Resets the network player list, tells the room it is waiting, and returns to the multiplayer
	/// room in the READY scene.
	/// </summary>
	public void ChangeReadyScene()
	{
		m_cNM.InitGamePlayer();
		m_cNM.SendRoomWaiting();
		GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CPopupManager>().ShowMultiRoom();
		GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CScenesManager>().ChangeScene(CSystemConfig.STATE.READY, 0);
	}
	
	/// <summary>
	/// Shows the game-over panel with the localized SystemMsg0022 text.
	/// </summary>
	public void	ShowGameOver()
	{
		if(!m_goGameOver.activeSelf)
		{
			m_goGameOver.SetActive(true);
		}
		
		m_uiLabelGameOverMsg.text = CLanguageManager.GetLanguage("SystemMsg0022");
	}
	
	public void	HideGameOver()
	{
		if(m_goGameOver.activeSelf)
		{
			m_goGameOver.SetActive(false);
		}
	}
	
	/// <summary>
	/// Builds the award table without animating it: parks ranking rows at x 430, re-sorts, hides
	/// every award row, then fills each ranked player's row and parks it at x 9999 for
	/// DisplayAwards to drop in.
	/// </summary>
	public void	ShowAwards()
	{
		float	fY	= 0;

		for (int i = 0; i < m_goRanking.Length; i++)
		{
			fY = m_goRanking[i].transform.localPosition.y;
			m_goRanking[i].transform.localPosition = new Vector3((430), fY, 0);
		}
		
		SortRanking();
		
		if(!m_goAward.activeSelf)
		{
			m_goAward.SetActive(true);
		}
		
		for (int i = 0; i < m_goRanking.Length; i++)
		{
			if(m_goAwardRanking[i].activeSelf)
			{
				m_goAwardRanking[i].SetActive(false);
			}
		}
		
		int	nIndex			= 0;
		string	strFName;
		int	nPlayerRank		= 0;
		int	nBonusScore		= 0;
		int	nGetPoint		= 0;
		int	nGetCoin		= 0;
		
		// The first pass counts active players and sums each one's score / 5000, truncated, into a
		// coin bonus every scoring player gets; scores 12000, 7000 and 3000 give 2 + 1 + 0 = 3.
		for (int i = 0; i < m_nSortRanking.Length; i++)
		{
			nIndex = m_nSortRanking[i];
			
			if (nIndex >= 0)
			{
				nPlayerRank ++;
				nBonusScore += (int)(GetPlayerGameScoreByIndex(nIndex) / 5000f);
			}
		}
		
		for (int i = 0; i < m_nSortRanking.Length; i++)
		{
			nIndex = m_nSortRanking[i];
			
			if (nIndex >= 0)
			{
				if(!m_goAwardRanking[nIndex].activeSelf)
				{
					m_goAwardRanking[nIndex].SetActive(true);
				}
				
				m_goAwardRanking[nIndex].transform.localPosition = new Vector3(9999, 0, 0);
				
				// Character 7 gives the sprite name sprite_cutin_0007.
				strFName = "sprite_cutin_" + m_mpiData[nIndex].nCharacter.ToString("0000");
				m_uiSpriteAwardPlayer[nIndex].spriteName = strFName;
				
				m_uiLabelAwardName[nIndex].text = m_mpiData[nIndex].strName;
				m_uiLabelAwardGameScore[nIndex].text = GetPlayerGameScoreByIndex(nIndex).ToString();
				// The bonus is shown apart from the rest: a total of 900 with 200 bonus reads (
				// 700 + 200 ).
				int nGameScore =  GetPlayerGameScoreByIndex(nIndex) - m_mpiData[nIndex].nGameBonusScore;
				m_uiLabelAwardGameBonusScore[nIndex].text = "( " + nGameScore.ToString() + " + " + m_mpiData[nIndex].nGameBonusScore.ToString() + " )";
				// A zero score earns nothing, not even the shared coin bonus.
				if (GetPlayerGameScoreByIndex(nIndex) == 0)
				{
					nGetPoint = 0;
					nGetCoin = 0;
				}
				else
				{
					// The table index is 6 minus the player count plus the rank position; see the
					// reward tables in ShowInGameMulti.
					nGetPoint = GetMultiScore(6 - nPlayerRank + i);
					nGetCoin = GetMultiCoin(6 - nPlayerRank + i) + nBonusScore;
				}
				m_uiLabelAwardPoint[nIndex].text = nGetPoint.ToString() + " Pt";
				m_uiLabelAwardCoin[nIndex].text = nGetCoin.ToString();
				
				// Only slot 0 is credited: points go to CUserInfo and the network at once, coins
				// are stored for DisplayAwards. Each call of ShowAwards credits the points again.
				if (nIndex == 0)
				{
					m_nGetMyCoin = nGetCoin;
					CUserInfo.AddMultiScore(nGetPoint);
					m_cNM.SendAddScore(nGetPoint);
				}
			}
		}
	}
	
	/// <summary>
	/// Hides award rows before the panel, and does nothing if the panel is already hidden.
	/// </summary>
	public void	HideAwards()
	{
		if(m_goAward.activeSelf)
		{
			for (int i = 0; i < m_goRanking.Length; i++)
			{
				if(m_goAwardRanking[i].activeSelf)
				{
					m_goAwardRanking[i].SetActive(false);
				}
			}
			
			m_goAward.SetActive(false);
		}
	}
	
	public void	PlayersManager()
	{
		StartCoroutine("PlayerProcess");
	}

	/// <summary>
	/// Slot 0 gets its speeds from CGamePlayManager through InitMyCharacter; other active slots
	/// keep the speeds loaded from the network and only have their score and motion reset.
	/// </summary>
	public void	InitCharacters()
	{
		for(int i = 0; i < 6; i++)
		{
			if(i == 0)
			{
				InitMyCharacter();
				continue;
			}

			if (m_mpiData[i].bActive == false)
				continue;
			
			SetPlayerGameScoreByIndex(i, 0);
			m_mpiData[i].nGameBonusScore = 0;
			m_mpiData[i].nGameState			= CSystemConfig.GAME_STATE_CHANGE.NONE;
			m_mpiData[i].bGameBoost			= false;
			m_mpiData[i].fGameAcceleration	= 0;
			m_mpiData[i].fGameDistance		= 0;
		}
	}
	
	public void 	InitMyCharacter()
	{
		SettingGamePlayer(0, m_cGPM.GetMaxSpeed(), m_cGPM.GetGoSpeed(), m_cGPM.GetBoostSpeed());
	}
	
	/// <summary>
	/// Resets motion and sets speeds for one slot; the score is left as it is.
	/// </summary>
	public void	SettingGamePlayer(int nIndex, float fMaxSpeed, float fGoSpeed, float fBoostSpeed)
	{
		m_mpiData[nIndex].nGameBonusScore = 0;
		m_mpiData[nIndex].nGameState		= CSystemConfig.GAME_STATE_CHANGE.NONE;
		m_mpiData[nIndex].bGameBoost		= false;
		m_mpiData[nIndex].fGameAcceleration	= 0;
		m_mpiData[nIndex].fGameMaxSpeed		= fMaxSpeed;
		m_mpiData[nIndex].fGameGoSpeed		= fGoSpeed;
		m_mpiData[nIndex].fGameBoostSpeed	= fBoostSpeed;
		m_mpiData[nIndex].fGameDistance		= 0;
	}
	
	IEnumerator PlayerProcess()
	{
		InitCharacters();

		for(int i = 0; i < 6 ; i++)
		{
			if(m_mpiData[i].bActive)
			{
				Debug.Log("Player Index : " + i + "MaxSpeed : " + m_mpiData[i].fGameMaxSpeed + ", GoSpeed : " + m_mpiData[i].fGameGoSpeed + ", BoostSpeed : " + m_mpiData[i].fGameBoostSpeed);
			}
		}

		// Runs once per physics step until the finish flag is set, but integrates with
		// Time.deltaTime.
		while (true)
		{
			if(IsGameFinish())
				break;

			float		fDeltaTime		= Time.deltaTime;
			
			for (int i = 0; i < 6; i++)
			{
				if (m_mpiData[i].bActive == false)
					continue;

				// Slots in NONE are skipped entirely, so their distance does not grow even while
				// boosting.
				if(m_mpiData[i].nGameState == CSystemConfig.GAME_STATE_CHANGE.NONE)
					continue;

				// GO ramps speed up by fGameGoSpeed per second and clamps it on the tick after it
				// reaches fGameMaxSpeed, moving to STAY_MAX; with max 10, go speed 20 and 0.02 s
				// steps that takes about half a second. STOP ramps down at the same rate to 0,
				// then goes back to NONE.
				if(m_mpiData[i].nGameState == CSystemConfig.GAME_STATE_CHANGE.GO)
				{
					if (m_mpiData[i].fGameAcceleration < m_mpiData[i].fGameMaxSpeed)
					{
						m_mpiData[i].fGameAcceleration += fDeltaTime * m_mpiData[i].fGameGoSpeed;
					}
					else
					{
						m_mpiData[i].fGameAcceleration = m_mpiData[i].fGameMaxSpeed;
						m_mpiData[i].nGameState = CSystemConfig.GAME_STATE_CHANGE.STAY_MAX;
					}
				}
				else if (m_mpiData[i].nGameState == CSystemConfig.GAME_STATE_CHANGE.STOP)
				{
					if (m_mpiData[i].fGameAcceleration > 0)
					{
						m_mpiData[i].fGameAcceleration -= fDeltaTime * m_mpiData[i].fGameGoSpeed;
					}
					else
					{
						m_mpiData[i].fGameAcceleration = 0.0f;
						m_mpiData[i].nGameState = CSystemConfig.GAME_STATE_CHANGE.NONE;
					}
				}
				
				// Boost overrides any ramped speed with fGameBoostSpeed on every tick;
				// PlayerBoost(false) zeroes it.
				if(m_mpiData[i].bGameBoost)
				{
					m_mpiData[i].fGameAcceleration = m_mpiData[i].fGameBoostSpeed;
				}
				
				// States other than NONE, GO and STOP, such as STAY_MAX, keep their speed and
				// still advance distance.
				m_mpiData[i].fGameDistance +=  m_mpiData[i].fGameAcceleration * fDeltaTime;
			}
			
			yield return new WaitForFixedUpdate();
		}
	}

	/// <summary>
	/// Reloads every slot from the network, clears the finish flag and starts MMProcess; slot 0's
	/// icon uses the character from CUserInfo, and inactive slots' icons are made transparent.
	/// </summary>
	public void	InitMinimap()
	{
		for(int i = 0; i < 6; i++)
		{
			m_mpiData[i] = m_cNM.GetMultiPlayInfo(i);
			Debug.Log("InitMiniMap[" + i + "] MaxSpeed : " + m_mpiData[i].fGameMaxSpeed);
		}

		SetGameFinish(false);

			ShowMinimap();

		// The distance line starts at the origin; MMProcess moves it from here.
		m_goMMDistance.transform.localPosition = new Vector3(0f, 0f, 0f);

		string			strFName	= "sprite_cutin_" + CUserInfo.GetUsingCharacter().ToString("0000");
		m_uiSpriteMMCharacter[0].spriteName = strFName;

		for (int i = 1; i < 6; i++)
		{
			if (m_mpiData[i].bActive)
			{
				strFName = "sprite_cutin_" + m_mpiData[i].nCharacter.ToString("0000");
				m_uiSpriteMMCharacter[i].spriteName = strFName;

				Vector3		vec		= m_uiSpriteMMCharacter[i].transform.localPosition;
				vec.y = 0;
				m_uiSpriteMMCharacter[i].transform.localPosition = vec;
				m_uiSpriteMMCharacter[i].alpha = 1;
			}
			else
			{
				m_uiSpriteMMCharacter[i].alpha = 0;
			}
		}

		MiniMapProcess();
	}

	public void	MiniMapProcess()
	{
		StartCoroutine("MMProcess");
	}

	/// <summary>
	/// Each frame, moves the distance line down by the local player's distance and sets each active
	/// opponent's icon y to its own distance. Rank is 1 plus the number of active opponents
	/// strictly farther ahead, so ties favour the local player.
	/// </summary>
	IEnumerator MMProcess()
	{
		while (true)
		{
			if (IsGameFinish())
				break;

			int				nRank= 1;

			for (int i = 0; i < 6; i++)
			{
				if (i == 0)
				{
					Vector3 vecMiniMapLine = m_goMMDistance.transform.localPosition;
					vecMiniMapLine.y = -m_mpiData[ 0 ].fGameDistance;
					m_goMMDistance.transform.localPosition = vecMiniMapLine;
				}
				else
				{

					if(m_mpiData[i].bActive)
					{
						Vector3 vecMiniMapLine = m_uiSpriteMMCharacter[i].transform.localPosition;
						vecMiniMapLine.y = m_mpiData[i].fGameDistance;
						m_uiSpriteMMCharacter[i].transform.localPosition = vecMiniMapLine;

						if(m_mpiData[i].fGameDistance > m_mpiData[0].fGameDistance)
							nRank ++;
					}
				}
			}

			// Ranks 1 to 3 get their own colour and size; 4 to 6 share grey, size 25 and the th
			// suffix, as in 5th.
			switch (nRank)
			{
			case 1:
				m_uiLabelRank.color			= TRLib.Convert.ConvertRGB2Color(17, 153, 238);
				m_uiLabelRank.fontSize		= 40;
				m_uiLabelRank.text			= "1st";
				break;
				
			case 2:
				m_uiLabelRank.color			= TRLib.Convert.ConvertRGB2Color(204, 0, 0);
				m_uiLabelRank.fontSize		= 35;
				m_uiLabelRank.text			= "2nd";
				break;

			case 3:
				m_uiLabelRank.color			= TRLib.Convert.ConvertRGB2Color(119, 58, 164);
				m_uiLabelRank.fontSize		= 30;
				m_uiLabelRank.text			= "3rd";
                break;

            default:
				m_uiLabelRank.color			= TRLib.Convert.ConvertRGB2Color(131, 131, 131);
				m_uiLabelRank.fontSize		= 25;
				m_uiLabelRank.text			= nRank.ToString() + "th";
				break;
			}


			yield return new WaitForEndOfFrame();
		}
	}
	public void	ShowMinimap()
	{
		if(!m_goMiniMap.activeSelf)
		{
			m_goMiniMap.SetActive(true);
		}
	}
	
	public void	HideMinimap()
	{
		if(m_goMiniMap.activeSelf)
		{
			m_goMiniMap.SetActive(false);
		}
	}
	
	/// <summary>
	/// True when each active slot is FINISH or GIVEUP, and also when no slot is active.
	/// </summary>
	public bool IsAllGameOver()
	{
		for (int i = 0; i < m_mpiData.Length; i++)
		{
			if (m_mpiData[i].bActive == false)
				continue;
			
			if (m_mpiData[i].nState == CSystemConfig.MULTIPLAY_RESULT_STATE.FINISH	|| m_mpiData[i].nState == CSystemConfig.MULTIPLAY_RESULT_STATE.GIVEUP)
				continue;
			else
				return false;
		}
		
		return true;
	}

	/// <summary>
	/// Returns -1 for an out-of-range index, so such a slot ranks below any non-negative score.
	/// </summary>
	public int GetPlayerGameScoreByIndex(int nIndex)
	{
		if(nIndex < 0 || nIndex >= m_mpiData.Length)
		{
			Debug.Log(TRLib.Time.GetDebugNowTime() + "[Warring] GetPlayerGameScoreByIndex Index Over - Index : " + nIndex);
			return -1;
		}

		return CTRAntiMemoryHack.DecryptionInt(m_mpiData[nIndex].nGameScore);
	}

	public void SetPlayerGameScoreByID(int nID, int nGameScore)
	{
		// Unknown IDs are ignored.
		int index = GetPlayerIndex(nID);
		if(index < 0)
			return;
		SetPlayerGameScoreByIndex(index, nGameScore);
	}

	public void SetPlayerGameScoreByIndex(int nIndex, int nGameScore)
	{
		if(nIndex < 0 || nIndex >= m_mpiData.Length)
		{
			Debug.Log(TRLib.Time.GetDebugNowTime() + "[Warring] SetPlayerGameScreByIndex Index Over - Index : " + nIndex);
			return;
		}
		m_mpiData[nIndex].nGameScore = CTRAntiMemoryHack.EncryptionInt(nGameScore);	
	}

	public int GetPlayerStateByIndex(int nIndex)
	{
		if(nIndex < 0 || nIndex >= m_mpiData.Length)
		{
			Debug.Log(TRLib.Time.GetDebugNowTime() + "[Warring] GetPlayerStateByIndex Index Over - Index : " + nIndex);
			return -1;
		}
		
		return m_mpiData[nIndex].nState;
	}

	public void	SetPlayerStateByID(int nID, int nState, int nScore = 0, int nBonusScore = 0)
	{
		int index = GetPlayerIndex(nID);
		if(index < 0)
			return;

		// Only FINISH stores the final score and bonus, before the state changes; other states
		// leave the score as is.
		if(nState == CSystemConfig.MULTIPLAY_RESULT_STATE.FINISH)
		{
			SetPlayerGameScoreByIndex(index, nScore);
			m_mpiData[index].nGameBonusScore = nBonusScore;
		}

		SetPlayerStateByIndex(index, nState);
	}

	public void SetPlayerStateByIndex(int nIndex, int nState)
	{
		if(nIndex < 0 || nIndex >= m_mpiData.Length)
		{
			return;
		}
		
		m_mpiData[nIndex].nState = nState;	
	}

	/// <summary>
	/// Linear search returning the first slot with that ID, or -1.
	/// </summary>
	public int GetPlayerIndex(int nID)
	{
		int nIndex = -1;

		for(int i = 0; i < m_mpiData.Length; i++)
		{
			if(m_mpiData[i].nID == nID)
			{
				nIndex = i;
				break;
			}
		}

		return nIndex;
	}

	//========================================================================================
	//		MultiScore Setting.
	//========================================================================================
	public void SetMultiScore(int nIndex, int nScore)
	{
		// An index outside 0 to 5 throws, here and in the other three table accessors.
		m_nMultiScore[nIndex] = CTRAntiMemoryHack.EncryptionInt(nScore);
	}
	
	public int GetMultiScore(int nIndex)
	{
		return CTRAntiMemoryHack.DecryptionInt(m_nMultiScore[nIndex]);
	}

	//========================================================================================
	//		MultiCoin Setting.
	//========================================================================================
	public void SetMultiCoin(int nIndex, int nCoin)
	{
		m_nMultiCoin[nIndex] = CTRAntiMemoryHack.EncryptionInt(nCoin);
	}
	
	public int GetMultiCoin(int nIndex)
	{
		return CTRAntiMemoryHack.DecryptionInt(m_nMultiCoin[nIndex]);
	}

	//========================================================================================
	//		Game Finish.
	//========================================================================================
	public void SetGameFinish(bool bFinish)
	{
		m_bGameFinish = bFinish;
	}

	public bool IsGameFinish()
	{
		return m_bGameFinish;
	}

	public void SetGameState(int nUserIndex, int nState)
	{
		// No bounds check here or in PlayerDead and PlayerBoost; PlayerProcess picks up the new
		// state on its next tick.
		m_mpiData[nUserIndex].nGameState = nState;
	}
	
	public void PlayerDead(int nUserIndex, int nDistance)
	{
		// NONE makes PlayerProcess stop advancing this slot; its speed value is left as it was.
		m_mpiData[nUserIndex].nGameState = CSystemConfig.GAME_STATE_CHANGE.NONE;
	}
	
	public void PlayerBoost(int nUserIndex, bool bBoost)
	{
		m_mpiData[nUserIndex].bGameBoost = bBoost;

		// Turning boost off also drops speed to 0 and state to NONE, so the player stays still
		// until a new GO.
		if (!bBoost)
		{
			m_mpiData[nUserIndex].fGameAcceleration = 0;
			m_mpiData[nUserIndex].nGameState = CSystemConfig.GAME_STATE_CHANGE.NONE;
		}
	}
}
