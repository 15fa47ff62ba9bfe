using UnityEngine;

public class CGAManager : MonoBehaviour
{
	//==============================
	// * googleAnalytics - <GoogleAnalyticsV3> 구글 애널리틱스 컴포넌트
	//==============================
	public GoogleAnalyticsV3 googleAnalytics;
	
	//==============================
	// * instance - CGAManager의 인스턴스
	//==============================
	public static CGAManager instance = null;

	//==============================
	// * Awake() - 첫 스크립트 시작시 호출되는 함수
	//==============================
	void Awake()
	{
		// 인스턴스 지정
		if(instance == null)
		{
			instance = this;
		}
		else if(instance != this)
		{
			Destroy(gameObject);
			return;
		}

		// 구글 아날리틱스 세션 시작
		Instantiate(googleAnalytics);
		googleAnalytics.StartSession();
	}

	//==============================
	// * OnApplicationQuit() - 스크립트 종료시 호출되는 함수
	//==============================
	void OnApplicationQuit()
	{
		// 구글 아날리틱스 종료
		googleAnalytics.StopSession();
	}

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
	// * WriteLogPlay() - 선택한 캐릭터 정보 생성
	//==============================
	public void WriteLogPlay(int nCharacterIdx)
	{
		string strCharacter = "Character : " + nCharacterIdx.ToString("000");

		instance.googleAnalytics.LogEvent("Play", "PlayCharacter", strCharacter, 1);
	}

	//==============================
	// * WriteLogPlayScore() - 게임 점수 정보 생성
	//==============================
	public void WriteLogPlayScore(int nScore)
	{
		// 10의 자리에서 내림

		int nTempScore = (int)(nScore/100f) * 100;
		string strScore = "Score : " + nTempScore.ToString("00000");

		instance.googleAnalytics.LogEvent("Score", "RecordScore", strScore, 1);
	}
	
	//==============================
	// * WriteLogPlayMode() - 게임 모드 정보 생성
	// 0 : 일반모드
	// 1 : 한손모드
	// 2 : 거꾸로 모드
	// 3 : 왼손잡이 모드
	//==============================
	public void WriteLogPlayMode(int nMode)
	{
		string strMode = "Mode : " + nMode.ToString("00");
		
		instance.googleAnalytics.LogEvent("Mode", "PlayMode", strMode, 1);
	}
}
