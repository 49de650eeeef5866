/*
 * xUnit tests of the SDK layer that need no game server. Each test builds a fresh Game, which
 * resets the login and payment managers, clears the recorded Android calls and installs the game
 * callbacks. Tests then call the managers directly or deliver JSON to the SdkCenter object, as the
 * Android side would, and check the callbacks, GlobalData and the JSON sent to the Java
 * SdkManager. Tests that deliver messages call Global.Start first.
 */
using System.Collections.Generic;
using System.Linq;
using GameStart;
using Nireus;
using SdkCenter;
using UnityEngine;
using Xunit;

public class JobTests
{
	private const string LOGIN = "{\"token\":\"t1\",\"ssid\":\"s1\",\"name\":\"n1\"}";
	private const string PASSPORT = "{\"passToken\":\"t1\",\"passSsid\":\"s1\",\"passName\":\"n1\"}";

	private static void deliver(string callbackType, string data)
	{
		// data is serialized as a JSON string, so the message carries it quoted and escaped: data
		// {} becomes "data":"{}".
		string message = "{\"callbackType\":\"" + callbackType + "\",\"data\":" + System.Text.Json.JsonSerializer.Serialize(data) + "}";
		GameObject.Find("SdkCenter").SendMessage("onCallbackMessage", message);
	}

	[Fact]
	public void Start_TakesTheConfiguredChannelAndAsksTheSdkToLogIn()
	{
		// An empty pass type leaves Start to take it from the configured channel. XIAOMI is row 4
		// of ChannelDef's table, and the first login is sent with an empty map, as {}.
		new Game("");
		Global.Start();

		Assert.Equal("XIAOMI", GlobalData.getInstance().getPassType());
		Assert.NotNull(GameObject.Find("SdkCenter"));
		Assert.Equal(new[] { "{}" }, Game.sent("login"));
	}

	[Fact]
	public void AndroidCallbacks_ReachTheGameByType_AndAnUnknownTypeIsIgnored()
	{
		Global.Start();
		Game game = new Game("XIAOMI");

		// The login data comes back renamed as passToken, passSsid and passName. Logout and pay
		// data pass through unchanged, and the unknown callbackType reaches no callback.
		deliver("login", LOGIN);
		deliver("logout", "{\"reason\":\"user\"}");
		deliver("pay", "{\"result\":\"0\"}");
		deliver("somethingElse", "{}");

		Assert.Equal(new[] { PASSPORT }, game.logins);
		Assert.Equal(new[] { "{\"reason\":\"user\"}" }, game.logouts);
		Assert.Equal(new[] { "{\"result\":\"0\"}" }, game.pays);
		Assert.Empty(game.switches);
	}

	[Fact]
	public void DirectLogin_TurnsTheSdkPassportIntoTheGamesOne_AndEmptyGivesNone()
	{
		// These pass types build the passport without asking the server, so no waitFor is needed.
		// The empty login string gives no callback, which is why exactly one passport is expected.
		foreach (string passType in new[] { "AMIGO", "ANZHI", "BAIDU", "HIYOU", "HUAWEI", "MEIZU", "OPPO", "VIVO", "XIAOMI" })
		{
			Game game = new Game(passType);
			SdkLoginBase channel = SdkLoginFactory.create();
			channel.OnLogin("");
			channel.OnLogin(LOGIN);
			Assert.Equal(new[] { PASSPORT }, game.logins);
		}
	}

	[Fact]
	public void ChannelClass_RelaysLogoutSwitchAndPay()
	{
		// UC hands the logout, switch and pay data to the game callbacks exactly as received.
		Game game = new Game("UC");
		SdkLoginBase channel = SdkLoginFactory.create();
		channel.OnLogout("{\"a\":\"1\"}");
		channel.OnSwitchPassport("{\"b\":\"2\"}");
		channel.OnPay("{\"c\":\"3\"}");

		Assert.Equal(new[] { "{\"a\":\"1\"}" }, game.logouts);
		Assert.Equal(new[] { "{\"b\":\"2\"}" }, game.switches);
		Assert.Equal(new[] { "{\"c\":\"3\"}" }, game.pays);
	}

