/*
 * Maps a pass type string to its payment handler class.
 */
using Nireus;

namespace SdkCenter
{
	class SdkPaymentFactory
	{
		/// <summary>
		/// The match is exact and case-sensitive. Any unlisted value gets SdkPaymentBase, whose
		/// order id, extend data and callback URL are all empty strings.
		/// </summary>
		public static SdkPaymentBase create(string pass_type){
			
			switch (pass_type)
			{
			case "UC" :
				return new SdkPaymentUC();
			case "OPPO" :
				return new SdkPaymentOPPO();
			case "360" :
				return new SdkPayment360();
			case "XIAOMI" :
				return new SdkPaymentXIAOMI();
			case "BAIDU" :
				return new SdkPaymentBAIDU();
			case "MEIZU" :
				return new SdkPaymentMEIZU();
			case "HUAWEI" :
				return new SdkPaymentHUAWEI();
			case "ANZHI" :
				return new SdkPaymentANZHI();
			case "VIVO" :
				return new SdkPaymentVIVO();
			case "AMIGO" :
				return new SdkPaymentAMIGO();
			case "HIYOU" :
				return new SdkPaymentHIYOU();
			case "MUZHIWAN" :
				return new SdkPaymentMUZHIWAN();
			case "YOUKU" :
				return new SdkPaymentYOUKU();
			default :
				return new SdkPaymentBase();
			}
			
			
		}
	}
}
