/*
 * Payment handler for the VIVO channel, where an order must be registered with the game server
 * first. getOrderId sends name, order id, price in hundredths and extend data in an HTTP GET, then
 * keeps the payment map. When the reply reports ret 0, onGetOrderIdBack adds the extend data, the
 * returned order number, the callback URL and the access key to that map. It then starts the
 * payment through SdkAndroidAgentManager.
 */
using Nireus;
using UnityEngine;
using GameStart;
using LitJson;

namespace SdkCenter
{
	class SdkPaymentVIVO : SdkPaymentBase
	{
		private Map<string, string> _map;

		public SdkPaymentVIVO()
		{
			_map = new Map<string, string>();
		}
		
		/// <summary>
		/// This always returns an empty string. _map is set only after the request is sent, so the
		/// reply handler relies on the response arriving after this method returns.
		/// </summary>
		public override string getOrderId(Map<string, string> map)
		{
			makeOrderId(map);
			_map = map;
			return "";
		}

		public void makeOrderId(Map<string, string> map)
		{
			string name = map["PRODUCT_NAME"];
			// Example local order id: token "ab", server "3", item "7" at millisecond 412 gives
			// "ab_3_7_412". Only the millisecond part of the clock is used, so its range is 0–999.
			string order_id = map["PASSPORT_TOKEN"] + "_" + map["SERVER_ID"] + "_" + map["PAY_ITEM"] + "_" + System.DateTime.Now.Millisecond;
			// The price is scaled to hundredths, so "6" becomes "600". int.Parse throws on a
			// non-integer value such as "6.5". The result is all digits and is not escaped.
			string price = (int.Parse(map["PRODUCT_PRICE"]) * 100).ToString();
			string extend_data = getExtendData(map);
			string order_url = Utils.getWebRoot() + "channel/" + GlobalData.getInstance().getPassType() + "/get_order_id.php?"
									+ "name=" + System.Uri.EscapeDataString(name) 
									+ "&order_id=" + System.Uri.EscapeDataString(order_id) 
									+ "&price=" + price 
									+ "&extend_data=" + System.Uri.EscapeDataString(extend_data)
									;
			Debug.Log("SdkPaymentVIVO makeOrderId url = " + order_url);
			HttpService.getInstance().get(order_url, onGetOrderIdBack);
		}

		private void onGetOrderIdBack(string res)
		{
			if (res != null)
			{
				Debug.Log("SdkPaymentVIVO onGetOrderIdBack res received");
				
				JsonData jd = JsonMapper.ToObject(res);
				string ret = jd["ret"].ToString();
				Debug.Log("SdkPaymentVIVO onGetOrderIdBack ret = " + ret);

				// A null reply or any ret other than 0 ends here silently, and no payment is
				// started.
				if( int.Parse(ret) == 0 )
				{
					string accessKey = jd["accessKey"].ToString();
					string orderNumber = jd["orderNumber"].ToString();

					Debug.Log("SdkPaymentVIVO onGetOrderIdBack accessKey received");
					Debug.Log("SdkPaymentVIVO onGetOrderIdBack orderNumber = " + orderNumber);

					string extend_data = getExtendData(_map);
					string pay_call_back_url = getPayCallbackUrl();
					
					_map.Add("EXTEND_DATA", extend_data);
					_map.Add("ORDER_ID", orderNumber);
					_map.Add("PAY_CALLBACK_URL", pay_call_back_url);
					_map.Add("ORDER_ACCESS_KEY", accessKey);
					Debug.Log("SdkPaymentVIVO onGetOrderIdBack map = " + _map);
					SdkAndroidAgentManager.getInstance().pay(_map);
				}
			}
		}

		public override string getExtendData(Map<string, string> map)
		{
			string back_str = "";
			
			string token = map["PASSPORT_TOKEN"];
			string server_id = map["SERVER_ID"];
			string pay_item = map["PAY_ITEM"];
			
			back_str = token + "|" + server_id + "|" + pay_item;
			
			return back_str;
		}
		
		public override string getPayCallbackUrl()
		{
			return Utils.getWebRoot() + "pay_callback_vivo.php";
		}
	}
}
