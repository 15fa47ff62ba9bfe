/*
 * A single reusable coin: once the player's z comes within 0.5 of it during play, it pays out the
 * event coin amount, updates the coin label and plays the coin sound, then jumps 10 to 30 units
 * further ahead.
 */
using UnityEngine;

public class CCoinManager : MonoBehaviour
{
	void Update()
	{
		if (CSystemConfig.stateGame != CSystemConfig.STATE.PLAY)
			return;

		CGamePlayManager cGamePlayManager = GameObject.FindGameObjectWithTag("GamePlay").GetComponent<CGamePlayManager>();
		// Example: a coin at z 20 is taken once the player reaches 19.5.
		if (cGamePlayManager.m_goPlayer.transform.localPosition.z < transform.localPosition.z - 0.5f)
			return;

		// Collected (the event doubles it)
		int nCoin = (int)CUserInfo.GetEventCoin();
		GameObject.FindGameObjectWithTag("UICoin").GetComponent<CUICoinManager>().GetCoin(nCoin);
		cGamePlayManager.m_uiLabelCoin.text = CSystemConfig.AddCoin(nCoin).ToString();
		GameObject.FindGameObjectWithTag("SoundsManager").GetComponent<CSoundsManager>().PlayCoin();

		PutAhead(transform.localPosition.z);
	}

	public void Init()
	{
		PutAhead(GameObject.FindGameObjectWithTag("GamePlay").GetComponent<CGamePlayManager>().m_goPlayer.transform.localPosition.z);
	}

	void PutAhead(float fZPoz)
	{
		transform.localPosition = new Vector3(0.0f, 0.0f, fZPoz + Random.Range(10.0f, 30.0f));
	}
}
