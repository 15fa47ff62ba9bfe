/*
 * Shows and hides the game's popup panels, whose GameObjects and sprites are assigned in the
 * Inspector. Init must run first: it sets the alpha of the two dimming backgrounds, moves every
 * panel to the local origin and deactivates it. Each Show method turns on the shared background
 * and its own panel, then calls that panel's UI component to fill in the content. Some Show
 * methods call HidePopup first so that only one panel stays open, while others open on top of
 * whatever is already open. The notice panel has its own background, and HidePopup leaves both of
 * them alone.
 */
using UnityEngine;

using DG.Tweening;

public class CPopupManager : MonoBehaviour {

	/// <summary>
	/// Dims the screen behind the ordinary panels; Init sets its alpha to 0.9.
	/// </summary>
	public UISprite			m_uiSpritePopupBG;
	/// <summary>
	/// Switched between the "soundOn" and "soundOff" sprites by ShowOption and OnClickOptionSound,
	/// so it always matches CSystemConfig.IsSound.
	/// </summary>
	public UISprite			m_uiSpriteSoundBtn;
	public UISprite			m_uiSpritePopupNoticeBG;

	public	GameObject		m_goPopupBG;
	public	GameObject		m_goPopupOption;
	public	GameObject		m_goPopupShop;
	public	GameObject		m_goPopupUpgrade;
	public	GameObject		m_goPopupFree;
	public	GameObject		m_goPopupNotice;
	public	GameObject		m_goPopupNoticeBG;
	public	GameObject		m_goPopupGacha;
	public	GameObject		m_goPopupLevelUp;
	public	GameObject		m_goPopupBlock;
	public	GameObject		m_goPopupAchievements;
	public	GameObject		m_goPopupMode;
	public	GameObject		m_goPopupCollect;
	public	GameObject		m_goPopupMultiplayer;
	public	GameObject		m_goPopupMultiRoom;

	public void Init () {

		m_uiSpritePopupBG.alpha = 0.9f;
		// The notice background is set lighter, at 0.7, than the 0.9 of the shared background.
		m_uiSpritePopupNoticeBG.alpha = 0.7f;

		// Each panel starts at the origin and inactive, so the Show methods only need to toggle
		// activity and never reposition.
		m_goPopupBG.transform.localPosition = new Vector3 (0f, 0f, 0f);
		m_goPopupBG.SetActive (false);

		m_goPopupOption.transform.localPosition = new Vector3 (0f, 0f, 0f);
		m_goPopupOption.SetActive (false);

		m_goPopupShop.transform.localPosition = new Vector3 (0f, 0f, 0f);
		m_goPopupShop.SetActive (false);

		m_goPopupUpgrade.transform.localPosition = new Vector3 (0f, 0f, 0f);
		m_goPopupUpgrade.SetActive (false);

		m_goPopupFree.transform.localPosition = new Vector3 (0f, 0f, 0f);
		m_goPopupFree.SetActive (false);

		m_goPopupNotice.transform.localPosition = new Vector3 (0f, 0f, 0f);
		m_goPopupNotice.SetActive (false);

		m_goPopupNoticeBG.transform.localPosition = new Vector3 (0f, 0f, 0f);
		m_goPopupNoticeBG.SetActive (false);

		m_goPopupGacha.transform.localPosition = new Vector3 (0f, 0f, 0f);
		m_goPopupGacha.SetActive (false);

		m_goPopupLevelUp.transform.localPosition = new Vector3 (0f, 0f, 0f);
		m_goPopupLevelUp.SetActive (false);

		m_goPopupBlock.transform.localPosition = new Vector3 (0f, 0f, 0f);
		m_goPopupBlock.SetActive (false);

		m_goPopupAchievements.transform.localPosition = new Vector3 (0f, 0f, 0f);
		m_goPopupAchievements.SetActive (false);

		m_goPopupMode.transform.localPosition = new Vector3 (0f, 0f, 0f);
		m_goPopupMode.SetActive (false);

		m_goPopupCollect.transform.localPosition = new Vector3 (0f, 0f, 0f);
		m_goPopupCollect.SetActive (false);

		m_goPopupMultiplayer.transform.localPosition = new Vector3 (0f, 0f, 0f);
		m_goPopupMultiplayer.SetActive (false);

		m_goPopupMultiRoom.transform.localPosition = new Vector3 (0f, 0f, 0f);
		m_goPopupMultiRoom.SetActive (false);
	}
	// Sets the contents of the Popup.
	public void ShowOption() {

		// No HidePopup here, so the option panel opens alongside any panel that is already active.
		m_goPopupBG.SetActive (true);
		m_goPopupOption.SetActive (true);

		// The sound icon is synced from the saved setting each time the panel opens, before
		// CUIOptionManager.Show runs.
		if (CSystemConfig.IsSound ()) {
			m_uiSpriteSoundBtn.spriteName = "soundOn";
		} else {
			m_uiSpriteSoundBtn.spriteName = "soundOff";
		}

		m_goPopupOption.GetComponent<CUIOptionManager> ().Show ();
	}
	public void ShowMultiRoom() {
		// HidePopup closes every panel and the shared background, so the background is turned back
		// on just after.
		HidePopup ();

		m_goPopupBG.SetActive (true);
		m_goPopupMultiRoom.SetActive (true);

		m_goPopupMultiRoom.GetComponent<CUIPopupMultiRoom> ().ShowMultiRoom ();
	}
	public void ShowMultiplayer() {
		// ShowMultiplayer and ShowMultiPlayLobby open the same panel and differ only in the
		// CUIPopupMultiPlayManager method they call.
		m_goPopupBG.SetActive (true);
		m_goPopupMultiplayer.SetActive (true);

		m_goPopupMultiplayer.GetComponent<CUIPopupMultiPlayManager> ().ShowMultiPlay ();
	}
	public void ShowMultiPlayLobby() {
		m_goPopupBG.SetActive (true);
		m_goPopupMultiplayer.SetActive (true);

		m_goPopupMultiplayer.GetComponent<CUIPopupMultiPlayManager> ().JoinedLobby ();
	}

