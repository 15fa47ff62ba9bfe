using UnityEngine;

public class CAniButtonManager : MonoBehaviour {
	
	float			m_fTotalDelta;
	
	// Use this for initialization
	void Start () {
	
	
	}
	
	// Update is called once per frame
	void Update () {
		m_fTotalDelta += Time.deltaTime;
		
		if(m_fTotalDelta > 2f)
		{
			m_fTotalDelta = 0f;
			GetComponentInChildren<Animation>().Play();
		}
	
	}
}
