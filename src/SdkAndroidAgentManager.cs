/*
 * Forwards game requests to a Java class on Android through static calls. Each public method turns
 * its optional string map into JSON and passes it to callSdkApi with a Java method name equal to
 * its own name. callSdkApi calls that static method and returns nothing. SDK answers come back
 * through SdkCallbackMessage, which dispatches on callbackType.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

namespace SdkCenter
{
    /** 调用android端SDK的入口 */
    public class SdkAndroidAgentManager
    {
        /// <summary>
        /// Every call resolves its static method on this Java class, so its name must match the
        /// class on the Java side.
        /// </summary>
        private const string SDK_JAVA_CLASS = "com.nortefen.dddmj.sdk.SdkManager";
        /// <summary>
        /// Created on the first getInstance call and never reset; the class holds no other state.
        /// </summary>
        private static SdkAndroidAgentManager _instance = null;

        /** 获取SDK代理类的实例 */
        public static SdkAndroidAgentManager getInstance()
        {
            if (_instance == null)
            {
                _instance = new SdkAndroidAgentManager();
            }

            return _instance;
        }

        /** 私有构造方法 */
        private SdkAndroidAgentManager()
        {
        }

        /** * 账号登录 map 映射表    */
        public void login(Dictionary<string, string> map)
        {
            // A null map becomes an empty one, so the Java side receives "{}" rather than null.
            if (map == null)
            {
                map = new Dictionary<string, string>();
            }

            string jsonStr = JsonMapper.ToJson(map);
            // The first argument is the Java static method name and must exist on SDK_JAVA_CLASS
            // with one string parameter.
            callSdkApi("login", jsonStr);
        }


        /**  账号登出接口 map 映射表 */
        public void logout(Dictionary<string, string> map)
        {
            if (map == null)
            {
                map = new Dictionary<string, string>();
            }

            string jsonStr = JsonMapper.ToJson(map);
            callSdkApi("logout", jsonStr);
        }

        /** 充值接口 */
        public void pay(Dictionary<string, string> map)
        {
            if (map == null)
            {
                map = new Dictionary<string, string>();
            }

            string jsonStr = JsonMapper.ToJson(map);
            callSdkApi("pay", jsonStr);
        }


        /** 切换账号接口 */
        public void switchPassport(Dictionary<string, string> map)
        {
            if (map == null)
            {
                map = new Dictionary<string, string>();
            }

            string jsonStr = JsonMapper.ToJson(map);
            callSdkApi("switchPassport", jsonStr);
        }

        /** 进入用户中心接口  */
        public void enterUserCenter(Dictionary<string, string> map)
        {
            if (map == null)
            {
                map = new Dictionary<string, string>();
            }

            string jsonStr = JsonMapper.ToJson(map);
            callSdkApi("enterUserCenter", jsonStr);
        }

        /** 发送游戏数据  */
        public void sendExtData(Dictionary<string, string> map)
        {
            if (map == null)
            {
                map = new Dictionary<string, string>();
            }

            string jsonStr = JsonMapper.ToJson(map);
            callSdkApi("sendExtData", jsonStr);
        }

        /** SDK的退出接口 map 需要传入所有游戏数据   */
        public void exitSdk(Dictionary<string, string> map)
        {
            if (map == null)
            {
                map = new Dictionary<string, string>();
            }

            string jsonStr = JsonMapper.ToJson(map);
            callSdkApi("exitSdk", jsonStr);
        }

        /** SDK的退出界面 map 需要传入所有游戏数据   */
        public void showExit(Dictionary<string, string> map)
        {
            // exitSdk and showExit build identical payloads and differ only in the Java method
            // they call.
            if (map == null)
            {
                map = new Dictionary<string, string>();
            }

            string jsonStr = JsonMapper.ToJson(map);
            callSdkApi("showExit", jsonStr);
        }

        /** 渠道登录 指定的类型 */
        public void getPasstype()
        {
            // Sends an empty string instead of JSON. The answer returns as a getPasstype callback,
            // which SdkCallbackMessage passes to Global.setPasstype.
            callSdkApi("getPasstype", "");
        }

        /** 查询防沉迷 */
        public void queryAddiction(Dictionary<string, string> map)
        {
            if (map == null)
            {
                map = new Dictionary<string, string>();
            }

            string jsonStr = JsonMapper.ToJson(map);
            callSdkApi("queryAddiction", jsonStr);
        }

        /** 注册实名 */
        public void registerRealName(Dictionary<string, string> map)
        {
            if (map == null)
            {
                map = new Dictionary<string, string>();
            }

            string jsonStr = JsonMapper.ToJson(map);
            callSdkApi("registerRealName", jsonStr);
        }
        /** 调用java静态函数 */
        private void callSdkApi(string method,string param)
        {
            // Logs the whole parameter string, including any pass token or ssid in it.
            Debug.Log("SdkAndroidAgentManager method = "+method+",param= "+param);
            // The using block disposes the AndroidJavaClass after each call, so the class is
            // looked up again every time.
            using(AndroidJavaClass sdkClass = new AndroidJavaClass(SDK_JAVA_CLASS))
            {
                // Passes param as the single argument; no result is returned to the C# caller.
                sdkClass.CallStatic(method,param);
            }

        }
    }
}
