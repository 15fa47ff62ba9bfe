/*
 * Plays a short narrated cartoon as a timed sequence. Show localizes the speech labels and the
 * food picture, resets positions, makes every cut invisible and then starts the DisplayProcess
 * coroutine. The coroutine pauses background music and fades the cuts in one after another with
 * professor voice lines. It then slides the first page off to the left, plays two more voice
 * lines, and either advances loading (intro mode) or restores the banner ad, before resuming music
 * and deactivating its own GameObject. The m_bIntro flag set in Show is what picks that final
 * branch.
 */
using UnityEngine;
using System.Collections;

public class CUICartoonManager : MonoBehaviour
{
	public GameObject m_goPage01;
	public GameObject[] m_goCut= new GameObject[3];
	public UISprite m_uiSpriteFood;
	/// <summary>
	/// Label a receives the text for key "CartoonSpeech" plus a padded to three digits, so array
	/// order must match the key numbering.
	/// </summary>
	public UILabel[] m_uiLabelCartoonSpeech= new UILabel[7];

	/// <summary>
	/// Written by Show and read only at the end of DisplayProcess to choose between handing off to
	/// loading and bringing the banner back.
	/// </summary>
	private bool m_bIntro;

	void Start()
	{
	}

	void Update()
	{
	}

	public void Show(bool bIntro= false)
	{
		// 언어적용
		for (int a= 0; a < m_uiLabelCartoonSpeech.Length; a++)
		{
			m_uiLabelCartoonSpeech[a].trueTypeFont= GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CFontsManager>().GetLocalizingFont();
		}

		m_bIntro= bIntro;

		// The banner is hidden only outside intro mode, which is the same case in which
		// DisplayProcess shows it again at the end.
		if (m_bIntro == false) GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CAdsManager>().HideBannerView();

		for (int a= 0; a < m_uiLabelCartoonSpeech.Length; a++)
		{
			// For example, a = 4 gives the key "CartoonSpeech004".
			string strKey= "CartoonSpeech" + a.ToString("000");
			m_uiLabelCartoonSpeech[a].text= CLanguageManager.GetLanguage(strKey);
		}

		if (CLanguageManager.GetGameLanguage() == (int)CLanguageManager.LANGUAGE.KOREAN) m_uiSpriteFood.spriteName= "cartoon_food_kimchi";
		else m_uiSpriteFood.spriteName= "cartoon_food_broccoli";

		transform.localPosition= new Vector3(0.0f, 0.0f, 0.0f);

		m_goPage01.transform.localPosition= new Vector3(0.0f, 0.0f, 0.0f);

		// Every sprite and label under each cut starts at zero alpha so the coroutine can fade
		// them in from nothing.
		for (int a= 0; a < m_goCut.Length; a++)
		{
			UISprite[] uiSpriteList= m_goCut[a].GetComponentsInChildren<UISprite>();
			foreach (UISprite uiSprite in uiSpriteList) uiSprite.alpha= 0.0f;

			UILabel[] uiLabelList= m_goCut[a].GetComponentsInChildren<UILabel>();
			foreach (UILabel uiLabel in uiLabelList) uiLabel.alpha= 0.0f;
		}

		StartCoroutine("DisplayProcess");
	}

