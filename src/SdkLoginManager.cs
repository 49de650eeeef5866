/*
 * Process-wide entry point for login-related SDK events. Incoming events (login, pay, logout,
 * passport switch, addiction result) go to the channel handler chosen by SdkLoginFactory. Results
 * travel the other way: the game registers one delegate per event type with the set* methods, and
 * the callback* methods invoke them.
 */
using UnityEngine;
using GameStart;

namespace SdkCenter
{
	public class SdkLoginManager
	{
		public delegate void SdkCallback(string str);

		private static SdkLoginManager _instance = null;
		
		private SdkLoginBase _sdk_login = null;

		/// <summary>
		/// This starts false, so the first forwarded event runs init. init replaces the handler
		/// built in the constructor with a fresh one from the factory. Later events reuse that
		/// handler until the process ends.
		/// </summary>
		private bool _is_init = false;

		private SdkCallback	_on_login_callback = null;
		private SdkCallback	_on_logout_callback = null;
		private SdkCallback	_on_pay_callback = null;
		private SdkCallback _on_switch_passport_callback = null;

		public static SdkLoginManager getInstance()
		{
			if(_instance == null){
				_instance = new SdkLoginManager();
			}
			return _instance;
		}
		
		
		private SdkLoginManager()
		{
			_sdk_login = SdkLoginFactory.create();
		}
		
		public void OnLogin(string jsonstr)
		{
			// The guard rebuilds the handler if it is missing or not yet initialised. The handler
			// is therefore never null when the event is forwarded on the next line.
			if(!_is_init || _sdk_login == null){
				init();
			}

			_sdk_login.OnLogin (jsonstr);
		}

		public void OnPay(string jsonstr)
		{
			if(!_is_init || _sdk_login == null){
				init();
			}
			_sdk_login.OnPay (jsonstr);		
		}

		public void OnLogout(string jsonstr)
		{
			if(!_is_init || _sdk_login == null){
				init();
			}
			_sdk_login.OnLogout (jsonstr);
		}
		
		/// <summary>
		/// The flag is set before the factory call. Every On* method checks both the flag and the
		/// handler, so a null handler would still trigger another init.
		/// </summary>
		void init()
		{
			_is_init = true;
			_sdk_login = SdkLoginFactory.create ();

		}

		public void OnSwitchPassport(string jsonstr)
		{
			if(!_is_init || _sdk_login == null){
				init();
			}

			_sdk_login.OnSwitchPassport (jsonstr);

		}

		public void onAddictionResult(string jsonstr)
		{
			if(!_is_init || _sdk_login == null){
				init();
			}
			_sdk_login.onAddictionResult (jsonstr);
		}

		/// <summary>
		/// Each setter overwrites the previous delegate rather than adding to it. Only the most
		/// recently registered callback for an event receives results.
		/// </summary>
		public void setLoginCallback(SdkCallback on_login_callback)
		{
			_on_login_callback = on_login_callback;
		}

		public void setLogoutCallback(SdkCallback on_logout_callback)
		{
			_on_logout_callback = on_logout_callback;
		}

		public void setPayCallback(SdkCallback on_pay_callback)
		{
			_on_pay_callback = on_pay_callback;
		}

		public void setSwitchPassportCallback(SdkCallback on_switch_passport_callback)
		{
			_on_switch_passport_callback = on_switch_passport_callback;
		}

		/// <summary>
		/// If no login callback has been registered, the result is dropped without any error. The
		/// other three callback methods behave the same way.
		/// </summary>
		public void callbackLogin(string jsonstr)
		{
			if (_on_login_callback != null)
			{
				_on_login_callback(jsonstr);
			}
		}

		public void callbackLogout(string jsonstr)
		{
			if (_on_logout_callback != null)
			{
				_on_logout_callback(jsonstr);
			}
		}

		public void callbackPay(string jsonstr)
		{
			if (_on_pay_callback != null)
			{
				_on_pay_callback(jsonstr);
			}
		}

		public void callbackSwitchPassport(string jsonstr)
		{
			if (_on_switch_passport_callback != null)
			{
				_on_switch_passport_callback(jsonstr);
			}
		}
	}
}
