/*
 * Shows a tip string and makes this object pulse. Each frame its uniform scale grows or shrinks at
 * a fixed rate, reversing at 1.05 and 0.95.
 */
using UnityEngine;

public class CUITipManager : MonoBehaviour
{
    public UILabel m_uiLabelTip;
    /// <summary>
    /// A rate in scale units per second, not a duration. At 0.2, going from 0.95 to 1.05 takes
    /// about 0.5 s.
    /// </summary>
    private float m_fBoundingTime = 0.2f;
    private int m_nBoundingDirection = 0;

    void Update()
    {
        float fDeltaTime = Time.deltaTime;
        float fLocalScale = this.transform.localScale.x;
        if (m_nBoundingDirection == 0)
        {
            fLocalScale += (fDeltaTime * m_fBoundingTime);
        }
        else
        {
            fLocalScale -= (fDeltaTime * m_fBoundingTime);
        }

        this.transform.localScale = new Vector3(fLocalScale, fLocalScale, fLocalScale);
        // The direction flips only after the new scale is applied, so the scale can pass a bound
        // by up to one frame's step.
        if (fLocalScale >= 1.05f)
        {
            m_nBoundingDirection = 1;
        }
        else if (fLocalScale <= 0.95f)
        {
            m_nBoundingDirection = 0;
        }
    }

    public void Show(string strTip)
    {
        m_uiLabelTip.trueTypeFont = GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CFontsManager>().GetLocalizingFont();
        m_uiLabelTip.text = strTip;
    }
}
