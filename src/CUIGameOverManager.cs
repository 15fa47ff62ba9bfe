/*
 * Runs the game-over screen. Show hides the result widgets, copies a region of the rendered frame
 * into m_texFinish, waits a second, and then goes one of two ways: it animates a newspaper card
 * built from that capture, or it goes straight to SettingGameOver. SettingGameOver restores the
 * widgets, fills the score, tip and ad-button text, and records play counts and achievements.
 * OnClickShare reuses the same newspaper as the share image and uses m_bInitNewspaper to fill it
 * only if Show's path did not. Coin rewards from ads or shares go through AddCoin, which animates
 * the counter and refreshes the ad button.
 */
using UnityEngine;
using System.Collections;

public class CUIGameOverManager : MonoBehaviour
{
	public	UILabel	m_uiScore = null;
	public	UILabel	m_uiBest = null;
	public	UILabel	m_uiCoin = null;

	public	GameObject	m_goTipMain = null;
	public	UILabel		m_uiTipMain = null;
	public	GameObject	m_goTipBubble = null;

	public	UILabel		m_uiLabelAds = null;
	public	GameObject	m_goBtnGacha = null;
	public	UILabel		m_uiLabelGacha = null;
	public	GameObject	m_goBtnAds = null;
	public	GameObject	m_goBtnLeaderboard = null;
	public	GameObject	m_goBtnAchievement = null;

	public	GameObject	m_goNewspaper = null;
	/// <summary>
	/// SetNewspaper writes indices 0 to 4, so at least five labels must be assigned; Start also
	/// sets the font on every entry.
	/// </summary>
	public	UILabel[]	m_uiLabelNewspager = new UILabel[5];
	public	UITexture	m_uiTexCapture = null;

	public	GameObject	m_goButtons = null;
	public	GameObject	m_goScores = null;
	public	GameObject	m_goMsg = null;
	public	GameObject	m_goPain = null;
	public	GameObject	m_goPunishment = null;

	public	UISprite	m_uiSpritePain = null;
	public	UISprite	m_uiSpritePunishment = null;
	public	UISprite	m_uiSpriteNewspaper = null;
	public	UISprite	m_uiSpriteNewspaperAds = null;
	public	UILabel		m_uiLabelCoin = null;
	public	UISprite	m_uiSpriteCoin = null;

	/// <summary>
	/// ShowDisplay deactivates entries 0 and 1, so both must be assigned.
	/// </summary>
	public	GameObject[]	m_goTipReward = new GameObject[2];
	public	GameObject		m_goTipFBRewardBubble = null;
	public	GameObject		m_goTipTWRewardBubble = null;

	/// <summary>
	/// Show resets this to false, SetNewspaper sets it to true, and OnClickShare reads it to skip
	/// refilling the newspaper.
	/// </summary>
	private	bool		m_bInitNewspaper = false;
	/// <summary>
	/// Direction of the tip pulse in Update: 0 grows the scale, 1 shrinks it.
	/// </summary>
	private	int			m_nBoundingDirection = 0;
	/// <summary>
	/// Used as a scale change per second, so going from 0.95 to 1.05 takes about 0.1 / 0.2 = 0.5
	/// seconds.
	/// </summary>
	private	float		m_fBoundingTime = 0.2f;
	/// <summary>
	/// Holds the latest capture; ShowDisplay destroys the previous texture before replacing it.
	/// </summary>
	private	Texture2D	m_texFinish = null;

	void Start()
	{
		m_uiTipMain.trueTypeFont = GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CFontsManager>().GetLocalizingFont();
		m_uiLabelAds.trueTypeFont = GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CFontsManager>().GetLocalizingFont();
		m_uiLabelGacha.trueTypeFont = GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CFontsManager>().GetLocalizingFont();

		for ( int i = 0; i < m_uiLabelNewspager.Length; i++ )
		{
			m_uiLabelNewspager[i].trueTypeFont = GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CFontsManager>().GetLocalizingFont();
		}

		if ( m_goNewspaper.activeSelf )
		{
			m_goNewspaper.SetActive(false);
		}

		// Places the panel at its parent's origin; SettingGameOver repeats this after each game.
		this.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
	}

