/// <summary>
/// Design data of one snack (block) bonus: the block types and counts a level needs, and the bonus
/// value per level.
/// </summary>
public struct BlockBonusData
{
	public int		m_nIndex;
	public int		m_nNeedBlockTypeCnt;
	public int[]	m_nNeedBlockType;
	public int[]	m_nNeedBlockCnt;
	public int[]	m_nBonusValue;
	public int		m_nMaxLevel;
}
