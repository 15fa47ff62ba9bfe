/*
 * Switches the game's top-level screens for each CSystemConfig.STATE. Start sets the free-button
 * label from CLanguageManager and hides the in-game, game-over, shared in-game and multiplay
 * panels. ChangeScene records the new state in CSystemConfig.stateGame and enables the matching
 * screen. It also checks CNetworkManager's connection to decide on the multiplay panel and the
 * game-over screen, and shows or hides the ad banner through the CAdsManager on the same
 * GameObject.
 */
using UnityEngine;

public class CScenesManager : MonoBehaviour {

	public	GameObject	m_goTitle;
	public	GameObject	m_goReady;
	public	GameObject	m_goInGame;
	public	GameObject	m_goGameOver;

	public	GameObject	m_goCommonInGame;
	public	GameObject	m_goInGameMulti;

	public	UILabel		m_uiLabelFreeBtn;

	public	CSoundsManager	m_cSoundsManager;

	public	GameObject	m_goLetterbox;

	void Start () {

		m_uiLabelFreeBtn.text = CLanguageManager.GetLanguage ("FreeBtnLabel");

		if (m_goInGame.activeSelf ) {
			m_goInGame.SetActive (false);
		}
		if (m_goGameOver.activeSelf ) {
			m_goGameOver.SetActive (false);
		}
		if (m_goCommonInGame.activeSelf ) {
			m_goCommonInGame.SetActive (false);
		}
		if (m_goInGameMulti.activeSelf ) {
			m_goInGameMulti.SetActive (false);
		}
	}
	void Update () {
	
	}
		
	/// <summary>
	/// nOption is used only for GAMEOVER, where it is passed to CUIGameOverManager.Show.
	/// </summary>
	public void ChangeScene (CSystemConfig.STATE state, int nOption = 0 ) {

		// Every screen and the shared in-game panel are hidden first, so each branch only has to
		// enable its own. The multiplay panel is left alone here and is hidden only on TITLE.
		m_goTitle.SetActive (false);
		m_goReady.SetActive (false);
		m_goInGame.SetActive (false);
		m_goGameOver.SetActive (false);

		m_goCommonInGame.SetActive (false);

		// The state is stored globally before branching, and the branches compare this stored
		// value.
		CSystemConfig.stateGame = state;

		if (CSystemConfig.stateGame == CSystemConfig.STATE.TITLE) {
			m_goTitle.SetActive (true);
			m_goTitle.GetComponent<CUIMainManager> ().ShowMain ();

			// Hide the opponent's picture of multiple modes
			if (m_goInGameMulti.activeSelf) {
				m_goInGameMulti.SetActive (false);
			}

		} else if (CSystemConfig.stateGame == CSystemConfig.STATE.READY) {

			m_goReady.SetActive (true);
			m_goCommonInGame.SetActive (true );
			// The shared in-game panel is recentered at the origin each time it is shown for READY
			// or PLAY.
			m_goCommonInGame.transform.localPosition = new Vector3 (0f, 0f, 0f);

			// During multiplay, show the multiplay in-game panel
			if (GameObject.FindGameObjectWithTag ("Network").GetComponent<CNetworkManager> ().IsConnect ()) {
				
				// Only READY turns this panel on; PLAY and GAMEOVER leave it as it is.
				m_goInGameMulti.SetActive (true);
				m_goInGameMulti.GetComponent<CUIInGameMultiManager> ().ShowInGameMulti();
				m_goInGameMulti.transform.localPosition = new Vector3 (0f, 0f, 0f);
			}

			// The banner is hidden on entering READY and shown again only on GAMEOVER.
			GetComponent<CAdsManager> ().HideBannerView ();
			m_goReady.GetComponent<CUIReadyManager> ().Show ();

		} else if (CSystemConfig.stateGame == CSystemConfig.STATE.PLAY) {

			m_goInGame.SetActive (true);
			m_goCommonInGame.SetActive (true );
			m_goCommonInGame.transform.localPosition = new Vector3 (0f, 0f, 0f);
			m_goInGame.GetComponent<CUIInGameManager> ().Show ();
			m_cSoundsManager.PlayGameStart ();

		} else if (CSystemConfig.stateGame == CSystemConfig.STATE.GAMEOVER) {

			// The banner is shown before the network check, so it also appears after a multiplay
			// game.
			GetComponent<CAdsManager> ().ShowBannerView ();
			// When connected, the game-over screen stays off, so GAMEOVER leaves every screen
			// hidden and only the banner shows.
			if (!GameObject.FindGameObjectWithTag ("Network").GetComponent<CNetworkManager> ().IsConnect ()) {
				// Multi do not deal with

				m_goGameOver.SetActive (true);
				m_goGameOver.GetComponent<CUIGameOverManager> ().Show ( nOption);
			}
		}
	}
}
