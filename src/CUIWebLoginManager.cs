/*
 * Waiting overlay for web login. ShowWebLogin moves the panel to the origin and starts a dot
 * animation; HideWebLogin stops the animation by name and moves the panel to (9999, 9999, 9999).
 * WriteMsg sets the message label on its own.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CUIWebLoginManager : MonoBehaviour
{
    public UILabel m_uiLabelLoading;
    public UILabel m_uiLabelMsg;

    private int m_nIndex = 0;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ShowWebLogin()
    {
        m_uiLabelLoading.text = string.Empty;

        // Position
        this.gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);

        StartCoroutine("ProcessLoadingBar");
    }

    public void HideWebLogin()
    {
        StopCoroutine("ProcessLoadingBar");

        // Position
        this.gameObject.transform.localPosition = new Vector3(9999f, 9999f, 9999f);
    }

    /// <summary>
    /// Each half second adds one dot; after six dots the count resets and the next tick starts
    /// again at one. m_nIndex is a field while strLabel starts empty on each start, so restarting
    /// after a mid-cycle hide gives a shorter first cycle.
    /// </summary>
    IEnumerator ProcessLoadingBar()
    {
        string strLabel = string.Empty;

        while (true)
        {
            m_nIndex++;

            strLabel += ".";
            m_uiLabelLoading.text = strLabel;
            if (m_nIndex >= 6)
            {
                m_nIndex = 0;
                strLabel = string.Empty;
            }
            
            yield return new WaitForSeconds(0.5f);
        }
    }

    public void WriteMsg(string strMsg)
    {
        m_uiLabelMsg.text = strMsg;
    }
}
