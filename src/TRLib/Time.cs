namespace TRLib
{
	public static class Time
	{
		// Prefix for debug logs: the wall clock time.
		public static string	GetDebugNowTime()
		{
			return "[" + System.DateTime.Now.ToString("HH:mm:ss.fff") + "] ";
		}
	}
}
