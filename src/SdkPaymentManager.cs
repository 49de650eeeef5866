/*
 * Single entry point for starting a payment. The channel handler is picked once, when the
 * singleton is first created. Each pay call then either fills in the map and calls the Android
 * agent directly, or leaves that step to the handler's asynchronous order request.
 */
using UnityEngine;
using Nireus;

namespace SdkCenter
{
	public class SdkPaymentManager
	{
		private static SdkPaymentManager _instance = null;
		
		private SdkPaymentBase _payment = null;

		public static SdkPaymentManager getInstance()
		{
			if(_instance == null){
				_instance = new SdkPaymentManager();
			}
			return _instance;
		}
		
		private SdkPaymentManager()
		{
			_payment = SdkPaymentFactory.create(GlobalData.getInstance().getPassType());
		}

		public void pay(Map<string, string> map)
		{
			// For VIVO and AMIGO, getOrderId only starts a server request, and its handler calls
			// SdkAndroidAgentManager.pay later. The empty return is therefore ignored.
			if (GlobalData.getInstance().getPassType() == "VIVO" || GlobalData.getInstance().getPassType() == "AMIGO")
			{
				_payment.getOrderId(map);
				
			}
			else
			{
				string extend_data = _payment.getExtendData(map);
				string order_id = _payment.getOrderId(map);
				string pay_call_back_url = _payment.getPayCallbackUrl();
				
				// The caller's map is changed in place by adding three keys before it goes to the
				// Android agent.
				map.Add("EXTEND_DATA", extend_data);
				map.Add("ORDER_ID", order_id);
				map.Add("PAY_CALLBACK_URL", pay_call_back_url);
				SdkAndroidAgentManager.getInstance().pay(map);
			}

			
		}
		
		public void onPay(string json_str)
		{

		}
	}
}
