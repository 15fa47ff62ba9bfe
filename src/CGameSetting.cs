/*
 * Holds ad, share and reward settings. The getters return only the Android ID fields and the URL,
 * and the coin rewards are kept encoded in memory and decoded on each read.
 */
using UnityEngine;

public class CGameSetting : MonoBehaviour
{
	public string strAdmobBannerAndroid;
	public string strAdmobBannerIOS;
	public string strAdmobInterADSAndroid;
	public string strAdmobInterADSIOS;
	public string strUnityAdsAndroid;
	public string strUnityAdsIOS;
	public string strFBURL;

    // 2017. 12. 21
    int							m_nAdsCoin;
	int							m_nFBCoin;


	// Use this for initialization
	void Start()
	{
		// The rewards are 20 and 100, stored encoded here and decoded by GetAdsCoin and GetFBCoin.
		m_nAdsCoin = CTRAntiMemoryHack.EncryptionInt(20);
		m_nFBCoin = CTRAntiMemoryHack.EncryptionInt(100);
	}

	// Update is called once per frame
	void Update()
	{

	}

	public string GetAdmobBannerID()
	{
		return strAdmobBannerAndroid;
	}

	public string GetAdmobInterID()
	{
		return strAdmobInterADSAndroid;
	}
	

	public string GetUnityAdsID()
	{
		return strUnityAdsAndroid;
	}


	public string GetFBURL()
	{
		return strFBURL;
	}

	public int GetAdsCoin()
	{
		return CTRAntiMemoryHack.DecryptionInt(m_nAdsCoin);
	}

	public int GetFBCoin()
	{
		return CTRAntiMemoryHack.DecryptionInt(m_nFBCoin);
	}
}
