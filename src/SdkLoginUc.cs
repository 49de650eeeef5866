/*
 * Handles SDK callbacks for a channel whose login must be confirmed by the game server. OnLogin
 * sends the SDK ssid to the channel's verify.php through verifySsid. onVerifySsid reports
 * passToken/passSsid/passName from a ret of 0. Unlike SdkLogin360, no anti-addiction query
 * follows, and onAddictionResult only logs.
 */
using System;
using Nireus;
using GameStart;
using UnityEngine;
using LitJson;


namespace SdkCenter
{
    class SdkLoginUc : SdkLoginBase
    {
        public override void OnLogin(string str)
        {
            base.OnLogin(str);
            Debug.Log("SdkLoginUc OnLogin str = " + str);
            // An empty payload skips verification, and no login is reported.
            if (str != "")
            {
                JsonData data = JsonMapper.ToObject(str);
                string ssid = (string) data["ssid"];
                verifySsid(ssid);

            }
        }

        public override void OnPay(string str)
        {
            base.OnPay(str);
            Debug.Log("SdkLoginUc OnPay str = " + str);
            callbackPay(str);
        }

        public override void OnLogout(string str)
        {
            base.OnLogout(str);
            Debug.Log("SdkLoginUc OnLogout str = " + str);
            callbackLogout(str);

        }

        public override void OnSwitchPassport(string str)
        {
            base.OnSwitchPassport(str);
            Debug.Log("SdkLoginUc OnSwitchPassport str = " + str);
            callbackSwitchPassport(str);

        }
        public override void onAddictionResult(string str)
        {
          base.onAddictionResult(str);
          Debug.Log("SdkLoginUc onAddictionResult str = " + str);
        }

        //验证ssid
        private void verifySsid(string ssid)
        {
            // Example: pass type "p" and ssid "x/y" give root + "channel/p/verify.php?ssid=x%2Fy".
            string url = Utils.getWebRoot()+"channel/"+GlobalData.getInstance().getPassType()+"/verify.php?ssid="+System.Uri.EscapeDataString(ssid);
            Debug.Log("SdkLoginUc verifySsid URL = " + url);
            HttpService.getInstance().get(url, onVerifySsid);
        }

        private void onVerifySsid(string res)
        {
             Debug.Log("SdkLoginUc onVerifySsid res = " + res);
             // A null response ends the flow with no login reported.
             if(res != null)
             {
                JsonData data = JsonMapper.ToObject(res);
                string code = data["ret"].ToString();

                // Int32.Parse throws on a non-numeric ret; any nonzero code drops the login
                // silently.
                if (Int32.Parse(code)==0)
                {
                    string token = data["token"].ToString();
                    string ssid = data["ssid"].ToString();
                    // This server reply names its fields token, ssid and passName, which differs
                    // from the id/ssid/name reply read by SdkLogin360.
                    string name = data["passName"].ToString();

                    Map<string, string> map = new Map<string, string>();
                    //存储 需要上报的参数 map
                    map.Add("passToken",token);
                    map.Add("passSsid",ssid);
                    map.Add("passName",name);
                    string json_str = JsonMapper.ToJson(map);
                    Debug.Log("SdkLoginUc onVerifySsid json_str = "+json_str);
                    callbackLogin(json_str);
                }

             }
        }

    }
}
