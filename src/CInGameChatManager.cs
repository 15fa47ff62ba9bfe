using UnityEngine;
using System.Collections;

public class CInGameChatManager : MonoBehaviour {

	public	UILabel		m_uiLabelChat;

	// Use this for initialization
	void Start () {


	}

	// Update is called once per frame
	void Update () {


	}



	public void ShowChat(string strMsg)
	{
		m_uiLabelChat.text = strMsg;

		StartCoroutine ("ProcessDisplay");
	}

	IEnumerator ProcessDisplay()
	{
		yield return new WaitForSeconds (5f);

		Destroy (this.gameObject);
	}

	public void DestroyChat()
	{
		Destroy(this.gameObject);
	}

}
