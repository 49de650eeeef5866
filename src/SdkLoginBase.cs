/*
 * Default per-channel handler. Each virtual On* hook only logs its payload, and each callback*
 * helper passes a payload to the matching SdkLoginManager method. Channel subclasses override a
 * hook, call the base for its log line, then report through these helpers; a hook left without an
 * override reports nothing upward.
 */
using UnityEngine;

namespace SdkCenter
{
    /** SDK登录系统的  基类，处理基本的流程 */
    public class SdkLoginBase
    {
        /** 登录成功后回调函数 str */
        public virtual void OnLogin(string str)
        {
            Debug.Log("SdkLoginBase OnLogin str = " + str);
        }

        /** 计费支付成功后的回调函数  str */
        public virtual void OnPay(string str)
        {
            Debug.Log("OnPay OnLogin str = " + str);

        }

        /** 登出账号成功后的回调函数  str */
        public virtual void OnLogout(string str)
        {
            Debug.Log("OnPay OnLogout str = " + str);
        }

        /** 切换账号成功后的回调函数  str */
        public virtual void OnSwitchPassport(string str)
        {
            Debug.Log("OnPay OnSwitchPassport str = " + str);
        }

        /** 防沉迷的结果 str  登录认证成功后返回 */
        public virtual void onAddictionResult(string str)
        {
          Debug.Log("SdkLoginBase onAddictionResult str = " + str);
        }

        /// <summary>
        /// These helpers forward str unchanged to the SdkLoginManager singleton; any reshaping must
        /// happen in the subclass before the call.
        /// </summary>
        public void callbackLogin(string str)
        {
            SdkLoginManager.getInstance().callbackLogin(str);
        }

        public void callbackPay(string str)
        {
            SdkLoginManager.getInstance().callbackPay(str);
        }

        public void callbackLogout(string str)
        {
            SdkLoginManager.getInstance().callbackLogout(str);
        }

        public void callbackSwitchPassport(string str)
        {
            SdkLoginManager.getInstance().callbackSwitchPassport(str);
        }
    }
}
