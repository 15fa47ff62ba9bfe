/*
 * Controls the chaser behind the player: Init places it and sets its speed, Run starts it, and
 * each frame of single play moves it forward along z. Once it is within 0.5 of the player, the
 * game ends unless never-die is on, and m_bCatch stops this from happening twice.
 */
using UnityEngine;

public class CMomManager : MonoBehaviour
{
	private float	m_fSpeed;
	private bool	m_bRun;
	private bool	m_bCatch;

	void Update()
	{
		if (CSystemConfig.stateGame != CSystemConfig.STATE.PLAY)
			return;
		if (m_bRun == false || m_bCatch)
			return;

		// No chase in multiplay
		if (GameObject.FindGameObjectWithTag("Network").GetComponent<CNetworkManager>().IsConnect())
			return;

		Vector3 vecPos = transform.localPosition;
		vecPos.z += m_fSpeed * Time.deltaTime;
		transform.localPosition = vecPos;

		CGamePlayManager cGamePlayManager = GameObject.FindGameObjectWithTag("GamePlay").GetComponent<CGamePlayManager>();
		// Example: the chaser at 9.6 and the player at 10.0 are 0.4 apart, which is a catch.
		if (cGamePlayManager.m_goPlayer.transform.localPosition.z - vecPos.z <= 0.5f)
		{
			if (Config.IsNeverDie() == false)
			{
				m_bCatch = true;
				cGamePlayManager.GameOver((int)CSystemConfig.EGAMEOVER_TYPE.NORMAL);
			}
		}
	}

	public void Init()
	{
		// Behind the player, farther with the upgrade
		transform.localPosition = new Vector3(0.0f, 0.0f, -(10.0f + CUserInfo.GetMomDistanceLv()));
		// Slower in EASY, as the mode popup says
		m_fSpeed = CUserInfo.GetGameLevel() == (int)CSystemConfig.EGAMELEVEL.EASY ? 3.0f : 3.5f;
		m_bRun = false;
		m_bCatch = false;
	}

	public void Run()
	{
		m_bRun = true;
	}

	public void AddSpeed(float fSpeed)
	{
		m_fSpeed += fSpeed;
	}
}
