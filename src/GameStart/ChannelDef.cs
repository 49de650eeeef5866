/*
 * Maps a channel to its login pass type, either by its index in the table (the channel number) or
 * by its Android-side name. Any index out of range, or any name not listed, gives NorteFen, the
 * game's own pass type.
 */
namespace GameStart
{
	/** 渠道定义：渠道号(下标)、android端的渠道名、登录类型 passtype */
	public class ChannelDef
	{
		private static readonly string[,] CHANNELS = {
			{ "nortefen", "NorteFen" },
			{ "uc", "UC" },
			{ "oppo", "OPPO" },
			{ "360", "360" },
			{ "xiaomi", "XIAOMI" },
			{ "baidu", "BAIDU" },
			{ "meizu", "MEIZU" },
			{ "huawei", "HUAWEI" },
			{ "anzhi", "ANZHI" },
			{ "vivo", "VIVO" },
			{ "amigo", "AMIGO" },
			{ "hiyou", "HIYOU" },
			{ "muzhiwan", "MUZHIWAN" },
			{ "youku", "YOUKU" },
		};

		/** 游戏自己的通行证，不接渠道SDK */
		private const string PASSTYPE_NORTEFEN = "NorteFen";

		/// <summary>
		/// Row 0 is nortefen itself, so 0 gives NorteFen just as the fallback does; 3 gives 360,
		/// and 99 or -1 falls back.
		/// </summary>
		public static string getPasstypeByChannel(int channel_id)
		{
			if(channel_id < 0 || channel_id >= CHANNELS.GetLength(0)){
				return PASSTYPE_NORTEFEN;
			}
			return CHANNELS[channel_id, 1];
		}

		public static string getPasstypeByChannel(string channel_name)
		{
			// A case-sensitive scan in table order, so "UC" or "Uc" finds nothing and gives
			// NorteFen.
			for(int i = 0; i < CHANNELS.GetLength(0); i++){
				if(CHANNELS[i, 0] == channel_name){
					return CHANNELS[i, 1];
				}
			}
			return PASSTYPE_NORTEFEN;
		}
	}
}
