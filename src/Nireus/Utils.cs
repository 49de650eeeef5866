/*
 * Gives the game server's root URL from the webRoot setting.
 */
using GameStart;

namespace Nireus
{
	public class Utils
	{
		/** 游戏服务器根地址，以 "/" 结尾 */
		public static string getWebRoot()
		{
			return GlobalConfig.getSetting("webRoot");
		}
	}
}
