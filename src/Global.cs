/*
 * Starts the SDK layer and decides whether an SDK login is needed. Start attaches
 * SdkCallbackMessage to a new GameObject, then startApp maps the configured channel id to a pass
 * type and requests a login unless that pass type is "NorteFen". setPasstype repeats this decision
 * from a JSON channel name, and setAddctionRes stores the anti-addiction state.
 */
using UnityEngine;
using Nireus;
using GameStart;
using LitJson;

namespace SdkCenter
{
  public class Global
  {
    public static void Start()
    {
        // The receiver exists before startApp requests login, so it is in place when the login
        // callback arrives.
        GameObject obj = new GameObject("SdkCenter");
        obj.AddComponent<SdkCallbackMessage>();
        startApp();
    }

    //设置防沉迷结果
    public static void setAddctionRes(string state)
    {
      // An empty state is ignored, and GlobalData keeps its previous value.
      if(state!="")
      {
        GlobalData.getInstance().setAdditonState(state);
      }
    }
    //设置passtype
    public static void setPasstype(string str)
    {

       if(str!="")
       {
         JsonData data= JsonMapper.ToObject(str);
         string channelName = (string)data["channel"];

         GlobalData.getInstance().setPassType(ChannelDef.getPasstypeByChannel(channelName));
       }

       if(GlobalData.getInstance().getPassType() == "NorteFen"){
         return;
       }
       SdkAndroidAgentManager.getInstance().login(null);
    }

    private static void startApp()
    {
       int channelValue = GlobalConfig.getChannelId();
       GlobalData.getInstance().setPassType(ChannelDef.getPasstypeByChannel(channelValue));

       if(GlobalData.getInstance().getPassType() == "NorteFen"){
         return;
       }
       SdkAndroidAgentManager.getInstance().login(null);
    }
  }
}