	/// <summary>
	/// Pulses the main tip, and the bubble while it is active, between roughly 0.95 and 1.05. The
	/// bounds are checked after the step, so the scale can overshoot by one frame's step; for
	/// example 1.049 plus 0.0032 gives 1.0522 before the direction flips.
	/// </summary>
	void Update()
	{
		float		fDelta = Time.deltaTime;
		float		fScale = m_goTipMain.transform.localScale.x;

		if ( m_nBoundingDirection == 0 )
		{
			fScale += fDelta * m_fBoundingTime;
		}
		else
		{
			fScale -= fDelta * m_fBoundingTime;
		}

		m_goTipMain.transform.localScale = new Vector3(fScale, fScale, fScale);
		if ( m_goTipBubble.activeSelf )
		{
			m_goTipBubble.transform.localScale = new Vector3(fScale, fScale, fScale);
		}

		if ( fScale >= 1.05f )
		{
			m_nBoundingDirection = 1;
		}
		else if ( fScale <= 0.95f )
		{
			m_nBoundingDirection = 0;
		}
	}

	/// <summary>
	/// Only nOption 1 selects the newspaper; any other value skips straight to the results after
	/// the capture.
	/// </summary>
	public void Show(int nOption = 0)
	{
		m_bInitNewspaper = false;

		bool	bNewspaper = false;

		if ( nOption == 1 )
		{
			bNewspaper = true;
		}

		StartCoroutine(ShowDisplay(bNewspaper));
	}

	IEnumerator ShowDisplay(bool bNewspaper)
	{
		// The results, cartoon and reward tips are hidden before the end-of-frame waits, so the
		// frame read below no longer shows them.
		if ( m_goButtons.activeSelf )
		{
			m_goButtons.SetActive(false);
		}
		if ( m_goMsg.activeSelf )
		{
			m_goMsg.SetActive(false);
		}
		if ( m_goScores.activeSelf )
		{
			m_goScores.SetActive(false);
		}

		HideGameOverCartoon();
		for ( int i = 0; i < 2; i++ )
		{
			if ( m_goTipReward[i].activeSelf )
			{
				m_goTipReward[i].SetActive(false);
			}
		}

		// ReadPixels reads from the frame that was just rendered, so it must run after an
		// end-of-frame wait.
		yield return new WaitForEndOfFrame();

		int		width = Screen.width;
		int		height = Screen.height;
		yield return new WaitForEndOfFrame();

		// The capture rectangle is given in a 640x1136 layout and scaled to the real screen with
		// integer maths. On a 1080x1920 screen x1 = 118, x2 = 624, y1 = 309 and y2 = 985, which
		// gives a 506x676 texture.
		int		x1 = 70;
		int		x2 = 370;
		int		y1 = 183;
		int		y2 = 583;

		x1 = x1 * width / 640;
		x2 = x2 * width / 640;
		y1 = y1 * height / 1136;
		y2 = y2 * height / 1136;

		width = x2 - x1;
		height = y2 - y1;

		Texture2D	texture = new Texture2D(width, height, TextureFormat.RGB24, true);
		// The final true recalculates mipmaps after the copy; Apply then uploads the pixels.
		texture.ReadPixels(new Rect(x1, y1, width, height), 0, 0, true);
		texture.Apply();

		if ( m_texFinish != null )
		{
			Destroy(m_texFinish);
		}
		m_texFinish = texture;

		yield return new WaitForSeconds(1f);

		if ( bNewspaper )
		{
			// Started by name, so it can also be stopped by that name.
			StartCoroutine("ShowNewspaper");
		}
		else
		{
			SettingGameOver();
		}
	}

