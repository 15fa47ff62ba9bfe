/*
 * Forwards accelerator button press and click events to the gameplay manager.
 */
using UnityEngine;

public class CInGameButtonManager : MonoBehaviour {
	
	public	CGamePlayManager	m_cGPM;
	
	void OnPress()
	{
		m_cGPM.OnPressAccelerator();
	}
	
	void OnClick()
	{
		m_cGPM.OnUpAccelerator();
	}
}
