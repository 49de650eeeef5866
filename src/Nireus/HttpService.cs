/*
 * Sends GET requests through one shared HttpClient and passes the response text to a callback
 * after get has returned, or null when the request fails.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;

namespace Nireus
{
	/** HTTP服务 */
	public class HttpService
	{
		public delegate void HttpCallback(string res);

		private static HttpService _instance = null;

		private readonly HttpClient _client = new HttpClient();

		public static HttpService getInstance()
		{
			if(_instance == null){
				_instance = new HttpService();
			}
			return _instance;
		}

		/** GET请求：立即返回，应答到达后以应答内容回调，请求失败时以 null 回调 */
		public async void get(string url, HttpCallback callback)
		{
			string res = null;
			try
			{
				// Because of Task.Yield, get always returns before calling back. When the caller
				// has a synchronization context, such as the tests' main-thread one, the request
				// goes on and the callback runs there when that context is pumped.
				await Task.Yield();
				res = await _client.GetStringAsync(url);
			}
			catch (Exception e)
			{
				Debug.Log("HttpService get failed url = " + url + " ,error = " + e.Message);
			}
			// The callback runs outside the try, so an exception it throws is not logged here.
			callback(res);
		}
	}
}
