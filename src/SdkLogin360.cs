/*
 * Handles SDK callbacks for a channel whose login must be confirmed by the game server. OnLogin
 * takes the SDK access token, and verifySsid sends it to the channel's verify.php. onVerifySsid
 * turns a ret of 0 into passToken/passSsid/passName JSON for SdkLoginManager, then requests an
 * anti-addiction query unless the stored state is "2". onAddictionResult writes the returned state
 * into GlobalData.
 */
using System;
using Nireus;
using GameStart;
using UnityEngine;
using LitJson;


namespace SdkCenter
{
    class SdkLogin360 : SdkLoginBase
    {
        public override void OnLogin(string str)
        {
            base.OnLogin(str);
            Debug.Log("SdkLogin360 OnLogin str = " + str);
            // An empty payload skips verification, and no login is reported.
            if (str != "")
            {
                JsonData data = JsonMapper.ToObject(str);
                // The SDK's accessToken is what the server checks; it is sent under the ssid query
                // parameter.
                string ssid = (string) data["accessToken"];
                verifySsid(ssid);

            }
        }

        //验证ssid
        private void verifySsid(string ssid)
        {
            // Example: pass type "p" and ssid "a b" give root + "channel/p/verify.php?ssid=a%20b";
            // escaping keeps reserved characters intact in the query.
            string url = Utils.getWebRoot()+"channel/"+GlobalData.getInstance().getPassType()+"/verify.php?ssid="+System.Uri.EscapeDataString(ssid);
            Debug.Log("SdkLogin360 verifySsid URL = " + url);
            HttpService.getInstance().get(url, onVerifySsid);
        }

        private void onVerifySsid(string res)
        {
             Debug.Log("SdkLogin360 onVerifySsid res = " + res);
             // A null response ends here and reports no login.
             if(res != null)
             {
                JsonData data = JsonMapper.ToObject(res);
                string code = data["ret"].ToString();

                // Int32.Parse throws if ret is not numeric; any nonzero code silently drops the
                // login.
                if (Int32.Parse(code)==0)
                {
                    // The server's id field becomes passToken.
                    string token = data["id"].ToString();
                    string ssid = data["ssid"].ToString();
                    string name = data["name"].ToString();

                    Map<string, string> map = new Map<string, string>();
                    //存储 需要上报的参数 map
                    map.Add("passToken",token);
                    map.Add("passSsid",ssid);
                    map.Add("passName",name);
                    string json_str = JsonMapper.ToJson(map);
                    Debug.Log("SdkLogin360 onVerifySsid json_str = "+json_str);
                    Debug.Log("SdkLogin360 onVerifySsid addction state = "+GlobalData.getInstance().getAddtionState());
                    // Login is reported first, so the state tested next is the one stored before
                    // this login completed.
                    callbackLogin(json_str);

                    /*登录后如果 state不等于 2，需要进行防沉迷的调用*/
                    if (GlobalData.getInstance().getAddtionState() != "2")
                    {
                      Map<string, string> addiction_map = new Map<string, string>();
                      //存储 需要上报的参数 map
                      addiction_map.Add("PASSPORT_TOKEN", token);
                      addiction_map.Add("PASSPORT_SSID", ssid);
                      SdkAndroidAgentManager.getInstance().queryAddiction(addiction_map);
                    }
                }

             }
        }

        public override void OnPay(string str)
        {
            base.OnPay(str);
            Debug.Log("SdkLogin360 OnPay str = " + str);
            callbackPay(str);
        }

        public override void OnSwitchPassport(string str)
        {
            base.OnSwitchPassport(str);
            Debug.Log("SdkLogin360 OnSwitchPassport str = " + str);
            callbackSwitchPassport(str);

        }

        public override void onAddictionResult(string str)
        {
          base.onAddictionResult(str);
          Debug.Log("SdkLogin360 onAddictionResult str = " + str);
          if(str != null)
           {
              JsonData data = JsonMapper.ToObject(str);
              string state = data["state"].ToString();
              // setAddctionRes skips an empty state and leaves the previous one in place.
              Global.setAddctionRes(state);
          }
        }

    }
}
