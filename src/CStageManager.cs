/*
 * Tracks cars on the roads ahead: each of the Config.GetStagesCnt() slots holds one road index and
 * possibly a car crossing it. InitStageManager must size the arrays first, InitStage loads the
 * first roads, and LoadRoad reuses a slot for a farther road. During play, a car within 0.5 of the
 * player in both x and z ends the game.
 */
using UnityEngine;

public class CStageManager : MonoBehaviour
{
	private const float	ROAD_LENGTH = 6.4f;
	private const float	ROAD_HALF_WIDTH = 5.0f;

	// One slot a road: slot = road index % stage count
	private int[]		m_nRoadIdx;
	private bool[]		m_bCar;
	private float[]		m_fCarX;
	private float[]		m_fCarSpeed;

	void Update()
	{
		if (CSystemConfig.stateGame != CSystemConfig.STATE.PLAY)
			return;

		float fDeltaTime = Time.deltaTime;
		Vector3 vecPlayer = GameObject.FindGameObjectWithTag("GamePlay").GetComponent<CGamePlayManager>().m_goPlayer.transform.localPosition;

		for (int i = 0; i < m_nRoadIdx.Length; i++)
		{
			if (m_bCar[i] == false)
				continue;

			// Crossing, then round again from the other side
			m_fCarX[i] += m_fCarSpeed[i] * fDeltaTime;
			if (m_fCarX[i] > ROAD_HALF_WIDTH)
				m_fCarX[i] = -ROAD_HALF_WIDTH;
			else if (m_fCarX[i] < -ROAD_HALF_WIDTH)
				m_fCarX[i] = ROAD_HALF_WIDTH;

			// A car drives along the middle of its road, so road 4 puts it at z 6.4*4+3.2=28.8.
			float fCarZ = ROAD_LENGTH * m_nRoadIdx[i] + ROAD_LENGTH * 0.5f;
			if (System.Math.Abs(m_fCarX[i] - vecPlayer.x) < 0.5f && System.Math.Abs(fCarZ - vecPlayer.z) < 0.5f)
			{
				if (Config.IsNeverDie() == false)
					GameObject.FindGameObjectWithTag("GamePlay").GetComponent<CGamePlayManager>().GameOver(1);
			}
		}
	}

	public void InitStageManager()
	{
		int nCnt = Config.GetStagesCnt();
		m_nRoadIdx = new int[nCnt];
		m_bCar = new bool[nCnt];
		m_fCarX = new float[nCnt];
		m_fCarSpeed = new float[nCnt];
	}

	public void InitStage()
	{
		for (int i = 0; i < Config.GetStagesCnt(); i++)
		{
			LoadRoad(i);
		}
	}

	public void LoadRoad(int nIndex)
	{
		// With 5 slots, road 7 takes slot 2 and replaces road 2.
		int nSlot = nIndex % Config.GetStagesCnt();

		m_nRoadIdx[nSlot] = nIndex;
		m_bCar[nSlot] = false;

		// No car on the first roads
		if (nIndex < 3)
			return;

		// There is a one-in-three chance of a car, and its speed falls between half and all of the
		// maximum.
		if (Random.Range(0, 3) == 0)
		{
			m_bCar[nSlot] = true;
			m_fCarSpeed[nSlot] = Random.Range(Config.GetMaxCopCarSpeed() * 0.5f, Config.GetMaxCopCarSpeed());
			m_fCarX[nSlot] = Random.Range(-ROAD_HALF_WIDTH, ROAD_HALF_WIDTH);

			// From the left or from the right
			if (Random.Range(0, 2) == 0)
				m_fCarSpeed[nSlot] *= -1.0f;
		}
	}
}
