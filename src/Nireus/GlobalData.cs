/*
 * Holds one process-wide instance, created on the first getInstance call, with four strings that
 * all start empty: pass type, addiction state, passport token and session id. The setters store
 * whatever they get, with no checks.
 */
namespace Nireus
{
	/** 全局数据：登录类型、防沉迷状态和通行证 */
	public class GlobalData
	{
		private static GlobalData _instance = null;

		private string _pass_type = "";
		private string _addiction_state = "";
		private string _pass_token = "";
		private string _pass_ssid = "";

		public static GlobalData getInstance()
		{
			if(_instance == null){
				_instance = new GlobalData();
			}
			return _instance;
		}

		public void setPassType(string pass_type)
		{
			_pass_type = pass_type;
		}

		public string getPassType()
		{
			return _pass_type;
		}

		/// <summary>
		/// The tests show that a state of "2" stops the addiction query, both in the
		/// doQueryAddiction callback and after a 360 login.
		/// </summary>
		public void setAdditonState(string state)
		{
			_addiction_state = state;
		}

		public string getAddtionState()
		{
			return _addiction_state;
		}

		/** 游戏登录回调拿到通行证后设置 */
		public void setPassToken(string pass_token)
		{
			_pass_token = pass_token;
		}

		public string getPassToken()
		{
			return _pass_token;
		}

		public void setPassSsid(string pass_ssid)
		{
			_pass_ssid = pass_ssid;
		}

		public string getPassSsid()
		{
			return _pass_ssid;
		}
	}
}
