/*
 * Fallback login handler for pass types that have no class of their own. Each of its four SDK
 * event overrides hands the incoming string on to the base class.
 */
using Nireus;
using UnityEngine;

namespace SdkCenter
{
	class SdkLoginCommon : SdkLoginBase
	{
		public override void OnLogin(string str)
		{
			base.OnLogin(str);
			
		}
		public override void OnPay(string str)
		{
			base.OnLogin(str);
			
		}
		public override void OnLogout(string str)
		{
			base.OnLogin(str);
		}
		public override void OnSwitchPassport(string str)
		{
			base.OnLogin(str);

		}
	}
}
