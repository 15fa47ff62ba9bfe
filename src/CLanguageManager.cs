using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Static string table. Init reads Resources/Language.txt, one key a line as
/// key, English and Korean split by tabs ("\n" in a text is a newline, # starts a comment), and the
/// game language saved under "GameLanguage".
/// </summary>
public static class CLanguageManager
{
	// The option screen's language buttons pass these values as their sub-index.
	public enum LANGUAGE
	{
		ENGLISH,
		KOREAN,
	}

	// How many Tip_main_NNN keys the table holds, counted in Init.
	public static int		m_nTipMainCnt = 0;

	private static int		m_nGameLanguage = (int)LANGUAGE.ENGLISH;

	private static Dictionary<string, string[]>	m_dicText = new Dictionary<string, string[]>();

	public static void	Init()
	{
		m_nGameLanguage = SecurityPlayerPrefs.GetInt("GameLanguage", (int)LANGUAGE.ENGLISH);

		m_dicText.Clear();
		m_nTipMainCnt = 0;

		string		strTable = Resources.Load<TextAsset>("Language").text;

		foreach (string strLine in strTable.Split('\n'))
		{
			string	strRow = strLine.TrimEnd('\r');
			if (strRow.Length == 0 || strRow.StartsWith("#"))		continue;

			// Column 0 is the key, then one column per LANGUAGE value.
			string[]	strCols = strRow.Split('\t');
			string[]	strTexts = new string[strCols.Length - 1];
			for (int i = 0; i < strTexts.Length; ++i)
			{
				strTexts[i] = strCols[i + 1].Replace("\\n", "\n");
			}
			m_dicText[strCols[0]] = strTexts;

			if (strCols[0].StartsWith("Tip_main_"))				++m_nTipMainCnt;
		}
	}

	/// <summary>
	/// The text of strKey in the game language; a key missing from the table comes back as it is.
	/// </summary>
	public static string	GetLanguage(string strKey)
	{
		string[]	strTexts;

		if (m_dicText.TryGetValue(strKey, out strTexts) == false)	return strKey;

		return strTexts[m_nGameLanguage];
	}

	public static int	GetGameLanguage()
	{
		return m_nGameLanguage;
	}

	/// <summary>
	/// Saves the choice. Labels already filled keep the old language; the option screen quits
	/// afterwards, so the next launch shows every text in the new one.
	/// </summary>
	public static void	SetGameLanguage(int nIndex)
	{
		m_nGameLanguage = nIndex;
		SecurityPlayerPrefs.SetInt("GameLanguage", nIndex);
	}
}
