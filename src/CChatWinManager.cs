/*
 * Fills one chat entry's widgets, then shifts it up or down by a given offset on each update and
 * removes it once the shared chat counter is 30 or more past its own index.
 */
using UnityEngine;

public class CChatWinManager : MonoBehaviour {

	public int m_nType;
	public UISprite	m_uiSpriteChatBg;
	public UISprite m_uiSpriteCharacter;
	public UILabel	m_uiLabelNick;
	public UILabel	m_uiLabelMsg;
	public UILabel	m_uiLableTime;
	
	int				m_nChatIndex;
	
	public void ShowChat(int nChatIndex, int nCharacterIndex, string strNick, string strMsg, string strTime)
	{
		m_nChatIndex = nChatIndex;
		// Types below 100 also set background alpha and time; type 0 skips the portrait and
		// nickname.
		if(m_nType < 100)
		{
			m_uiSpriteChatBg.alpha = 0.7f;
			m_uiLableTime.text = strTime;
			if(m_nType != 0)
			{
				string strSprite = "sprite_cutin_" + nCharacterIndex.ToString("0000");
				m_uiSpriteCharacter.spriteName = strSprite;
				m_uiLabelNick.text = strNick;
			}
		}
		m_uiLabelMsg.text = strMsg;
	}
	
	public void UpdateChat(int nNowChatIndex, float fYPoz)
	{
		if(nNowChatIndex >= m_nChatIndex + 30)
		{
			Destroy(this.gameObject);
		}
		
		Vector3 vPos = this.gameObject.transform.localPosition;
		vPos.y += fYPoz;
		this.gameObject.transform.localPosition = vPos;
	}
	
	public void DestroyChat()
	{
		Destroy(this.gameObject);
	}
}
