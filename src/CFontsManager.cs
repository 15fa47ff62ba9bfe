using UnityEngine;

public class CFontsManager : MonoBehaviour 
{
	//==============================
	// * m_fDefault - <Font> 기본 폰트
	// * m_fChinese - <Font> 중국어 폰트
	//==============================
	public Font m_fDefault;
	public Font m_fChinese;

	//==============================
	// * Start() - 게임 시작시 호출되는 함수
	//==============================
	void Start () 
	{
		
	}

	//==============================
	// * Update() - 매 프레임마다 호출되는 함수
	//==============================
	void Update () 
	{
		
	}

	//==============================
	// * GetLocalizingFont() - 게임 현지화 폰트 전송
	// - Return : 게임 현지화 폰트 반환
	// -> 현지화 언어가 SystemLanguage.Chinese이면 m_fChinese 폰트 반환, 나머지는 기본 폰트 반환
	//==============================
	public Font GetLocalizingFont()
	{
		// m_fChinese 폰트를 쓰는 언어인 경우
		if(CLanguageManager.GetGameLanguage() == (int)SystemLanguage.Chinese)
		{
			return m_fChinese;
		}
		
		// 나머지 언어
		return m_fDefault;
	}
}
