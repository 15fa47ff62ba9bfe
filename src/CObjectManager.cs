/*
 * Makes one hidden player instance per character in InitObjectManager. GetPlayer then shows the
 * requested one and hides all the others, so after each call exactly one player is active. Chat
 * message objects are returned by type index.
 */
using UnityEngine;

public class CObjectManager : MonoBehaviour
{
	public enum GAMEOBJECT_ID
	{
		CHAT_ID_INGAME = 4
	};

	public GameObject m_goPlayer;
	public GameObject[] m_goUIChatMsg = new GameObject[5];

	private GameObject[] m_goPlayers;

	public void InitObjectManager()
	{
		// One player for each character, hidden until asked for
		m_goPlayers = new GameObject[Config.GetMaxCharacterCnt()];
		for (int i = 0; i < m_goPlayers.Length; i++)
		{
			m_goPlayers[i] = Instantiate(m_goPlayer);
			// The names run Player0000, Player0001 and so on.
			m_goPlayers[i].name = "Player" + i.ToString("0000");
			m_goPlayers[i].transform.SetParent(transform);
			m_goPlayers[i].SetActive(false);
		}
	}

	public GameObject GetPlayer(int nCharacter)
	{
		for (int i = 0; i < m_goPlayers.Length; i++)
		{
			if (i == nCharacter)
			{
				if (m_goPlayers[i].activeSelf == false)
					m_goPlayers[i].SetActive(true);
			}
			else
			{
				if (m_goPlayers[i].activeSelf)
					m_goPlayers[i].SetActive(false);
			}
		}

		return m_goPlayers[nCharacter];
	}

	public GameObject GetUIChatMsg(int nType)
	{
		return m_goUIChatMsg[nType];
	}
}
