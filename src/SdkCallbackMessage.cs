/*
 * Receives JSON messages from the Android SDK and routes them by their callbackType. Login,
 * logout, pay, switch-account and anti-addiction results go to SdkLoginManager, and the pass-type
 * result goes to Global.setPasstype. A doQueryAddiction request is answered here by sending the
 * stored pass token and ssid back through queryAddiction.
 */
using LitJson;
using Nireus;
using UnityEngine;

namespace SdkCenter
{
  /** 回调类型 */
  class CallbackType
  {
    /** 登录回调类型 */
    public const string CALLBACK_TYPE_LOGIN = "login";
    /** 登出回调类型 */
    public const string CALLBACK_TYPE_LOGOUT = "logout";

    /** 支付回调类型 */
    public const string CALLBACK_TYPE_PAY = "pay";

    /** 切换账号回调类型 */
    public const string CALLBACK_TYPE_SWITCHPASSPORT = "switchPassport";

    /** 渠道登录方式类型 */
    public const string CALLBACK_TYPE_GETPASSTYPE = "getPasstype";

    /** 返回防沉迷结果类型 */
    public const string CALLBACK_TYPE_ADDICTION_RESULT = "addictionResult";

    /** 返回防沉迷结果后查询操作类型 */
    public const string CALLBACK_TYPE_DO_QUERY_ADDICTION = "doQueryAddiction";
  }
  /** SDK回调接收类 */
  public class SdkCallbackMessage : MonoBehaviour
  {

    /** 接收android端回调过来的数据 */
    public void onCallbackMessage(string jsonStr)
    {
       // The message must be a JSON object with "callbackType" and "data" members; the explicit
       // string cast on callbackType throws if it is not a JSON string.
       JsonData data= JsonMapper.ToObject(jsonStr);
       string callbackType = (string)data["callbackType"];
       // The data member is passed on as a string, and each handler parses it again itself.
       string resData = data["data"].ToString();
       Debug.Log("SdkCallbackMessage onCallbackMessage callbackType = "+callbackType+" ,data = "+resData);

       switch (callbackType)
       {
           case CallbackType.CALLBACK_TYPE_LOGIN:
             SdkLoginManager.getInstance().OnLogin(resData);
             break;
            case CallbackType.CALLBACK_TYPE_LOGOUT:
             SdkLoginManager.getInstance().OnLogout(resData);
             break;
            case CallbackType.CALLBACK_TYPE_PAY:
             SdkLoginManager.getInstance().OnPay(resData);
             break;
             case CallbackType.CALLBACK_TYPE_SWITCHPASSPORT:
             SdkLoginManager.getInstance().OnSwitchPassport(resData);
             break;
             case CallbackType.CALLBACK_TYPE_GETPASSTYPE:
             // The pass-type result bypasses SdkLoginManager, and Global may then start a login
             // from it.
             Global.setPasstype(resData);
             break;
             case CallbackType.CALLBACK_TYPE_ADDICTION_RESULT:
             SdkLoginManager.getInstance().onAddictionResult(resData);
             break;
             case CallbackType.CALLBACK_TYPE_DO_QUERY_ADDICTION:
             //当android端查询防沉迷后，发送查询操作回调后，识别当前用户状态执行操作
             //如果state不等于2，需要发到服务器验证所有的passtoken和ssid,看这个账号能否进行防沉迷
             if (GlobalData.getInstance().getAddtionState() != "2")
             {
               string passToken = GlobalData.getInstance().getPassToken();
               string ssid = GlobalData.getInstance().getPassSsid();

               // Uses the same PASSPORT_TOKEN and PASSPORT_SSID keys that SdkLogin360 sends after
               // server verification.
               Map<string, string> map = new Map<string, string>();
               //存储 需要上报的参数 map
               map.Add("PASSPORT_TOKEN", passToken);
               map.Add("PASSPORT_SSID", ssid);
               SdkAndroidAgentManager.getInstance().queryAddiction(map);
             }
             break;
           // Unknown callback types are dropped after the log line above.
           default:
                break;
       }
    }
  }
}
