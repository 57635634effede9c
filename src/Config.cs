/*
 * Supplies the version string and the web-request URL. The URL comes from URL_PHP when that is
 * set, otherwise from a fixed address.
 */
using System;

public static class Config
{
	#region Methods
	public static string GetVersion()
	{
		return "3.1";
	}

	public static string GetURL_PHP()
	{
		string tURL = Environment.GetEnvironmentVariable("URL_PHP");
		return string.IsNullOrEmpty(tURL) ? "http://www.game-site.example/webrequest/index.php" : tURL;
	}
	#endregion
}
