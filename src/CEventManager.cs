/*
 * Keeps numbered event flags in SecurityPlayerPrefs, one key per index, and CheckEvent turns a
 * flag into a final state. A stored value of 10 or more is returned as is. Below that, only index
 * 0 is settled: it compares today's local date with a fixed cutoff and stores 10 once past it, or
 * 1 before it.
 */
using UnityEngine;

public class CEventManager : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    
    }
    
    // Update is called once per frame
    void Update()
    {
    
    }

    #region ---Event---

    /// <summary>
    /// Any index other than 0 whose stored value is below 10 is returned unchanged and nothing is
    /// written.
    /// </summary>
    public int CheckEvent(int nIndex)
    {
        int nIsEvent = GetEventValue(nIndex);
        if (nIsEvent >= 10)
            return nIsEvent;

        // 마우스 게임 : 2016 09 18
        if(nIndex == 0)
        {
            int nYear = System.DateTime.Now.Year;
            int nMonth = System.DateTime.Now.Month;
            int nDay = System.DateTime.Now.Day;

            // The year is compared first, then the month, then the day. A later year passes; in
            // the cutoff year only a later month passes, or the same month with a later day.
            if (nYear > 2016 || (nYear == 2016 && (nMonth > 9 || (nMonth == 9 && nDay > 18))))
            {
                SetEventValue(nIndex, 10);
                nIsEvent = 10;
            }
            else
            {
                // 1, 그때까지 들어온사람
                SetEventValue(nIndex, 1);
                nIsEvent = 1;
            }
        }
        
        return nIsEvent;
    }

    public int GetEventValue(int nIndex)
    {
        // Index 7 gives the key "Event0007". The value 0 is passed as the default for a key that
        // was never set.
        string strKey = "Event" + nIndex.ToString("0000");
        int nValue = SecurityPlayerPrefs.GetInt(strKey, 0);

        return nValue;
    }

    public void SetEventValue(int nIndex, int nValue)
    {
        string strKey = "Event" + nIndex.ToString("0000");
        SecurityPlayerPrefs.SetInt(strKey, nValue);
    }
    #endregion
}
