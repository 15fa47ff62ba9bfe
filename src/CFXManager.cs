/*
 * Pools the effects, so Init must run before either Play call: eight footprints parked far away
 * and one hidden bang object. Footprints are reused in turn, so the ninth footprint moves the
 * first one.
 */
using UnityEngine;
using System.Collections;

public class CFXManager : MonoBehaviour
{
	public GameObject m_goFootPrint;
	public GameObject m_goBang;

	private GameObject[]	m_goFootPrints = new GameObject[8];
	private int				m_nFootPrintIdx;
	private GameObject		m_goBangFX;

	public void Init()
	{
		// Footprint pool, out of sight
		for (int i = 0; i < m_goFootPrints.Length; i++)
		{
			m_goFootPrints[i] = Instantiate(m_goFootPrint);
			m_goFootPrints[i].transform.SetParent(transform);
			m_goFootPrints[i].transform.localPosition = new Vector3(9999.0f, 9999.0f, 9999.0f);
		}
		m_nFootPrintIdx = 0;

		m_goBangFX = Instantiate(m_goBang);
		m_goBangFX.transform.SetParent(transform);
		m_goBangFX.SetActive(false);
	}

	public void PlayFootPrint(Vector3 vecPos)
	{
		// A footprint stays where it was put until its slot comes round again.
		m_goFootPrints[m_nFootPrintIdx].transform.localPosition = vecPos;

		m_nFootPrintIdx++;
		if (m_nFootPrintIdx >= m_goFootPrints.Length)
			m_nFootPrintIdx = 0;
	}

	public void PlayBang(Vector3 vecPos)
	{
		m_goBangFX.transform.localPosition = vecPos;
		if (m_goBangFX.activeSelf == false)
			m_goBangFX.SetActive(true);

		// Restarting the coroutine keeps quick repeated bangs visible until 0.5 seconds after the
		// last one.
		StopCoroutine("HideBang");
		StartCoroutine("HideBang");
	}

	IEnumerator HideBang()
	{
		yield return new WaitForSeconds(0.5f);

		if (m_goBangFX.activeSelf)
			m_goBangFX.SetActive(false);
	}
}
