/*
 * Handles SDK callbacks for a channel whose login payload is reported without server verification.
 * OnLogin renames token, ssid and name to passToken, passSsid and passName. Pay, switch-account
 * and logout are forwarded as received. onAddictionResult only logs, so this channel never stores
 * an anti-addiction state.
 */
using Nireus;
using GameStart;
using UnityEngine;
using LitJson;


namespace SdkCenter
{
    class SdkLoginBaidu : SdkLoginBase
    {
        public override void OnLogin(string str)
        {
            base.OnLogin(str);
            Debug.Log("SdkLoginBaidu OnLogin str = " + str);
            // An empty payload reports no login; non-string fields make the casts throw.
            if (str != "")
            {
                JsonData data = JsonMapper.ToObject(str);
                string token = (string) data["token"];
                string ssid = (string) data["ssid"];
                string name = (string) data["name"];

                Map<string, string> map = new Map<string, string>();
                //存储 需要上报的参数 map
                map.Add("passToken",token);
                map.Add("passSsid",ssid);
                map.Add("passName",name);
                // Example: token "t" is reported as passToken "t", and the ssid and name values
                // map the same way.
                string json_str = JsonMapper.ToJson(map);
                Debug.Log("SdkLoginBaidu SdkLoginBaidu json_str = "+json_str);
                callbackLogin(json_str);
            }
        }

        public override void OnPay(string str)
        {
            base.OnPay(str);
            Debug.Log("SdkLoginBaidu OnPay str = " + str);
            callbackPay(str);
        }

        public override void OnSwitchPassport(string str)
        {
            base.OnSwitchPassport(str);
            Debug.Log("SdkLoginBaidu OnSwitchPassport str = " + str);
            callbackSwitchPassport(str);

        }
        /// <summary>
        /// Unlike SdkLogin360, the state is neither parsed nor passed to Global.setAddctionRes.
        /// </summary>
        public override void onAddictionResult(string str)
        {
          base.onAddictionResult(str);
          Debug.Log("SdkLoginBaidu onAddictionResult str = " + str);
        }

        public override void OnLogout(string str)
        {
            base.OnLogout(str);
            Debug.Log("SdkLoginBaidu OnLogout str = " + str);
            callbackLogout(str);

        }

    }
}
