/*
 * Login handler for the YOUKU channel. For login, it parses the ssid from the SDK JSON and
 * verifies it with an HTTP GET to the channel's verify.php. A reply with code 1 is reduced to
 * passToken, passSsid and passName and passed to callbackLogin. Pay, passport switch and logout
 * events skip the server entirely and relay the SDK string unchanged to the matching callback.
 */
using Nireus;
using UnityEngine;
using GameStart;
using LitJson;

namespace SdkCenter
{
	class SdkLoginYouku : SdkLoginBase
	{
		public override void OnLogin(string str)
		{
			base.OnLogin(str);

			Debug.Log("SdkLoginYouku OnLogin str = " + str);

			// An empty string means nothing to verify; any other payload must be JSON carrying a
			// string "ssid".
			if (str != "")
			{

				JsonData jd = JsonMapper.ToObject(str);
				
				string ssid = (string)jd["ssid"];
				
				verifySsid(ssid);
			}
		}

		private void verifySsid(string ssid) 
		{
			// Example: pass type YOUKU gives webroot + "channel/YOUKU/verify.php?ssid=" followed
			// by the URI-escaped ssid.
			string url = Utils.getWebRoot() + "channel/" + GlobalData.getInstance().getPassType() + "/verify.php?ssid=" + System.Uri.EscapeDataString(ssid);
			Debug.Log("SdkLoginYouku verifySsid URL = " + url);
			HttpService.getInstance().get(url, onVerifySsid);
		}

		private void onVerifySsid(string res)
		{
			Debug.Log("SdkLoginYouku onVerifySsid res received");

			// When the reply is null or its code is not 1, nothing is reported and the login
			// callback is not invoked.
			if (res != null)
			{
				JsonData jd = JsonMapper.ToObject(res);
				string code = jd["code"].ToString();

				if (int.Parse(code) == 1) 
				{
					string passToken = jd["passToken"].ToString();
					string passSsid = jd["passSsid"].ToString();
					string passName = jd["passName"].ToString();

					Map<string, string> login_datas = new Map<string, string>();
					login_datas.Add("passToken", passToken);
					login_datas.Add("passSsid", passSsid);
					login_datas.Add("passName", passName);

					string json_str = JsonMapper.ToJson(login_datas);
					Debug.Log("SdkLoginYouku onVerifySsid login data ready");
					callbackLogin(json_str);
				}
			}
		}

		/// <summary>
		/// The pay result is passed through as-is, after the base class has seen it.
		/// </summary>
		public override void OnPay(string str)
		{
			base.OnPay(str);

			Debug.Log("SdkLoginYouku OnPay str = " + str);

			callbackPay(str);
		}
		
		public override void OnSwitchPassport(string str)
		{
			base.OnSwitchPassport(str);

			Debug.Log("SdkLoginYouku OnSwitchPassport str = " + str);
			
			callbackSwitchPassport(str);
		}
		
		public override void OnLogout(string str)
		{
			base.OnLogout(str);

			Debug.Log("SdkLoginYouku OnLogout str = " + str);
			

			callbackLogout(str);
		}
	}
}
