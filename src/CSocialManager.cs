/*
 * Wraps Google Play Games sign-in, leaderboards and achievements behind Unity's Social API.
 * InitLogin configures and activates the Play Games platform, which the Social calls here then go
 * to, so it must run before any login. GPGLogin signs in only when not yet authenticated. A
 * successful sign-in records the login flag, copies current ranks into the old-rank slots and
 * starts three asynchronous rank queries, whose callbacks store the new ranks and refresh
 * CCommonUIManager. Both success and failure are reported to CGamePlayManager through
 * ReceiveLogin.
 */
using UnityEngine;

using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

public class CSocialManager : MonoBehaviour {

	public	GameObject		m_goGameSetting;

	private string[] m_leaderboardGIDList = new string[]{};
	private string[] m_achievementGIDList = new string[]{};

	private bool[]	m_bAchievementCompleted;

	/// <summary>
	/// The loop in LoadPlayerCenteredScoresAll runs this many times, over indices 0 to 2, one per
	/// leaderboard case; any higher index matches no case.
	/// </summary>
	private int m_maxScoreResults = 3;

	void Start () {	

	}

	void Update () {
	
	}

	public void InitLogin() {		
		var config = new PlayGamesClientConfiguration.Builder()
			.Build();
		
		PlayGamesPlatform.InitializeInstance(config);
		
		// Activate makes Play Games the platform behind Social.localUser, ShowAchievementsUI,
		// ReportProgress and ReportScore.
		PlayGamesPlatform.Activate();
	}

	public void GPGLogin( bool bStartLogin = false) {

		if (IsAuthenticated())
			return;

		AuthenticateUser ( bStartLogin);
	}

	public void ShowAchievements() {
		
		// When not signed in, this starts a login and returns without opening the UI, so the
		// caller must ask again after sign-in.
		if (!IsAuthenticated()) {
			GPGLogin( false);
			return;
		}
		
		Social.ShowAchievementsUI ();
	}

	public void ShowLeaderboard() {
		
		if (!IsAuthenticated()) {
			GPGLogin( false);
			return;
		}
		
		Social.ShowLeaderboardUI ();
	}


	// Returns if you are logged in
	bool IsAuthenticated() {
		return Social.localUser.authenticated;
	}

	public void SignOut() {

		// The saved flag is cleared before the check, so it is cleared even when no one was signed
		// in.
		CSystemConfig.SetGamePlayLogin (false);

		if (IsAuthenticated ()) {
			PlayGamesPlatform.Instance.SignOut ();
		}
	}

	// Log in
	void AuthenticateUser( bool bStartLogin) {

		// With no network, failure is reported at once and the web-login screen never appears.
		if (Application.internetReachability == NetworkReachability.NotReachable) {	// If you are not connected to the Internet

			GameObject.FindGameObjectWithTag ("GamePlay").GetComponent<CGamePlayManager> ().ReceiveLogin (false, bStartLogin);
			return;
		}

		Debug.Log ("AuthenticateUser 01");

		// The web-login screen shows while the sign-in waits for its answer
		CUIWebLoginManager cWebLogin = GameObject.FindGameObjectWithTag ("UIWebLogin").GetComponent<CUIWebLoginManager> ();
		cWebLogin.WriteMsg (CLanguageManager.GetLanguage ("WebLogin00"));
		cWebLogin.ShowWebLogin ();

		// The callback runs later; it hides the web-login screen first, whatever the outcome.
		Social.localUser.Authenticate((bool success) => {

			Debug.Log ("AuthenticateUser 02");

			cWebLogin.HideWebLogin ();

			if (success) {

				Debug.Log ("AuthenticateUser 03");

				CSystemConfig.SetGamePlayLogin ( true);

				// The old ranks take the current values before the new queries overwrite the
				// current ones, so the two can be compared after the reload.
				CSystemConfig.SetOldRank( CSystemConfig.GetNowRank());
				CSystemConfig.SetOldEasyRank ( CSystemConfig.GetNowEasyRank());
				CSystemConfig.SetOldSponsorRank (CSystemConfig.GetNowSponsorRank());

				LoadPlayerCenteredScoresAll();

				LoadAchievements();

				GameObject.FindGameObjectWithTag ("GamePlay").GetComponent<CGamePlayManager> ().ReceiveLogin (true, bStartLogin);

			} else {

				Debug.Log ("AuthenticateUser 04");

				GameObject.FindGameObjectWithTag ("GamePlay").GetComponent<CGamePlayManager> ().ReceiveLogin (false, bStartLogin);
			}
		});
	}

