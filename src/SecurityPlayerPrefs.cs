using UnityEngine;

/// <summary>
/// The game's one door to the saved prefs. Values are kept plain; longs are kept as text.
/// </summary>
public static class SecurityPlayerPrefs
{
	public static void	SetInt(string strKey, int nValue)
	{
		PlayerPrefs.SetInt(strKey, nValue);
	}
	public static int	GetInt(string strKey, int nDefault)
	{
		return PlayerPrefs.GetInt(strKey, nDefault);
	}

	public static void	SetLong(string strKey, long lValue)
	{
		PlayerPrefs.SetString(strKey, lValue.ToString());
	}
	public static long	GetLong(string strKey, long lDefault)
	{
		long	lValue = 0;
		if (long.TryParse(PlayerPrefs.GetString(strKey, string.Empty), out lValue))		return lValue;
		return lDefault;
	}

	public static void	SetString(string strKey, string strValue)
	{
		PlayerPrefs.SetString(strKey, strValue);
	}
	public static string	GetString(string strKey, string strDefault)
	{
		return PlayerPrefs.GetString(strKey, strDefault);
	}

	public static void	DeleteAll()
	{
		PlayerPrefs.DeleteAll();
	}
}
