using UnityEngine;

public class CSystemBtnManager : MonoBehaviour {

	void Start () {
	
	}
	void Update () {

		// On Android, Escape is the device back button.
		if (Input.GetKeyDown (KeyCode.Escape)) {

			// While in PLAY nothing is done here.
			if (CSystemConfig.stateGame != CSystemConfig.STATE.PLAY) {
				// Process during play is done separately

				int nTemp = GetComponent<CPopupManager> ().GetActive ();

				if (nTemp > 0) {

					// If the dialog is open

					// If the dialog can not be closed with the return key
					if (nTemp >= 100) {
						return;
					}
					GetComponent<CPopupManager> ().HidePopup ();

				} else {

					// With no popup open, back toggles the cartoon notice.
					if (GameObject.FindGameObjectWithTag ("UIPopupCartoonNotice").GetComponent<CUICartoonNoticeManager> ().IsActive ()) {
						GameObject.FindGameObjectWithTag ("UIPopupCartoonNotice").GetComponent<CUICartoonNoticeManager> ().Hide ();
					} else {
						GameObject.FindGameObjectWithTag ("UIPopupCartoonNotice").GetComponent<CUICartoonNoticeManager> ().Show ((int)CSystemConfig.CARTOON_NOTICE.QUIT);
					}

				}
			}
		}
	}
}