	[Fact]
	public void GetPasstypeCallback_SetsThePassTypeAndLogsIn_UnlessNorteFen()
	{
		Global.Start();
		new Game("");

		// uc sets UC and sends one login. nortefen then sets NorteFen but sends no second login,
		// so the count stays at one.
		deliver("getPasstype", "{\"channel\":\"uc\"}");
		Assert.Equal("UC", GlobalData.getInstance().getPassType());
		Assert.Single(Game.sent("login"));

		deliver("getPasstype", "{\"channel\":\"nortefen\"}");
		Assert.Equal("NorteFen", GlobalData.getInstance().getPassType());
		Assert.Single(Game.sent("login"));
	}

	[Fact]
	public void DoQueryAddiction_AsksWithTheStoredPassport_UnlessTheStateIs2()
	{
		Global.Start();
		new Game("XIAOMI");
		GlobalData.getInstance().setPassToken("t9");
		GlobalData.getInstance().setPassSsid("s9");

		// The query sends the stored token and ssid under PASSPORT_TOKEN and PASSPORT_SSID. Once
		// the state is "2", the second delivery sends nothing.
		deliver("doQueryAddiction", "");
		Assert.Equal(new[] { "{\"PASSPORT_TOKEN\":\"t9\",\"PASSPORT_SSID\":\"s9\"}" }, Game.sent("queryAddiction"));

		GlobalData.getInstance().setAdditonState("2");
		deliver("doQueryAddiction", "");
		Assert.Single(Game.sent("queryAddiction"));
	}

	[Fact]
	public void Pay_AddsExtendDataOrderIdAndTheChannelsCallbackUrl()
	{
		new Game("UC");
		Map<string, string> order = new Map<string, string> { { "PASSPORT_TOKEN", "t1" }, { "SERVER_ID", "3" }, { "PAY_ITEM", "gold60" } };
		// EXTEND_DATA is the token, server id and item joined by "|". UC gets an empty ORDER_ID
		// and the web root plus pay_callback_uc.php as its callback URL, while XIAOMI's callback
		// URL is empty.
		SdkPaymentManager.getInstance().pay(order);

		Dictionary<string, string> sent = Game.map(Game.sent("pay").Single());
		Assert.Equal("t1|3|gold60", sent["EXTEND_DATA"]);
		Assert.Equal("", sent["ORDER_ID"]);
		Assert.Equal(Utils.getWebRoot() + "pay_callback_uc.php", sent["PAY_CALLBACK_URL"]);
		Assert.Equal("", SdkPaymentFactory.create("XIAOMI").getPayCallbackUrl());
	}

	[Fact]
	public void EachSdkRequest_CallsTheJavaMethodOfItsName_WithTheMapAsJson()
	{
		new Game("XIAOMI");
		SdkAndroidAgentManager agent = SdkAndroidAgentManager.getInstance();
		string[] methods = { "login", "logout", "pay", "switchPassport", "enterUserCenter", "sendExtData", "exitSdk", "showExit", "queryAddiction", "registerRealName" };
		foreach (string method in methods)
		{
			// Each method is called with a map and then with null. Java receives the map's JSON
			// and then {}, while getPasstype takes no map and sends an empty string.
			typeof(SdkAndroidAgentManager).GetMethod(method).Invoke(agent, new object[] { new Dictionary<string, string> { { "k", method } } });
			typeof(SdkAndroidAgentManager).GetMethod(method).Invoke(agent, new object[] { null });
			Assert.Equal(new[] { "{\"k\":\"" + method + "\"}", "{}" }, Game.sent(method));
		}
		agent.getPasstype();
		Assert.Equal(new[] { "" }, Game.sent("getPasstype"));
	}

	[Fact]
	public void ChannelDef_FindsAChannelByIdAndName_AndUnknownIsNorteFen()
	{
		Assert.Equal("360", ChannelDef.getPasstypeByChannel(3));
		Assert.Equal("MUZHIWAN", ChannelDef.getPasstypeByChannel("muzhiwan"));
		Assert.Equal("NorteFen", ChannelDef.getPasstypeByChannel(0));
		Assert.Equal("NorteFen", ChannelDef.getPasstypeByChannel(99));
		Assert.Equal("NorteFen", ChannelDef.getPasstypeByChannel("nobody"));
	}
}
