/*
 * Payment handler for the AMIGO channel, where an order must first be registered with the game
 * server. SdkPaymentManager calls getOrderId, which sends the order details in an HTTP GET and
 * keeps the payment map. When the reply reports ret 0, onGetOrderIdBack adds the extend data, the
 * server's order number, the callback URL and the submit time to that map. It then passes the map
 * to SdkAndroidAgentManager.pay.
 */
using Nireus;
using UnityEngine;
using GameStart;
using LitJson;

namespace SdkCenter
{
	class SdkPaymentAMIGO : SdkPaymentBase
	{
		/// <summary>
		/// This holds the payment map between the request and its reply. onGetOrderIdBack adds its
		/// keys to this same map object.
		/// </summary>
		private Map<string, string> _map;

		public SdkPaymentAMIGO()
		{
			_map = new Map<string, string>();
		}
		
		/// <summary>
		/// The return value is always empty; the real order id arrives later in onGetOrderIdBack.
		/// _map is assigned after the request is issued, so the reply must not be handled before
		/// this method returns.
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
			// The local order id joins token, server, item and the current millisecond (0–999),
			// e.g. "ab_3_7_412". Here the price is sent unchanged, unlike the VIVO handler.
			string order_id = map["PASSPORT_TOKEN"] + "_" + map["SERVER_ID"] + "_" + map["PAY_ITEM"] + "_" + System.DateTime.Now.Millisecond;
			string msg = map["PASSPORT_TOKEN"] + "|" + map["SERVER_ID"] + "|" + map["PAY_ITEM"];
			string price = map["PRODUCT_PRICE"];
			string token = map["PASSPORT_TOKEN"];
			string order_url = Utils.getWebRoot() + "channel/" + GlobalData.getInstance().getPassType() + "/get_order_id.php?"
									+ "name=" + System.Uri.EscapeDataString(name) 
									+ "&order_id=" + System.Uri.EscapeDataString(order_id) 
									+ "&msg=" + System.Uri.EscapeDataString(msg) 
									+ "&price=" + System.Uri.EscapeDataString(price) 
									+ "&token=" + System.Uri.EscapeDataString(token)
									;
			Debug.Log("SdkPaymentAMIGO makeOrderId url = " + order_url);
			HttpService.getInstance().get(order_url, onGetOrderIdBack);
		}

		private void onGetOrderIdBack(string res)
		{
			if (res != null)
			{
				Debug.Log("SdkPaymentAMIGO onGetOrderIdBack res = " + res);
				
				JsonData jd = JsonMapper.ToObject(res);
				string ret = jd["ret"].ToString();
				
				// Any ret other than 0, or a null reply, stops here, and no payment is started.
				if( int.Parse(ret) == 0 )
				{
					string submit_time = jd["submit_time"].ToString();
					string out_order_no = jd["out_order_no"].ToString();

					Debug.Log("SdkPaymentAMIGO onGetOrderIdBack submit_time = " + submit_time);
					Debug.Log("SdkPaymentAMIGO onGetOrderIdBack out_order_no = " + out_order_no);

					string extend_data = getExtendData(_map);
					string pay_call_back_url = getPayCallbackUrl();
					
					_map.Add("EXTEND_DATA", extend_data);
					_map.Add("ORDER_ID", out_order_no);
					_map.Add("PAY_CALLBACK_URL", pay_call_back_url);
					_map.Add("SUBMIT_TIME", submit_time);
					Debug.Log("SdkPaymentAMIGO onGetOrderIdBack map = " + _map);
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
			return Utils.getWebRoot() + "pay_callback_amigo.php";
		}
	}
}
