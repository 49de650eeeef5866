/*
 * Handles SDK callbacks for a channel whose login payload is reported directly. OnLogin copies
 * token, ssid and name into passToken, passSsid and passName for SdkLoginManager. Pay,
 * switch-account and logout payloads are forwarded unchanged after the base log.
 */
using Nireus;
using GameStart;
using UnityEngine;
using LitJson;


namespace SdkCenter
{
    class SdkLoginVivo : SdkLoginBase
    {
        public override void OnLogin(string str)
        {
            base.OnLogin(str);
            Debug.Log("SdkLoginVivo OnLogin str = " + str);
            // An empty payload reports nothing; each cast throws unless its field is a JSON
            // string.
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
                // Example: name "n" is reported as passName "n", with token and ssid renamed the
                // same way.
                string json_str = JsonMapper.ToJson(map);
                Debug.Log("SdkLoginVivo OnLogin json_str = "+json_str);

                callbackLogin(json_str);


            }
        }

        public override void OnPay(string str)
        {
            base.OnPay(str);
            Debug.Log("SdkLoginVivo OnPay str = " + str);
            callbackPay(str);
        }

        public override void OnSwitchPassport(string str)
        {
            base.OnSwitchPassport(str);
            Debug.Log("SdkLoginVivo OnSwitchPassport str = " + str);
            callbackSwitchPassport(str);
        }

        public override void OnLogout(string str)
        {
            base.OnLogout(str);
            Debug.Log("SdkLoginVivo OnLogout str = " + str);
            callbackLogout(str);
        }
    }
}
