/*
 * Shows one of two logos at start, index 1 when Config.IsIndia() is true and index 0 otherwise,
 * after hiding both.
 */
using UnityEngine;

public class CUILogoManager : MonoBehaviour
{
	public GameObject m_goUICamera;
	public GameObject[] m_goLogo = new GameObject[2];
    void Start ()
    {
		if (Config.IsIndia())
			ShowLogo(1);
		else
			ShowLogo(0);
    }
	
    void Update ()
    {
        
    }

	void ShowLogo(int nIndex)
	{
		for (int i = 0; i < m_goLogo.Length; i++)
		{
			if (m_goLogo[i].activeSelf)
				m_goLogo[i].SetActive(false);
		}

		m_goLogo[nIndex].SetActive(true);
	}
}
