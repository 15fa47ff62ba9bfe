/*
 * Drives a notice popup with two modes. Types 102 and 103 show an ad-bonus panel that grants one
 * to three random items and a coin amount; any other type shows a plain message with a cancel
 * button. Show records the type, and OnClickOk later uses it to open a localized link for 100 or
 * 101, or to credit the game-over screen's coins for 102 or 103. Closing runs the exit animation
 * through AnimationEntity and deactivates the popup once the animation finishes.
 */
using UnityEngine;
using TRLib;

public class CUIPopupNoticeManager : MonoBehaviour {

	public Transform	exitButton;
	public string		exitAnimationName;
	
	public GameObject	m_goNoticeBG;
	public GameObject	m_goBtnCancel;
	public GameObject	m_goAdsBonus;
	public UILabel		m_uiLabelCoins;
	public UILabel		m_uiLabelMsg;
	public UILabel		m_uiLabelBonusTitle;
	
	/// <summary>
	/// Set by Show and read by OnClickOk to choose the action.
	/// </summary>
	private int			m_nType;
	
	public UISprite[]		m_uiSpriteBlock = new UISprite[3];
	
	// Use this for initialization
	void Start () {
		m_uiLabelMsg.trueTypeFont = GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CFontsManager>().GetLocalizingFont();
		
		m_uiLabelBonusTitle.trueTypeFont = GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CFontsManager>().GetLocalizingFont();
		m_uiLabelBonusTitle.text = CLanguageManager.GetLanguage("AdsBonusTitle");
		
		// The background is centered, then hidden until it is needed.
		m_goNoticeBG.transform.localPosition = new Vector3(0,0,0);
		m_goNoticeBG.SetActive(false);
		
		//-----------------------
		// ok
		UIEventListener listener = exitButton.GetComponent<UIEventListener>();
		
		if (listener == null)
		{
			listener = exitButton.gameObject.AddComponent<UIEventListener>();	
		}
		
		// Wires the exit button to OnExit, adding a listener component if none is present.
		listener.onClick	= this.OnExit;
	}
	
	// Update is called once per frame
	void Update () {
	
	
	}
	
	void OnExit(GameObject obj)
	{
		m_goNoticeBG.SetActive(false);
		
		// animations
		AnimationEntity animationPlay = GetComponent<AnimationEntity>();
		
		if (animationPlay == null)
		{
			// Added on demand so OnExit works without a preconfigured component.
			animationPlay = gameObject.AddComponent<AnimationEntity>();	
		}
		
		
			
		// Deactivation waits for the exit animation's finish callback.
		AnimationEntity.OnAnimationFinishDelegate callback = delegate(AnimationEntity animationEntity)
		{
			gameObject.SetActive(false);
		};
		
		
		
		animationPlay.Play(exitAnimationName, callback, true);
	}
	
	public void Show(string strMsg, int nType)
	{
		m_nType = nType;
		Debug.Log("Show Notice : " + strMsg);
		if(nType == 102 || nType == 103)
		{
			m_uiLabelMsg.text = string.Empty;
			if(m_goBtnCancel.activeSelf == true)
			{
				m_goBtnCancel.SetActive(false);
			}
			if(m_goAdsBonus.activeSelf == false)
			{
				m_goAdsBonus.SetActive(true);
			}
			
			// All three item sprites start hidden; only the ones chosen below become visible.
			for(int i = 0; i < m_uiSpriteBlock.Length; ++ i)
				m_uiSpriteBlock[i].alpha = 0;
			
			if(nType == 102)
				m_uiLabelCoins.text = Config.GetAdsPrice(true).ToString();
			else
				m_uiLabelCoins.text = Config.GetAdsPrice(false).ToString();
			
			// Range(0, 100) gives 0 to 99, so the odds are 70% for one item, 20% for two and 10%
			// for three.
			int nRand = Random.Range(0, 100);
			int nCnt = 0;
			if(nRand < 70)
				nCnt = 1;
			else if(nRand < 90)
				nCnt = 2;
			else
				nCnt = 3;
			
			InitBonusBlock(nCnt);
		}
		else
		{
			if(m_goBtnCancel.activeSelf == false)
			{
				m_goBtnCancel.SetActive(true);
			}
			if(m_goAdsBonus.activeSelf == true)
			{
				m_goAdsBonus.SetActive(false);
			}
			
			m_uiLabelMsg.text = strMsg;
		}
	}
	
	void InitBonusBlock(int nCnt)
	{
		// One item uses the middle slot, two use the outer slots, and three fill all slots.
		if(nCnt == 1)
		{
			DisplayBonusBlock(1);
		}
		else if(nCnt == 2)
		{
			DisplayBonusBlock(0);
			DisplayBonusBlock(2);
		}
		else if(nCnt == 3)
		{
			DisplayBonusBlock(0);
			DisplayBonusBlock(1);
			DisplayBonusBlock(2);
		}
	}
	
	void DisplayBonusBlock(int nIndex)
	{
		m_uiSpriteBlock[nIndex].alpha = 1f;
		// Range(0, 8) picks an item type from 0 to 7, which is credited as soon as it is
		// displayed, before OK is pressed.
		int nBlock = Random.Range(0, 8);
		
		m_uiSpriteBlock[nIndex].spriteName = "icon_food" + nBlock.ToString("000");
		CBlockBonusInfo.AddBlockCnt(nBlock);
	}
	
	public void Hide()
	{
		// Hide shares OnExit's path; OnExit does not read its argument.
		this.OnExit(null);
	}
	
	public void OnClickOk()
	{
		switch(m_nType)
		{
		case 100:
			Application.OpenURL(CLanguageManager.GetLanguage("twitterurl"));
			break;
		case 101:
			Application.OpenURL(CLanguageManager.GetLanguage("facebookurl"));
			break;
		case 102:
			GameObject.FindGameObjectWithTag("UIGameOver").GetComponent<CUIGameOverManager>().AddCoin(Config.GetAdsPrice(true));
			break;
		case 103:
			GameObject.FindGameObjectWithTag("UIGameOver").GetComponent<CUIGameOverManager>().AddCoin(Config.GetAdsPrice(false));
			break;
		}
		
		// Every type, including unlisted ones, closes the popup after its action.
		Hide();
	}
}
