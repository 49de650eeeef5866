// Stand-in for the game's web server (not rebuilt): answers what SdkCenter asks of it,
// channel/<PASSTYPE>/verify.php and channel/<PASSTYPE>/get_order_id.php, from the request.
// It listens on 127.0.0.1, on the port of the web root in settings.json or the one given as argument.
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Nireus;

public static class GameServer
{
	/** The URLs asked, in order */
	public static readonly ConcurrentQueue<string> requests = new ConcurrentQueue<string>();

	public static void Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : new Uri(Utils.getWebRoot()).Port;
		Start(port);
		Console.WriteLine("GameServer stand-in listening on http://127.0.0.1:" + port + "/");
		Thread.Sleep(Timeout.Infinite);
	}

	public static HttpListener Start(int port)
	{
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		Task.Run(async () =>
		{
			while (listener.IsListening)
			{
				HttpListenerContext context = await listener.GetContextAsync();
				respond(context);
			}
		});
		return listener;
	}

	private static void respond(HttpListenerContext context)
	{
		string url = context.Request.RawUrl;
		requests.Enqueue(url);
		Match match = Regex.Match(context.Request.Url.AbsolutePath, @"channel/([^/]+)/(verify|get_order_id)\.php$");
		object answer = match.Success ? answerFor(match.Groups[1].Value, match.Groups[2].Value, context.Request) : null;
		string json = answer == null ? null : JsonSerializer.Serialize(answer);
		Console.WriteLine("[GameServer] " + url + " -> " + (json ?? "404"));
		if (json == null)
		{
			context.Response.StatusCode = 404;
		}
		else
		{
			byte[] body = Encoding.UTF8.GetBytes(json);
			context.Response.ContentType = "application/json";
			context.Response.OutputStream.Write(body);
		}
		context.Response.Close();
	}

	private static object answerFor(string passType, string page, HttpListenerRequest request)
	{
		if (page == "verify")
		{
			// vouches for the session id: the passport is made from it
			string ssid = request.QueryString["ssid"];
			bool ok = !string.IsNullOrEmpty(ssid);
			string token = passType + "_" + digest(ssid ?? "");
			string name = "player_" + ssid;
			switch (passType)
			{
			case "360":
				return ok ? new { ret = 0, id = token, ssid, name } : new { ret = 1 };
			case "UC":
				return ok ? new { ret = 0, token, ssid, passName = name } : new { ret = 1 };
			case "YOUKU":
			case "MUZHIWAN":
				return ok ? new { code = 1, passToken = token, passSsid = ssid, passName = name } : new { code = 0 };
			}
			return null;
		}
		string orderId = request.QueryString["order_id"];
		string price = request.QueryString["price"];
		if (string.IsNullOrEmpty(orderId) || string.IsNullOrEmpty(price))
		{
			return new { ret = 1 };
		}
		string orderNumber = passType + "_" + digest(orderId);
		switch (passType)
		{
		case "VIVO":
			return new { ret = 0, accessKey = digest(orderNumber + "|" + price), orderNumber };
		case "AMIGO":
			return new { ret = 0, submit_time = DateTime.Now.ToString("yyyyMMddHHmmss"), out_order_no = orderNumber };
		}
		return null;
	}

	private static string digest(string text)
	{
		return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(text))).Substring(0, 16).ToLowerInvariant();
	}
}
