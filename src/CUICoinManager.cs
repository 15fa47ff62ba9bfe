/*
 * Shows a floating "+N" coin label. GetCoin places it low on screen and sets state 1, which drifts
 * it upward until its local y reaches -100. State 2 then keeps it for one second before Hide parks
 * it far off-screen. Leaving the PLAY state hides it at once.
 */
using UnityEngine;

public class CUICoinManager : MonoBehaviour
{
	public UILabel m_uiLabelCoin;

	private int m_nState;
	private float m_fDeltaTime;

	void Start()
	{
		Hide();
	}

	void Update()
	{
		// Outside play, a visible label is hidden, while an idle one simply skips the frame.
		if (CSystemConfig.stateGame != CSystemConfig.STATE.PLAY)
		{
			if (m_nState != 0) Hide();
			else return;
		}

		if (m_nState == 0)
		{
			return;
		}
		else if (m_nState == 1)
		{
			m_fDeltaTime= Time.deltaTime;

			Vector3 vecMove= Vector3.zero;
			vecMove.y+= 1.0f;
			vecMove.Normalize();
			vecMove*= (m_fDeltaTime * 0.5f);

			transform.Translate(vecMove);

			if (transform.localPosition.y >= -100.0f)
			{
				m_fDeltaTime= 0.0f;
				m_nState= 2;
			}
		}

		// This is not an else branch, so state 2 starts counting on the same frame that state 1
		// ends.
		if (m_nState == 2)
		{
			m_fDeltaTime+= Time.deltaTime;

			if (m_fDeltaTime >= 1.0f) Hide();
		}
	}

	public void GetCoin(int nCoin)
	{
		transform.localPosition= new Vector3(-60.0f, -150.0f, 0.0f);

		m_uiLabelCoin.text= "+ " + nCoin.ToString();

		m_fDeltaTime= 0.0f;
		m_nState= 1;
	}

	public void Hide()
	{
		m_nState= 0;
		transform.localPosition= new Vector3(9999.0f, 9999.0f, 0.0f);
	}

}