	public void ShowShop() {

		m_goPopupBG.SetActive (true);
		m_goPopupShop.SetActive (true);
		m_goPopupShop.GetComponent<CUIShopManager> ().Show ();
	}
	public void ShowUpgrade() {
		
		// The tip step is advanced only when it is exactly 1, so opening upgrade moves the
		// game-over tip past that step and leaves any other step as it is.
		if (CUserInfo.GetGameOverTipStep () == 1) {
			CUserInfo.AddGameOverTipStep ();
		}

		m_goPopupBG.SetActive (true);
		m_goPopupUpgrade.SetActive (true);
		m_goPopupUpgrade.GetComponent<CUIUpgradeManager> ().Show (false);
	}
	public void ShowFree() {

		HidePopup ();
		m_goPopupBG.SetActive (true);
		m_goPopupFree.SetActive (true);
		m_goPopupFree.GetComponent<CUIFreeManager> ().Show ();
	}
	public void ShowBlock() {

		HidePopup ();
		m_goPopupBG.SetActive (true);
		m_goPopupBlock.SetActive (true);
		m_goPopupBlock.GetComponent<CUIBlockManager> ().Show (0);
	}
	public void ShowAchievements() {

		HidePopup ();
		m_goPopupBG.SetActive (true);
		m_goPopupAchievements.SetActive (true);
		m_goPopupAchievements.GetComponent<CUIAchievementsManager> ().ShowAchievements (0);
	}
	public void ShowNotice( string strMsg, int nType = 0 ) {

		// The notice uses its own background and does not call HidePopup, so it opens alongside
		// any open panel, and a later HidePopup leaves it up.
		m_goPopupNoticeBG.SetActive (true);
		m_goPopupNotice.SetActive (true);
		m_goPopupNotice.GetComponent<CUIPopupNoticeManager> ().Show ( strMsg, nType);
	}

	// Clicked the confirmation button
	public void OnClickNotice() {
		// This forwards the click to CUIPopupNoticeManager.OnClickOk and does not deactivate the
		// notice objects here.
		m_goPopupNotice.GetComponent<CUIPopupNoticeManager> ().OnClickOk ();
	}
	public void ShowGacha() {

		HidePopup ();

		// HidePopup has just deactivated both objects, so these checks always pass here.
		if (!m_goPopupBG.activeSelf) {
			m_goPopupBG.SetActive (true);
		}
		if (!m_goPopupGacha.activeSelf) {
			m_goPopupGacha.SetActive (true);
		}
		m_goPopupGacha.GetComponent<CUIPopupGacha> ().Show ( false);
	}
	public void ShowLevelUp( int nIndex) {

		// Level-up neither closes other panels nor turns on the background. Because GetActive
		// checks it first, it is reported as 100 while open, even over other panels.
		if (!m_goPopupLevelUp.activeSelf) {
			m_goPopupLevelUp.SetActive (true);
		}
		m_goPopupLevelUp.GetComponent<CUIPopupLevelUp> ().Show (nIndex);
	}
	public void ShowModeSelector() {
		
		HidePopup ();

		if (!m_goPopupBG.activeSelf) {
			m_goPopupBG.SetActive (true);
		}
		if (!m_goPopupMode.activeSelf) {
			m_goPopupMode.SetActive (true);
		}
		m_goPopupMode.GetComponent<CUIModeManager>().ShowModeSelector();
	}
	public void ShowCollector() {

		// There is no HidePopup call, so the collector can be open with another panel; GetActive
		// then reports whichever comes first in its order, e.g. Mode (7) before Collect (8).
		if (!m_goPopupBG.activeSelf) {
			m_goPopupBG.SetActive (true);
		}
		if (!m_goPopupCollect.activeSelf) {
			m_goPopupCollect.SetActive (true);
		}
		m_goPopupCollect.GetComponent<CUICollectorManager> ().ShowCollector( 0);
	}

