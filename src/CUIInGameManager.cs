/*
 * Controls the in-game HUD. Show resets the pause and play buttons, hides the coin UI and the
 * point popup, and offers the pause button only while not network-connected. Pause and play swap
 * their buttons and set Time.timeScale to 0 or 1.
 */
using UnityEngine;
using System.Collections;

public class CUIInGameManager : MonoBehaviour
{
	public	GameObject	m_goPause = null;
	public	GameObject	m_goPlay = null;
	public	GameObject	m_goAddPoint = null;
	public	UILabel		m_uiLabelAddPoint = null;
	public	GameObject	m_goBtnPause = null;

	public	GameObject[]	m_goLife = new GameObject[5];

	void Start()
	{
	}

	void Update()
	{

	}

	public	void	Show()
	{
		if ( m_goPlay.activeSelf )
		{
			m_goPlay.SetActive(false);
		}

		GameObject.FindGameObjectWithTag("UICoin").GetComponent<CUICoinManager>().Hide();

		HideAddPoint();

		if ( GameObject.FindGameObjectWithTag("Network").GetComponent<CNetworkManager>().IsConnect() )
		{
			HideBtnPause();
		}
		else
		{
			ShowBtnPause();
		}

		this.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
	}

	public	void	GetPoint(int nPoint)
	{
		m_uiLabelAddPoint.text = "+ " + nPoint.ToString();

		StartCoroutine("ShowAddPoint");
	}

	/// <summary>
	/// WaitForSeconds follows scaled time, so while Time.timeScale is 0 the popup stays up until
	/// play resumes.
	/// </summary>
	IEnumerator ShowAddPoint()
	{
		m_goAddPoint.transform.localPosition = new Vector3(0f, 0f, 0f);
		yield return new WaitForSeconds(1.5f);
		HideAddPoint();
	}

	public	void	HideAddPoint()
	{
		// Hidden by moving it far off-screen rather than deactivating it; ShowAddPoint brings it
		// back by moving it to the origin.
		m_goAddPoint.transform.localPosition = new Vector3(9999f, 9999f, 0f);
	}

	public	void	OnClickPause()
	{
		if ( !m_goPlay.activeSelf )
		{
			m_goPlay.SetActive(true);
		}
		if ( m_goPause.activeSelf )
		{
			m_goPause.SetActive(false);
		}

		Time.timeScale = 0f;
	}

	public	void	OnClickPlay()
	{
		if ( m_goPlay.activeSelf )
		{
			m_goPlay.SetActive(false);
		}
		if ( !m_goPause.activeSelf )
		{
			m_goPause.SetActive(true);
		}

		Time.timeScale = 1f;
	}

	public	void	ShowBtnPause()
	{
		if ( !m_goBtnPause.activeSelf )
		{
			m_goBtnPause.SetActive(true);
		}
	}

	public	void	HideBtnPause()
	{
		if ( m_goBtnPause.activeSelf )
		{
			m_goBtnPause.SetActive(false);
		}
	}

	/// <summary>
	/// Activates the first nLife entries and deactivates the rest; with five entries, nLife 3 turns
	/// on entries 0 to 2 and turns off 3 and 4, and a value of 0 or less hides all of them.
	/// </summary>
	public	void	UpdateUILife(int nLife)
	{
		for ( int i = 0; i < m_goLife.Length; i++ )
		{
			if ( i < nLife )
			{
				if ( !m_goLife[i].activeSelf )
				{
					m_goLife[i].SetActive(true);
				}
			}
			else
			{
				if ( m_goLife[i].activeSelf )
				{
					m_goLife[i].SetActive(false);
				}
			}
		}
	}

}