	/// <summary>
	/// Shows the newspaper tilted 20 degrees and shrinks it from 1 to 0.5 at 1.2 per second, which
	/// takes about 0.42 seconds. It then plays the drop sound, snaps the scale to exactly 0.5,
	/// holds it for two seconds, hides it and opens the results.
	/// </summary>
	IEnumerator ShowNewspaper()
	{
		if ( !m_goNewspaper.activeSelf )
		{
			m_goNewspaper.SetActive(true);
		}

		SetNewspaper();

		m_goNewspaper.transform.localPosition = new Vector3(0f, 0f, 0f);
		m_goNewspaper.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 20f));

		float	fTotalDeltaTime = 0f;
		float	fScale = 0f;

		while ( true )
		{
			fTotalDeltaTime += Time.deltaTime;

			fScale = 1f - (float)(fTotalDeltaTime * 1.2);
			if ( fScale <= 0.5f )
			{
				break;
			}

			m_goNewspaper.transform.localScale = new Vector3(fScale, fScale, 1f);
			yield return new WaitForEndOfFrame();
		}

		GameObject.FindGameObjectWithTag("SoundsManager").GetComponent<CSoundsManager>().PlayDropPaper();
		m_goNewspaper.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
		yield return new WaitForSeconds(2f);			// view time

		m_goNewspaper.SetActive(false);

		SettingGameOver();
	}

	/// <summary>
	/// Public, so the results can also be opened without going through Show's capture path.
	/// </summary>
	public	void	SettingGameOver()
	{
		if ( Config.IsIndia() )
		{
			GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CAdsManager>().ShowInterAd();
		}

		// The returned total drives the play-count achievements at the end of this method.
		int		nTotalPlayCnt = CSystemConfig.AddTotalPlayCnt();

		if ( !m_goButtons.activeSelf )
		{
			m_goButtons.SetActive(true);
		}
		if ( !m_goMsg.activeSelf )
		{
			m_goMsg.SetActive(true);
		}
		if ( !m_goScores.activeSelf )
		{
			m_goScores.SetActive(true);
		}

		ShowGameOverCartoon();


		m_uiScore.text = CUserInfo.GetScore().ToString();
		// Each level reads its own best-score source; a level other than these three leaves the
		// previous text in m_uiBest.
		if ( CUserInfo.GetGameLevel() == (int)CSystemConfig.EGAMELEVEL.EASY )		// easy
		{
			m_uiBest.text = CUserInfo.GetBestScoreEasy().ToString();
		}
		else if ( CUserInfo.GetGameLevel() == (int)CSystemConfig.EGAMELEVEL.NORMAL )		// normal
		{
			m_uiBest.text = CSystemConfig.GetBestScore().ToString();
		}
		else if ( CUserInfo.GetGameLevel() == (int)CSystemConfig.EGAMELEVEL.ARCADE )		// arcade
		{
			m_uiBest.text = CUserInfo.GetBestScoreArcade().ToString();
		}

		DisplayTip();
		UpdateWatchAds();
		m_uiLabelGacha.text = CLanguageManager.GetLanguage("Btn_Gacha");

		this.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

		// Today's count modulo 14 is 0 at 0, 14, 28 and so on, so the review notice appears on
		// those counts while the review stat is 0.
		if ( CUserInfo.GetReviewStat() == 0 && CSystemConfig.GetTodayPlayCnt() % 14 == 0 )
		{
			GameObject.FindGameObjectWithTag("UIPopupCartoonNotice").GetComponent<CUICartoonNoticeManager>().Show((int)CSystemConfig.CARTOON_NOTICE.REVIEW);
		}

		// Only easy and normal add achievement progress here; arcade adds none.
		if ( CUserInfo.GetGameLevel() == (int)CSystemConfig.EGAMELEVEL.EASY )
		{
			CAchievementsInfo.AddAchievementValue((int)CSystemConfig.EACHIEVEMENT.MON_EASY, 1);
			CAchievementsInfo.AddAchievementValue((int)CSystemConfig.EACHIEVEMENT.SCORE_EASY, CUserInfo.GetScore());
		}
		else if ( CUserInfo.GetGameLevel() == (int)CSystemConfig.EGAMELEVEL.NORMAL )
		{
			CAchievementsInfo.AddAchievementValue((int)CSystemConfig.EACHIEVEMENT.MON_NORMAL, 1);
			CAchievementsInfo.AddAchievementValue((int)CSystemConfig.EACHIEVEMENT.SCORE_NORMAL, CUserInfo.GetScore());
		}

		// The else-if chain reports only the highest milestone reached; at 150 plays only the
		// 100-play achievement is reported.
		if ( nTotalPlayCnt >= 1000 )
		{
			GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CSocialManager>().ReportAchievement((int)CSystemConfig.EACHIEVEMENT.REACH_1000PLAYCNT, 100);
		}
		else if ( nTotalPlayCnt >= 100 )
		{
			GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CSocialManager>().ReportAchievement((int)CSystemConfig.EACHIEVEMENT.REACH_100PLAYCNT, 100);
		}
		else if ( nTotalPlayCnt >= 10 )
		{
			GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CSocialManager>().ReportAchievement((int)CSystemConfig.EACHIEVEMENT.REACH_10PLAYCNT, 100);
		}
	}

	/// <summary>
	/// The button text depends on whether the free gift is still unclaimed and on the result-ads
	/// count. Once the free gift has been used, counts 4, 9, 14 and so on get GetAdsPrice(true),
	/// and the others get GetAdsPrice(false). The text is written only while the ad button is
	/// active. During the cooldown the countdown coroutine takes over instead.
	/// </summary>
	private	void	UpdateWatchAds()
	{
		string	strLabelAds = "";
		long	lNowTicks = System.DateTime.UtcNow.Ticks;
		long	lNextTicks = CUserInfo.GetNextAdsTime();

		if ( lNowTicks > lNextTicks )
		{
			if ( !CUserInfo.IsFreeGift() )
			{
				strLabelAds = CLanguageManager.GetLanguage("Btn_Ads_000") + Config.GetAdsPrice(true) + "\nCoins";
			}
			else
			{
				int	nAdsCnt = CUserInfo.GetResultAdsCnt();

				if ( (nAdsCnt % 5) == 4 )
				{
					strLabelAds = CLanguageManager.GetLanguage("Btn_Ads_001") + Config.GetAdsPrice(true) + "\nCoins";
				}
				else
				{
					strLabelAds = CLanguageManager.GetLanguage("Btn_Ads_001") + Config.GetAdsPrice(false) + "\nCoins";
				}
			}

			if ( m_goBtnAds.activeSelf )
			{
				m_uiLabelAds.text = strLabelAds;
			}
		}
		else
		{
			StartCoroutine("UpdateRemainTimeAds");
		}
	}

	/// <summary>
	/// Refreshes a "mm : ss" countdown once a second until the next ad time has passed, then calls
	/// UpdateWatchAds, which now takes the price branch.
	/// </summary>
	private	IEnumerator UpdateRemainTimeAds()
	{
		long		lNowTicks = 0;
		long		lNextTicks = 0;

		long		lRemainTicks = 0;
		int			nSeconds = 0;
		int			nMinutes = 0;

		while ( true )
		{
			lNowTicks = System.DateTime.UtcNow.Ticks;
			lNextTicks = CUserInfo.GetNextAdsTime();

			lRemainTicks = lNextTicks - lNowTicks;
			if ( lRemainTicks < 0 )
			{
				break;
			}

			nMinutes = TRLib.Convert.Ticks2Minute(lRemainTicks);
			nSeconds = TRLib.Convert.Ticks2Second(lRemainTicks);

			string	strAds = CLanguageManager.GetLanguage("Btn_Ads_002") + nMinutes.ToString("00") + " : " + nSeconds.ToString("00");

			if ( m_goBtnAds.activeSelf )
			{
				m_uiLabelAds.text = strAds;
			}

			yield return new WaitForSeconds(1f);
		}

		UpdateWatchAds();
	}

	/// <summary>
	/// Builds its resource keys from padded numbers: character 7 gives "sprite_cutin_0007" and
	/// "charactername_0007", and level 2 gives "ModeTitle02". Korean selects its own ad sprite.
	/// </summary>
	private	void	SetNewspaper()
	{
		string	strName;
		int		nCharIdx = GameObject.FindGameObjectWithTag("GamePlay").GetComponent<CGamePlayManager>().GetPlayCharacterIdx();

		m_uiTexCapture.mainTexture = m_texFinish;

		if ( CUserInfo.IsExperience() )
		{
			strName = "sprite_cutin_" + nCharIdx.ToString("0000");
		}
		else
		{
			strName = "sprite_cutin_" + nCharIdx.ToString("0000");
		}

		m_uiSpriteNewspaper.spriteName = strName;

		strName = "charactername_" + nCharIdx.ToString("0000");
		m_uiLabelNewspager[0].text = CLanguageManager.GetLanguage(strName) + ",";
		m_uiLabelNewspager[1].text = CUserInfo.GetScore().ToString() + CLanguageManager.GetLanguage("Newspaper_000");
		m_uiLabelNewspager[2].text = CLanguageManager.GetLanguage("Newspaper_001");
		m_uiLabelNewspager[3].text = CLanguageManager.GetLanguage("Newspaper_002") + CLanguageManager.GetLanguage(strName);
		strName = "ModeTitle" + CUserInfo.GetGameLevel().ToString("00");
		m_uiLabelNewspager[4].text = CLanguageManager.GetLanguage(strName);
		if ( CLanguageManager.GetGameLanguage() == (int)CLanguageManager.LANGUAGE.KOREAN )
		{
			m_uiSpriteNewspaperAds.spriteName = "sprite_newspager_ads_kr";
		}
		else
		{
			m_uiSpriteNewspaperAds.spriteName = "sprite_newspager_ads";
		}

		m_bInitNewspaper = true;
	}

	/// <summary>
	/// The first press while the free gift is unclaimed grants GetAdsPrice(true) coins at once
	/// without a video and advances the tip step. Later presses do nothing during the cooldown and
	/// otherwise request a video ad.
	/// </summary>
	public	void	OnClickWatchAds()
	{
		if ( !CUserInfo.IsFreeGift() )
		{
			CUserInfo.SetFreeGift(true);

			AddCoin(Config.GetAdsPrice(true));
			CUserInfo.AddGameOverTipStep();
			UpdateWatchAds();
		}
		else
		{
			long	lNowTicks = System.DateTime.UtcNow.Ticks;
			long	lNextTicks = CUserInfo.GetNextAdsTime();

			if ( lNowTicks < lNextTicks )
			{
				return;
			}

			GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CAdsManager>().WatchVideoAds(0);
		}
	}

	/// <summary>
	/// Swaps the results for the newspaper, filling the newspaper first if Show did not, and then
	/// runs the share sequence.
	/// </summary>
	public	void	OnClickShare(int nShareType)
	{
		if ( m_goButtons.activeSelf )
		{
			m_goButtons.SetActive(false);
		}
		if ( m_goMsg.activeSelf )
		{
			m_goMsg.SetActive(false);
		}
		if ( m_goScores.activeSelf )
		{
			m_goScores.SetActive(false);
		}

		HideGameOverCartoon();

		if ( !m_goNewspaper.activeSelf )
		{
			m_goNewspaper.SetActive(true);
		}

		if ( !m_bInitNewspaper )
		{
			SetNewspaper();
		}

		StartCoroutine(ShareDisplay(nShareType));
	}

	/// <summary>
	/// Grants 100 coins only once per share type; later shares of a type already rewarded return
	/// early.
	/// </summary>
	public	void	FinishShare(int nShareType)
	{
		if ( CUserInfo.IsRewardPost(nShareType) )
		{
			return;
		}

		CUserInfo.SetRewardPost(nShareType, true);

		AddCoin(100);
	}

	/// <summary>
	/// Hides the banner and moves the coin label and sprite to 9999 so they are out of view while
	/// the newspaper is shared at a fixed pose. The reward is paid only when the share call returns
	/// true. After two seconds it restores the saved coin positions, the results and the banner.
	/// </summary>
	private	IEnumerator ShareDisplay(int nShareType)
	{
		GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CAdsManager>().HideBannerView();

		Vector3		vecLabelCoinPoz = m_uiLabelCoin.transform.localPosition;
		Vector3		vecSpriteCoinPoz = m_uiSpriteCoin.transform.localPosition;

		m_uiLabelCoin.transform.localPosition = new Vector3(9999f, 9999f, 9999f);
		m_uiSpriteCoin.transform.localPosition = new Vector3(9999f, 9999f, 9999f);

		m_goNewspaper.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 20f));
		m_goNewspaper.transform.localPosition = new Vector3(20f, 100f, 0f);
		m_goNewspaper.transform.localScale = new Vector3(0.7f, 0.7f, 1f);

		yield return new WaitForEndOfFrame();

		if ( nShareType == (int)CSystemConfig.ESHARETYPE.FACEBOOK )
		{
			if ( GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CSocialManager>().ShareFacebook() )		FinishShare(nShareType);
		}
		else if ( nShareType == (int)CSystemConfig.ESHARETYPE.TWITTER )
		{
			if ( GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CSocialManager>().ShareTwitter() )		FinishShare(nShareType);
		}

		yield return new WaitForSeconds(2f);


		m_uiLabelCoin.transform.localPosition = vecLabelCoinPoz;
		m_uiSpriteCoin.transform.localPosition = vecSpriteCoinPoz;

		if ( !m_goButtons.activeSelf )
		{
			m_goButtons.SetActive(true);
		}
		if ( !m_goMsg.activeSelf )
		{
			m_goMsg.SetActive(true);
		}
		if ( !m_goScores.activeSelf )
		{
			m_goScores.SetActive(true);
		}

		ShowGameOverCartoon();

		if ( m_goNewspaper.activeSelf )
		{
			m_goNewspaper.SetActive(false);
		}

		GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CAdsManager>().ShowBannerView();
	}

	/// <summary>
	/// NORMAL shows the pain sprite and every other game-over type shows the punishment sprite. The
	/// character index is padded to two digits here, so index 7 gives "Character07_pain", not the
	/// four digits SetNewspaper uses.
	/// </summary>
	private	void	ShowGameOverCartoon()
	{
		int		nGameOverType = CUserInfo.GetGameOverType();
		int		nCharIdx = GameObject.FindGameObjectWithTag("GamePlay").GetComponent<CGamePlayManager>().GetPlayCharacterIdx();
		string	strSpriteName;

		if ( nGameOverType == (int)CSystemConfig.EGAMEOVER_TYPE.NORMAL )
		{
			if ( !m_goPain.activeSelf )
			{
				m_goPain.SetActive(true);
			}
			if ( m_goPunishment.activeSelf )
			{
				m_goPunishment.SetActive(false);
			}

			strSpriteName = "Character" + nCharIdx.ToString("00") + "_pain";
			m_uiSpritePain.spriteName = strSpriteName;
		}
		else
		{
			if ( m_goPain.activeSelf )
			{
				m_goPain.SetActive(false);
			}
			if ( !m_goPunishment.activeSelf )
			{
				m_goPunishment.SetActive(true);
			}

			strSpriteName = "Character" + nCharIdx.ToString("00") + "_punishment";
			m_uiSpritePunishment.spriteName = strSpriteName;
		}
	}

	private	void	HideGameOverCartoon()
	{
		if ( m_goPain.activeSelf )
		{
			m_goPain.SetActive(false);
		}
		if ( m_goPunishment.activeSelf )
		{
			m_goPunishment.SetActive(false);
		}
	}

	/// <summary>
	/// Calls UpdateWatchAds after AddNextAdsTime, so the button reflects the new next-ad time and
	/// may switch to the countdown.
	/// </summary>
	public	void	AddCoin(int nCoin)
	{
		StartCoroutine(AddCoinEffect(nCoin));

		if ( CUserInfo.GetResultAdsCnt() > 0 )		// ads 본 상태에서 코인을 얻었음
		{
			CUserInfo.AddNextAdsTime();
		}

		UpdateWatchAds();
	}

	/// <summary>
	/// The coins are saved at once through CSystemConfig.AddCoin, and only the label animates,
	/// counting up linearly over two seconds. For 500 plus 100, it shows 550 at one second and ends
	/// on the exact stored total.
	/// </summary>
	private	IEnumerator AddCoinEffect(int nCoin)
	{
		int		nOldCoin = CSystemConfig.GetCoin();
		int		nNowCoin = CSystemConfig.AddCoin(nCoin);

		GameObject.FindGameObjectWithTag("SoundsManager").GetComponent<CSoundsManager>().PlayManyCoins();

		float	fTotalDeltaTime = 0f;
		int		nDisplayCoin = nOldCoin;

		while ( true )
		{
			fTotalDeltaTime += Time.deltaTime;
			if ( fTotalDeltaTime > 2.0f )
			{
				break;
			}

			nDisplayCoin = nOldCoin + (int)(nCoin * (fTotalDeltaTime/2.0f));

			m_uiCoin.text = nDisplayCoin.ToString();
			yield return new WaitForEndOfFrame();
		}

		m_uiCoin.text = nNowCoin.ToString();
	}


	/// <summary>
	/// A tip step of 1 or more shows a random main tip. Random.Range excludes its upper bound, so
	/// with m_nTipMainCnt of 10, easy picks 0 to 9 and the other levels pick 1 to 9, which means
	/// "Tip_main_000" appears only in easy. Lower steps show the bubble instead, and only step 0
	/// moves it to (-140, -210).
	/// </summary>
	private	void	DisplayTip()
	{
		string		strDesc;

		int			nTipStep = CUserInfo.GetGameOverTipStep();
		int			nGameLevel = CUserInfo.GetGameLevel();

		int			nRand = 0;

		if ( nTipStep >= 1 )
		{
			if ( m_goTipBubble.activeSelf )
			{
				m_goTipBubble.SetActive(false);
			}
			if ( !m_goTipMain.activeSelf )
			{
				m_goTipMain.SetActive(true);
			}

			if ( nGameLevel == (int)CSystemConfig.EGAMELEVEL.EASY )
			{
				nRand = Random.Range(0, CLanguageManager.m_nTipMainCnt);
			}
			else
			{
				nRand = Random.Range(1, CLanguageManager.m_nTipMainCnt);
			}

			strDesc   = "Tip_main_" + nRand.ToString("000");
			m_uiTipMain.text = CLanguageManager.GetLanguage(strDesc);
		}
		else
		{
			if ( !m_goTipBubble.activeSelf )
			{
				m_goTipBubble.SetActive(true);
			}
			if ( m_goTipMain.activeSelf )
			{
				m_goTipMain.SetActive(false);
			}

			if ( nTipStep == 0 )
			{
				m_goTipBubble.transform.localPosition = new Vector3(-140f, -210f, 0f);
			}
		}
	}
}