	IEnumerator DisplayProcess()
	{
		float fProcessTime= 1.0f;
		float fAlpha= 0.0f;
		int nPage= 0;

		// Pause lengths in seconds after each voice line: entries 0 to 3 follow the cut voices, 4
		// and 5 follow the two lines after the page slide, and Korean uses its own timings.
		float[] fWaitTime= new float[6];

		if (CLanguageManager.GetGameLanguage() == (int)CLanguageManager.LANGUAGE.KOREAN)
		{
			fWaitTime[0]= 2.0f;
			fWaitTime[1]= 3.0f;
			fWaitTime[2]= 3.0f;
			fWaitTime[3]= 2.0f;
			fWaitTime[4]= 3.0f;
			fWaitTime[5]= 2.0f;
		}
		else
		{
			fWaitTime[0]= 3.0f;
			fWaitTime[1]= 3.0f;
			fWaitTime[2]= 2.5f;
			fWaitTime[3]= 3.0f;
			fWaitTime[4]= 2.7f;
			fWaitTime[5]= 2.4f;
		}

		GameObject.FindGameObjectWithTag("SoundsManager").GetComponent<CSoundsManager>().PauseBGM();

		// Cuts are revealed strictly in array order, and fAlpha and nPage carry across iterations
		// of this loop.
		for (int a= 0; a < m_goCut.Length; a++)
		{
			UISprite[] uiSpriteList= m_goCut[a].GetComponentsInChildren<UISprite>();
			UILabel[] uiLabelList= m_goCut[a].GetComponentsInChildren<UILabel>();

			while (true)
			{
				yield return new WaitForEndOfFrame();

				// With fProcessTime at 1.0 a fade takes about one second; at 60 frames per second
				// alpha rises by about 0.0167 per frame. The last frame can push it slightly past
				// 1.
				fAlpha+= fProcessTime * Time.deltaTime;

				foreach (UISprite uiSprite in uiSpriteList) uiSprite.alpha= fAlpha;
				foreach (UILabel uiLabel in uiLabelList) uiLabel.alpha= fAlpha;

				if (fAlpha >= 1.0f)
				{
					// nPage tracks the cut index. The third cut plays two voice lines back to
					// back, and any cut after it moves on with no voice or wait.
					if (nPage == 0)
					{
						GameObject.FindGameObjectWithTag("SoundsManager").GetComponent<CSoundsManager>().PlayVoice((int)CSoundsManager.VOICE.VOICE_PROFESSOR_1);
						yield return new WaitForSeconds(fWaitTime[0]);
					}
					else if (nPage == 1)
					{
						GameObject.FindGameObjectWithTag("SoundsManager").GetComponent<CSoundsManager>().PlayVoice((int)CSoundsManager.VOICE.VOICE_PROFESSOR_2);
						yield return new WaitForSeconds(fWaitTime[1]);
					}
					else if (nPage == 2)
					{
						GameObject.FindGameObjectWithTag("SoundsManager").GetComponent<CSoundsManager>().PlayVoice((int)CSoundsManager.VOICE.VOICE_PROFESSOR_3);
						yield return new WaitForSeconds(fWaitTime[2]);

						GameObject.FindGameObjectWithTag("SoundsManager").GetComponent<CSoundsManager>().PlayVoice((int)CSoundsManager.VOICE.VOICE_PROFESSOR_4);
						yield return new WaitForSeconds(fWaitTime[3]);
					}

					// Reset so the next cut fades from zero, and the break moves on to that cut.
					fAlpha= 0.0f;
					nPage++;

					break;
				}
			}
		}


		GameObject.FindGameObjectWithTag("SoundsManager").GetComponent<CSoundsManager>().PlayPaper();

		// The page moves left at 700 units per second from the x of 0 set in Show, so it reaches
		// -700 after about one second.
		while (true)
		{
			yield return new WaitForEndOfFrame();

			Vector3 vecPoz= m_goPage01.transform.localPosition;
			vecPoz.x-= 700.0f * Time.deltaTime;
			m_goPage01.transform.localPosition= vecPoz;

			if (vecPoz.x <= -700.0f)
			{
				GameObject.FindGameObjectWithTag("SoundsManager").GetComponent<CSoundsManager>().PlayVoice((int)CSoundsManager.VOICE.VOICE_PROFESSOR_5);
				yield return new WaitForSeconds(fWaitTime[4]);

				GameObject.FindGameObjectWithTag("SoundsManager").GetComponent<CSoundsManager>().PlayVoice((int)CSoundsManager.VOICE.VOICE_PROFESSOR_6);
				yield return new WaitForSeconds(fWaitTime[5]);
				break;
			}
		}

		// Intro mode hands control to the gameplay loader; otherwise the banner hidden in Show
		// returns.
		if (m_bIntro == true) GameObject.FindGameObjectWithTag("GamePlay").GetComponent<CGamePlayManager>().NextLoading();
		else GameObject.FindGameObjectWithTag("GameEngine").GetComponent<CAdsManager>().ShowBannerView();

		GameObject.FindGameObjectWithTag("SoundsManager").GetComponent<CSoundsManager>().PlayBGM();

		// The cartoon hides itself once the whole sequence has finished.
		gameObject.SetActive(false);		
	}

}