	public void ReportAchievement( int nIndex, int nPoint = 100) {

		string strId = string.Empty;

		// An index outside 0 to 9 leaves strId empty, and the report is still sent with it.
		switch (nIndex) {
		case 0:
			strId = "ACHIEVEMENT_ID_0";
			break;
		case 1:
			strId = "ACHIEVEMENT_ID_1";
			break;
		case 2:
			strId = "ACHIEVEMENT_ID_2";
			break;
		case 3:
			strId = "ACHIEVEMENT_ID_3";
			break;
		case 4:
			strId = "ACHIEVEMENT_ID_4";
			break;
		case 5:
			strId = "ACHIEVEMENT_ID_5";
			break;
		case 6:
			strId = "ACHIEVEMENT_ID_6";
			break;
		case 7:
			strId = "ACHIEVEMENT_ID_7";
			break;
		case 8:
			strId = "ACHIEVEMENT_ID_8";
			break;
		case 9:
			strId = "ACHIEVEMENT_ID_9";
			break;
		}

		Social.ReportProgress(strId, 100.0f, (bool success) => {
		});
	}
	public void ReportScore( int nIndex, int nScore) {

		string strId = string.Empty;
		// An index outside 0 to 3 leaves strId empty, and the score is still sent with it.
		switch (nIndex) {
		case 0:
			strId = "LEADERBOARD_ID_0";
			break;
		case 1:
			strId = "LEADERBOARD_ID_1";
			break;
		case 2:
			strId = "LEADERBOARD_ID_2";
			break;
		case 3:
			strId = "LEADERBOARD_ID_3";
			break;
		}

		Social.ReportScore(nScore, strId, (bool success) => {
		});
	}

	public bool ShareTwitter() {
		return true;
	}
	public bool ShareFacebook() {
		return true;
	}
		
	// Get the ranking
	public void LoadPlayerCenteredScoresAll() {

		// Initialize the ranking. It does not tile during in the fetch process
		GetComponent<CCommonUIManager> ().RankingLoadData ();

		// Index 0 runs GetPlayerRankEasy, 1 runs GetPlayerRankNormal and 2 runs
		// GetPlayerRankSponsor; each answers separately and in any order.
		for( int ii = 0;  ii < m_maxScoreResults; ii++) {
			LoadPlayerCenteredScores ( ii);
		}
	}

	private void GetPlayerRankEasy() {

		string categoryId = "LEADERBOARD_ID_1";
		
		// One player-centered, public, all-time entry is requested, which is enough to read the
		// player's own rank.
		PlayGamesPlatform.Instance.LoadScores(
			categoryId,
			LeaderboardStart.PlayerCentered,
			1,
			LeaderboardCollection.Public,
			LeaderboardTimeSpan.AllTime,
			(LeaderboardScoreData data) => {
				// A rank of 0 is stored when the player has no score on this leaderboard.
				int nRank = data.PlayerScore != null ? data.PlayerScore.rank : 0;

				CSystemConfig.SetNowRank ( nRank);
				CSystemConfig.SetLoadRank (true );

				// This query reads LEADERBOARD_ID_1, stores it with SetNowRank and updates UI slot
				// 1.
				GetComponent<CCommonUIManager> ().ChangeRank (string.Empty, 1, nRank);
		});
	}
	private void GetPlayerRankNormal() {

		string categoryId = "LEADERBOARD_ID_0";
		
		PlayGamesPlatform.Instance.LoadScores(
			categoryId,  
			LeaderboardStart.PlayerCentered,  
			1,  
			LeaderboardCollection.Public,  
			LeaderboardTimeSpan.AllTime,  
			(LeaderboardScoreData data) => {  
				int nRank = data.PlayerScore != null ? data.PlayerScore.rank : 0;

				CSystemConfig.SetNowEasyRank ( nRank);
				// Each of the three callbacks sets LoadRank, so the flag turns true as soon as the
				// first query answers.
				CSystemConfig.SetLoadRank (true );

				// This query reads LEADERBOARD_ID_0, stores it with SetNowEasyRank and updates UI
				// slot 0.
				GetComponent<CCommonUIManager> ().ChangeRank (string.Empty, 0, nRank);
		});
	}
	private void GetPlayerRankSponsor() {

		string categoryId = "LEADERBOARD_ID_2";
		
		PlayGamesPlatform.Instance.LoadScores(
			categoryId,  
			LeaderboardStart.PlayerCentered,  
			1,  
			LeaderboardCollection.Public,  
			LeaderboardTimeSpan.AllTime,  
			(LeaderboardScoreData data) => {  
				int nRank = data.PlayerScore != null ? data.PlayerScore.rank : 0;

				CSystemConfig.SetNowSponsorRank ( nRank);
				CSystemConfig.SetLoadRank (true );

				GetComponent<CCommonUIManager> ().ChangeRank (string.Empty, 2, nRank);
			});
	}

	/// <summary>  
	/// Load the player's rank on one leaderboard  
	/// </summary>  
	public void LoadPlayerCenteredScores( int nLeaderboardID) {

		// Any other id does nothing.
		switch( nLeaderboardID) {
		case 0:
			GetPlayerRankEasy ();
			break;
		case 1:
			GetPlayerRankNormal ();
			break;
		case 2:
			GetPlayerRankSponsor ();
			break;
		}
	}

	// Acquisition of achievement information
	private void LoadAchievements() {
	}
}
