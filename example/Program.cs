// The start: plays the Unity host's and the Android side's part, and the game's calls.
// Each input line is an answer from the Android side (a JSON object), "pay {json}",
// or "<SdkAndroidAgentManager method> {json}". The lines and the game server's answers
// run on the main thread, as in Unity; at the end of input it waits for the answers still due.
using System;
using System.Text.Json;
using System.Threading;
using LitJson;
using Nireus;
using SdkCenter;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		UnitySynchronizationContext mainThread = new UnitySynchronizationContext();
		// Set before Global.Start so that awaited answers, and the async void calls counted by
		// pending, go back to this thread.
		SynchronizationContext.SetSynchronizationContext(mainThread);
		Global.Start();

		SdkLoginManager login = SdkLoginManager.getInstance();
		login.setLoginCallback(str =>
		{
			Console.WriteLine("[Game] login: " + str);
			JsonData passport = JsonMapper.ToObject(str);
			GlobalData.getInstance().setPassToken((string)passport["passToken"]);
			GlobalData.getInstance().setPassSsid((string)passport["passSsid"]);
		});
		login.setLogoutCallback(str => Console.WriteLine("[Game] logout: " + str));
		login.setPayCallback(str => Console.WriteLine("[Game] pay: " + str));
		login.setSwitchPassportCallback(str => Console.WriteLine("[Game] switchPassport: " + str));

		bool inputOpen = true;
		new Thread(() =>
		{
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				string input = line.Trim();
				// Each line runs on the main thread, in order, like the callbacks. Trimmed blank
				// lines become "" and do nothing.
				mainThread.Post(_ => run(input), null);
			}
			// Posted rather than set here, so it happens after every earlier line has run. It also
			// wakes Exec, which waits with no limit.
			mainThread.Post(_ => inputOpen = false, null);
		}) { IsBackground = true }.Start();

		while (inputOpen || mainThread.pending > 0)
		{
			mainThread.Exec(Timeout.Infinite);
		}
	}

	private static void run(string line)
	{
		if (line.StartsWith("{"))
		{
			GameObject.Find("SdkCenter").SendMessage("onCallbackMessage", line);
		}
		else if (line != "")
		{
			int space = line.IndexOf(' ');
			string method = space < 0 ? line : line.Substring(0, space);
			// Without a space the map is null. Every JSON value must be a string, or Deserialize
			// throws.
			Map<string, string> map = space < 0 ? null : JsonSerializer.Deserialize<Map<string, string>>(line.Substring(space + 1));
			if (method == "pay")
			{
				SdkPaymentManager.getInstance().pay(map);
			}
			else if (method == "getPasstype")
			{
				// getPasstype takes no argument, so it cannot go through the one-argument Invoke
				// below.
				SdkAndroidAgentManager.getInstance().getPasstype();
			}
			else
			{
				// The name must match a public method exactly, case included.
				typeof(SdkAndroidAgentManager).GetMethod(method).Invoke(SdkAndroidAgentManager.getInstance(), new object[] { map });
			}
		}
	}
}
