/*
 * Drives the player object: Init puts it back at the origin with normal scale and the idle clip,
 * TranslatePosition moves it, and the other calls switch the Animation clip, the bright effect and
 * the squashed stop pose.
 */
using UnityEngine;

public class CPlayerManager : MonoBehaviour
{
	public GameObject m_goBright;

	private string m_strAni;

	public void Init()
	{
		// Start line
		transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		NormalScale();
		PlayRunIdle();
	}

	public void TranslatePosition(Vector3 vecMove)
	{
		transform.localPosition = transform.localPosition + vecMove;
	}

	public void PlayRunAni()
	{
		PlayAni("run");
	}

	public void PlayRunIdle()
	{
		PlayAni("idle");
	}

	public void StopAnimator()
	{
		m_strAni = string.Empty;

		Animation aniPlayer = GetComponent<Animation>();
		if (aniPlayer != null)
			aniPlayer.enabled = false;

		// Squashed by the car
		transform.localScale = new Vector3(1.0f, 0.3f, 1.0f);
	}

	public void NormalScale()
	{
		transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
	}

	public void PlayBright()
	{
		if (m_goBright.activeSelf == false)
			m_goBright.SetActive(true);
	}

	public void StopBright()
	{
		if (m_goBright.activeSelf)
			m_goBright.SetActive(false);
	}

	void PlayAni(string strAni)
	{
		// m_strAni stops an already playing clip from restarting, and StopAnimator clears it so
		// the next PlayAni plays again.
		if (m_strAni == strAni)
			return;
		m_strAni = strAni;

		Animation aniPlayer = GetComponent<Animation>();
		if (aniPlayer != null)
		{
			aniPlayer.enabled = true;
			aniPlayer.Play(strAni);
		}
	}
}
