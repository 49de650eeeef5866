/*
 * Picks the login handler class that matches the current pass type.
 */
using Nireus;
using UnityEngine;

namespace SdkCenter
{
	class SdkLoginFactory
	{
		/// <summary>
		/// The pass type is read from GlobalData on every call, and each call builds a new handler.
		/// The match is exact and case-sensitive, so any other value, such as "uc" or an empty
		/// string, falls through to SdkLoginCommon.
		/// </summary>
		public static SdkLoginBase create(){
			switch (GlobalData.getInstance().getPassType())
			{
			case "UC" :
				return new SdkLoginUc();
			case "OPPO" :
				return new SdkLoginOppo();
			case "360" :
				return new SdkLogin360();
			case "XIAOMI" :
				return new SdkLoginXiaomi();
			case "BAIDU" :
				return new SdkLoginBaidu();
			case "MEIZU" :
				return new SdkLoginMeizu();
			case "HUAWEI" :
				return new SdkLoginHuawei();
			case "ANZHI" :
				return new SdkLoginAnzhi();
			case "VIVO" :
				return new SdkLoginVivo();
			case "AMIGO" :
				return new SdkLoginAmigo();
			case "HIYOU" :
				return new SdkLoginHiYou();
			case "MUZHIWAN" :
				return new SdkLoginMuzhiwan();
			case "YOUKU" :
				return new SdkLoginYouku();
			default :
				return new SdkLoginCommon();
			}
		}
	}
}
