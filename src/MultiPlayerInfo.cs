/// <summary>
/// One player of a multiplay room: who, the room's points, and the race state the minimap follows.
/// </summary>
public struct MultiPlayerInfo
{
	public bool		bActive;
	public int		nID;
	public int		nCharacter;
	public string	strName;
	public int		nState;
	public int		nScore;
	public int		nGameScore;
	public int		nGameBonusScore;
	public int		nReadyState;

	public int		nGameState;
	public bool		bGameBoost;
	public float	fGameAcceleration;
	public float	fGameMaxSpeed;
	public float	fGameGoSpeed;
	public float	fGameBoostSpeed;
	public float	fGameDistance;
}
