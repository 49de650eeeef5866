/*
 * Payment settings for the BAIDU channel. There is no client-side order id, extend data is
 * token|server id|pay item, and the callback URL is under the web root.
 */
using Nireus;
using UnityEngine;

namespace SdkCenter
{
	class SdkPaymentBAIDU : SdkPaymentBase
	{
		public SdkPaymentBAIDU()
		{
			
		}
		
		public override string getOrderId(Map<string, string> map)
		{
			return "";
		}
		
		public override string getExtendData(Map<string, string> map)
		{
			string back_str = "";
			
			string token = map["PASSPORT_TOKEN"];
			string server_id = map["SERVER_ID"];
			string pay_item = map["PAY_ITEM"];
			
			// Example: token "ab", server "3", item "7" gives "ab|3|7".
			back_str = token + "|" + server_id + "|" + pay_item;
			
			return back_str;
		}
		
		public override string getPayCallbackUrl()
		{
			return Utils.getWebRoot() + "pay_callback_baidu.php";
		}
	}
}
