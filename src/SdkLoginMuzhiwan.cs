/*
 * Login handler for the MUZHIWAN channel. It checks the SDK's session id against the game server
 * before reporting a login. OnLogin pulls the ssid out of the SDK's JSON and sends an HTTP GET.
 * onVerifySsid receives the reply and, on success, hands a small JSON object to callbackLogin.
 */
using Nireus;
using UnityEngine;
using GameStart;
using LitJson;

namespace SdkCenter
{
	class SdkLoginMuzhiwan : SdkLoginBase
	{
		public override void OnLogin(string str)
		{
			base.OnLogin(str);

			Debug.Log("SdkLoginMuzhiwan OnLogin str = " + str);

			// An empty payload skips verification entirely. Any other string must parse as JSON
			// with a string "ssid" field.
			if (str != "")
			{

				JsonData jd = JsonMapper.ToObject(str);
				
				string ssid = (string)jd["ssid"];
				
				verifySsid(ssid);
			}
		}

		private void verifySsid(string ssid) 
		{
			// The channel folder comes from the pass type, e.g. webroot +
			// "channel/MUZHIWAN/verify.php?ssid=" plus the escaped ssid.
			string url = Utils.getWebRoot() + "channel/" + GlobalData.getInstance().getPassType() + "/verify.php?ssid=" + System.Uri.EscapeDataString(ssid);
			Debug.Log("SdkLoginMuzhiwan verifySsid URL = " + url);
			HttpService.getInstance().get(url, onVerifySsid);
		}

		private void onVerifySsid(string res)
		{
			Debug.Log("SdkLoginMuzhiwan onVerifySsid res received");

			// A null reply, or any code other than 1, ends here silently, and the login callback
			// is never called.
			if (res != null)
			{
				JsonData jd = JsonMapper.ToObject(res);
				string code = jd["code"].ToString();

				if (int.Parse(code) == 1) 
				{
					string passToken = jd["passToken"].ToString();
					string passSsid = jd["passSsid"].ToString();
					string passName = jd["passName"].ToString();

					// Only the three pass fields from the server reply are repackaged, so the
					// callback receives e.g. {"passToken":…,"passSsid":…,"passName":…}.
					Map<string, string> login_datas = new Map<string, string>();
					login_datas.Add("passToken", passToken);
					login_datas.Add("passSsid", passSsid);
					login_datas.Add("passName", passName);

					string json_str = JsonMapper.ToJson(login_datas);
					Debug.Log("SdkLoginMuzhiwan onVerifySsid login data ready");
					callbackLogin(json_str);
				}
			}
		}
	}
}