	public void HidePopup() {

		// The background is turned off unconditionally, and each panel only if active. Notice and
		// its background are not in this list.
		m_goPopupBG.SetActive (false);

		if (m_goPopupOption.activeSelf) {
			m_goPopupOption.SetActive (false);
		}
		if (m_goPopupShop.activeSelf) {
			m_goPopupShop.SetActive (false);
		}
		if (m_goPopupUpgrade.activeSelf) {
			m_goPopupUpgrade.SetActive (false);
		}
		if (m_goPopupFree.activeSelf) {
			m_goPopupFree.SetActive (false);
		}
		if (m_goPopupGacha.activeSelf) {
			m_goPopupGacha.SetActive (false);
		}
		if (m_goPopupLevelUp.activeSelf) {
			m_goPopupLevelUp.SetActive (false);
		}
		if (m_goPopupBlock.activeSelf) {
			m_goPopupBlock.SetActive (false);
		}
		if (m_goPopupAchievements.activeSelf) {
			m_goPopupAchievements.SetActive (false);
		}
		if (m_goPopupMode.activeSelf) {
			m_goPopupMode.SetActive (false);
		}
		if (m_goPopupCollect.activeSelf) {
			m_goPopupCollect.SetActive (false);
		}
		if (m_goPopupMultiplayer.activeSelf) {
			m_goPopupMultiplayer.SetActive (false);
		}
		if (m_goPopupMultiRoom.activeSelf) {
			m_goPopupMultiRoom.SetActive (false);
		}
	}
	/// <summary>
	/// Returns the code of the first open popup in this order, or 0 when none is open. LevelUp is
	/// checked first, so it wins when several are open. Codes of 100 and above (LevelUp,
	/// Multiplayer, MultiRoom) are treated by the back-button handler as not closable. Notice has no
	/// code here.
	/// </summary>
	public int GetActive () {

		if (m_goPopupLevelUp.activeSelf) {
			return 100;
		}
		if (m_goPopupOption.activeSelf) {
			return 1;
		}
		if (m_goPopupShop.activeSelf) {
			return 2;
		}
		if (m_goPopupUpgrade.activeSelf) {
			return 3;
		}
		if (m_goPopupFree.activeSelf) {
			return 4;
		}
		if (m_goPopupGacha.activeSelf) {
			return 5;
		}
		if (m_goPopupBlock.activeSelf) {
			return 6;
		}
		if (m_goPopupMode.activeSelf) {
			return 7;
		}
		if (m_goPopupCollect.activeSelf) {
			return 8;
		}
		if (m_goPopupAchievements.activeSelf) {
			return 9;
		}
		if (m_goPopupMultiplayer.activeSelf) {
			return 101;
		}
		if (m_goPopupMultiRoom.activeSelf) {
			return 102;
		}

		return 0;
	}

	public void OnClickOptionSound() {

		// The setting is toggled, then read again, so the icon and music follow the new value:
		// e.g. sound on becomes off, giving "soundOff" and StopBGM. Needs an object tagged
		// "SoundsManager" in the scene.
		if (CSystemConfig.IsSound ()) {
			CSystemConfig.SetSound (false);
		} else {
			CSystemConfig.SetSound (true);
		}
		if (CSystemConfig.IsSound ()) {
			m_uiSpriteSoundBtn.spriteName = "soundOn";
			GameObject.FindGameObjectWithTag ("SoundsManager").GetComponent<CSoundsManager> ().PlayBGM ();
		} else {
			m_uiSpriteSoundBtn.spriteName = "soundOff";
			GameObject.FindGameObjectWithTag ("SoundsManager").GetComponent<CSoundsManager> ().StopBGM ();
		}
	}

	void Update () {
	
	}
}
