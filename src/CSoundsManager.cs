/*
 * Plays the game's audio through three sources: looping background music, one-shot effects that
 * can overlap, and a voice source whose clip is replaced on each call. Every play call does
 * nothing while sound is off, and voices also need the voice setting. Stopping and pausing the
 * music ignore both settings.
 */
using UnityEngine;

public class CSoundsManager : MonoBehaviour
{
	public enum VOICE
	{
		VOICE_PROFESSOR_1,
		VOICE_PROFESSOR_2,
		VOICE_PROFESSOR_3,
		VOICE_PROFESSOR_4,
		VOICE_PROFESSOR_5,
		VOICE_PROFESSOR_6
	};

	public AudioSource	m_asBGM;
	public AudioSource	m_asEffect;
	public AudioSource	m_asVoice;

	public AudioClip	m_acBGM;
	public AudioClip	m_acButton;
	public AudioClip	m_acCoin;
	public AudioClip	m_acManyCoins;
	public AudioClip	m_acBoost;
	public AudioClip	m_acGameStart;
	public AudioClip	m_acGameOverByCar;
	public AudioClip	m_acGameOverByMom;
	public AudioClip	m_acDropPaper;
	public AudioClip	m_acPaper;
	public AudioClip	m_acGachaReady;
	public AudioClip	m_acGacha;
	public AudioClip	m_acGachaNew;
	/// <summary>
	/// PlayFootStep's argument indexes this array, from 0 to 7.
	/// </summary>
	public AudioClip[]	m_acFootStep = new AudioClip[8];
	/// <summary>
	/// PlayVoice takes an index from 0 to 5 into this array.
	/// </summary>
	public AudioClip[]	m_acVoice = new AudioClip[6];

	#region BGM
	public void PlayBGM()
	{
		if (CSystemConfig.IsSound() == false)
			return;

		m_asBGM.clip = m_acBGM;
		m_asBGM.loop = true;
		m_asBGM.Play();
	}

	public void StopBGM()
	{
		m_asBGM.Stop();
	}

	public void PauseBGM()
	{
		m_asBGM.Pause();
	}
	#endregion //BGM

	#region Effect
	void PlayEffect(AudioClip acEffect)
	{
		if (CSystemConfig.IsSound() == false)
			return;

		// PlayOneShot lets several effects overlap on one source without cutting each other off.
		m_asEffect.PlayOneShot(acEffect);
	}

	public void PlayButton()
	{
		PlayEffect(m_acButton);
	}

	public void PlayCoin()
	{
		PlayEffect(m_acCoin);
	}

	public void PlayManyCoins()
	{
		PlayEffect(m_acManyCoins);
	}

	public void PlayFootStep(int nIndex)
	{
		PlayEffect(m_acFootStep[nIndex]);
	}

	public void PlayBoost()
	{
		PlayEffect(m_acBoost);
	}

	public void PlayGameStart()
	{
		PlayEffect(m_acGameStart);
	}

	public void PlayGameOverByCar()
	{
		PlayEffect(m_acGameOverByCar);
	}

	public void PlayGameOverByMom()
	{
		PlayEffect(m_acGameOverByMom);
	}

	public void PlayDropPaper()
	{
		PlayEffect(m_acDropPaper);
	}

	public void PlayPaper()
	{
		PlayEffect(m_acPaper);
	}

	public void PlayGachaReady()
	{
		PlayEffect(m_acGachaReady);
	}

	/// <summary>
	/// A new gacha result gets its own clip.
	/// </summary>
	public void PlayGacha(bool bNew)
	{
		if (bNew)
			PlayEffect(m_acGachaNew);
		else
			PlayEffect(m_acGacha);
	}
	#endregion //Effect

	public void PlayVoice(int nVoice)
	{
		if (CSystemConfig.IsSound() == false || CSystemConfig.IsVoice() == false)
			return;

		// Setting the clip and then calling Play restarts the source, which cuts off any voice
		// still playing.
		m_asVoice.clip = m_acVoice[nVoice];
		m_asVoice.Play();
	}
}
