/*
 * Reads settings.json from the application's base directory on the first lookup only, keeps it for
 * the process, and hands each setting out as text.
 */
using System;
using System.IO;
using LitJson;

namespace GameStart
{
	/** 游戏配置，读自 settings.json */
	public class GlobalConfig
	{
		private static JsonData _settings = null;

		/** 本包的渠道号 */
		public static int getChannelId()
		{
			// int.Parse throws if the channelId setting is not a whole number.
			return int.Parse(getSetting("channelId"));
		}

		public static string getSetting(string name)
		{
			if(_settings == null){
				_settings = JsonMapper.ToObject(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "settings.json")));
			}
			return _settings[name].ToString();
		}
	}
}
