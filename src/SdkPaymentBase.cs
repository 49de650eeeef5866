/*
 * Default payment hooks, used for unrecognised pass types. All three return an empty string unless
 * a channel class overrides them.
 */
using Nireus;

namespace SdkCenter
{
	class SdkPaymentBase
	{
		public SdkPaymentBase()
		{

		}
		
		public virtual string getOrderId(Map<string, string> map)
		{
			return "";
		}
		
		public virtual string getExtendData(Map<string, string> map)
		{
			return "";
		}
		
		public virtual string getPayCallbackUrl()
		{
			return "";
		}
	}
}
