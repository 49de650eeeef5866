using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text.Json;
using System.Threading;
using Nireus;
using SdkCenter;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/** The game's side of the tests: its callbacks, and what reached the Android side */
public sealed class Game
{
	public readonly ConcurrentQueue<string> logins = new ConcurrentQueue<string>();
	public readonly ConcurrentQueue<string> logouts = new ConcurrentQueue<string>();
	public readonly ConcurrentQueue<string> pays = new ConcurrentQueue<string>();
	public readonly ConcurrentQueue<string> switches = new ConcurrentQueue<string>();

	private static HttpListener _server;
	/// <summary>
	/// Singletons, the call queue and this thread are shared by every test, so parallel test runs
	/// are turned off.
	/// </summary>
	private static readonly UnitySynchronizationContext _mainThread = new UnitySynchronizationContext();

	/** A fresh start of the managers for the pass type, with the game's callbacks set */
	public Game(string passType, bool serverUp = false)
	{
		// The context belongs to the calling thread, so each Game sets it. Awaited answers then
		// wait here until waitFor runs them.
		SynchronizationContext.SetSynchronizationContext(_mainThread);
		// Started once and kept for the rest of the run. A later Game without serverUp still
		// reaches it.
		if (serverUp && _server == null)
		{
			_server = GameServer.Start(new Uri(Utils.getWebRoot()).Port);
		}
		foreach (Type manager in new[] { typeof(SdkLoginManager), typeof(SdkPaymentManager) })
		{
			// Clears the private _instance fields so the managers are made anew. A renamed field
			// breaks this. GlobalData is not reset, so the token and ssid carry over between
			// tests.
			manager.GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		}
		AndroidJavaClass.calls.Clear();
		GlobalData.getInstance().setPassType(passType);
		GlobalData.getInstance().setAdditonState("");
		SdkLoginManager login = SdkLoginManager.getInstance();
		login.setLoginCallback(logins.Enqueue);
		login.setLogoutCallback(logouts.Enqueue);
		login.setPayCallback(pays.Enqueue);
		login.setSwitchPassportCallback(switches.Enqueue);
	}

	/** The JSON arguments of the calls of that method on the Java SdkManager */
	public static string[] sent(string method)
	{
		// Calls to other Java classes are left out. Each counted call must have exactly one string
		// argument.
		return AndroidJavaClass.calls.Where(c => c.className == "com.nortefen.dddmj.sdk.SdkManager" && c.method == method)
			.Select(c => (string)c.args.Single()).ToArray();
	}

	public static Dictionary<string, string> map(string json)
	{
		return JsonSerializer.Deserialize<Dictionary<string, string>>(json);
	}

	/** Runs the main thread until done, at most the bound; false when it did not come */
	public static bool waitFor(Func<bool> done, int ms = 5000)
	{
		Stopwatch clock = Stopwatch.StartNew();
		while (!done())
		{
			// The time left is worked out again on each pass, so a quiet main thread gives false
			// at the bound.
			int left = ms - (int)clock.ElapsedMilliseconds;
			if (left <= 0)
			{
				return false;
			}
			// done is checked only between pieces of work, so a change made on another thread is
			// seen when the next piece arrives.
			_mainThread.Exec(left);
		}
		return true;
	}
}
