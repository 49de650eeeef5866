/*
 * xUnit tests of the paths through the game server. With serverUp, the first Game starts the
 * GameServer listener on the web root's port. HttpService answers arrive on the tests' main-thread
 * context, and Game.waitFor pumps that context until a condition holds or time runs out. The tests
 * check the passports built from verify answers, the addiction query after a 360 login, the null
 * callback from a closed port and the orders built from get_order_id answers.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Web;
using Nireus;
using SdkCenter;
using Xunit;

public class ServerJobTests
{
	[Fact]
	public void VerifiedLogin_GivesTheServersPassport_AndARefusalGivesNone()
	{
		// Pairs each verifying pass type with the field that carries the session in its login
		// data: accessToken for 360, ssid for the others.
		var channels = new Dictionary<string, string> { { "360", "accessToken" }, { "UC", "ssid" }, { "YOUKU", "ssid" }, { "MUZHIWAN", "ssid" } };
		foreach (var channel in channels)
		{
			Game game = new Game(channel.Key, serverUp: true);
			SdkLoginBase login = SdkLoginFactory.create();
			// The empty session gives no passport, so only the second login counts. The returned
			// ssid has to keep its "+", which an unescaped query string would turn into a space.
			login.OnLogin("{\"" + channel.Value + "\":\"\"}");
			login.OnLogin("{\"" + channel.Value + "\":\"sess+" + channel.Key + "\"}");

			Assert.True(Game.waitFor(() => game.logins.Count > 0), channel.Key);
			// A short second wait that returns false shows that no further login came within 500
			// ms.
			Assert.False(Game.waitFor(() => game.logins.Count > 1, 500), channel.Key);
			Dictionary<string, string> passport = Game.map(game.logins.Single());
			Assert.Equal("sess+" + channel.Key, passport["passSsid"]);
			Assert.StartsWith(channel.Key + "_", passport["passToken"]);
			Assert.Equal("player_sess+" + channel.Key, passport["passName"]);
		}
	}

	[Fact]
	public void HttpService_CallsBackNull_WhenTheServerIsDown()
	{
		new Game("UC");
		// Port 0 takes a free port, and closing the listener at once leaves nothing listening
		// there, so the request fails and the callback gets null.
		TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
		closed.Start();
		int port = ((IPEndPoint)closed.LocalEndpoint).Port;
		closed.Stop();

		bool called = false;
		string answer = "";
		HttpService.getInstance().get("http://127.0.0.1:" + port + "/channel/UC/verify.php?ssid=x", res => { answer = res; called = true; });
		Assert.True(Game.waitFor(() => called));
		Assert.Null(answer);
	}

	[Fact]
	public void Login360_QueriesAddictionUnlessTheStateIs2_AndTheResultSetsTheState()
	{
		Game game = new Game("360", serverUp: true);
		SdkLoginBase login = SdkLoginFactory.create();
		login.OnLogin("{\"accessToken\":\"a1\"}");
		// After the 360 passport arrives, the query carries that passport's token and the
		// accessToken as the ssid.
		Assert.True(Game.waitFor(() => Game.sent("queryAddiction").Length == 1));
		Dictionary<string, string> passport = Game.map(game.logins.Single());
		Assert.Equal(new Dictionary<string, string> { { "PASSPORT_TOKEN", passport["passToken"] }, { "PASSPORT_SSID", "a1" } },
			Game.map(Game.sent("queryAddiction").Single()));

		// onAddictionResult stores the state from its JSON. With "2", the next login still gives a
		// passport but sends no new query.
		SdkLoginManager.getInstance().onAddictionResult("{\"state\":\"2\"}");
		Assert.Equal("2", GlobalData.getInstance().getAddtionState());
		login.OnLogin("{\"accessToken\":\"a2\"}");
		Assert.True(Game.waitFor(() => game.logins.Count == 2));
		Assert.False(Game.waitFor(() => Game.sent("queryAddiction").Length > 1, 500));
	}

	private static Map<string, string> order(string price)
	{
		// The token contains "+" and the name contains "&" and spaces, so matching what the server
		// parsed shows the query values arrive intact.
		return new Map<string, string> { { "PASSPORT_TOKEN", "t+1" }, { "SERVER_ID", "3" }, { "PAY_ITEM", "gold60" }, { "PRODUCT_NAME", "Gold & Gems" }, { "PRODUCT_PRICE", price } };
	}

	/** The queries of the orders asked of the game server, as it read them */
	private static NameValueCollection[] asked(string passType)
	{
		// Requests pile up across tests in a static queue, so this keeps only one pass type's
		// order requests and parses each query string.
		return GameServer.requests.Where(url => url.Contains("/channel/" + passType + "/get_order_id.php?"))
			.Select(url => HttpUtility.ParseQueryString(url.Substring(url.IndexOf('?')))).ToArray();
	}

	[Fact]
	public void ServerOrder_GoesIntoThePayMap_AndARefusalSendsNoPay()
	{
		new Game("VIVO", serverUp: true);
		SdkPaymentManager.getInstance().pay(order("6"));
		Assert.True(Game.waitFor(() => Game.sent("pay").Length == 1));
		Dictionary<string, string> vivo = Game.map(Game.sent("pay").Single());
		Assert.Equal("t+1|3|gold60", vivo["EXTEND_DATA"]);
		Assert.StartsWith("VIVO_", vivo["ORDER_ID"]);
		Assert.NotEmpty(vivo["ORDER_ACCESS_KEY"]);
		Assert.Equal(Utils.getWebRoot() + "pay_callback_vivo.php", vivo["PAY_CALLBACK_URL"]);
		// VIVO asks the server with the price 6 sent as 600. The answer's order number and access
		// key fill ORDER_ID and ORDER_ACCESS_KEY.
		Assert.Contains(asked("VIVO"), q => q["price"] == "600" && q["name"] == "Gold & Gems" && q["extend_data"] == "t+1|3|gold60");

		// The listener from the VIVO part is still up, so serverUp is not needed. The order with
		// an empty price sends no pay, and AMIGO asks with the price unchanged and adds
		// SUBMIT_TIME.
		new Game("AMIGO");
		SdkPaymentManager.getInstance().pay(order(""));
		SdkPaymentManager.getInstance().pay(order("6"));
		Assert.True(Game.waitFor(() => Game.sent("pay").Length == 1));
		Assert.False(Game.waitFor(() => Game.sent("pay").Length > 1, 500));
		Dictionary<string, string> amigo = Game.map(Game.sent("pay").Single());
		Assert.Equal("6", amigo["PRODUCT_PRICE"]);
		Assert.StartsWith("AMIGO_", amigo["ORDER_ID"]);
		Assert.NotEmpty(amigo["SUBMIT_TIME"]);
		Assert.Equal(Utils.getWebRoot() + "pay_callback_amigo.php", amigo["PAY_CALLBACK_URL"]);
		Assert.Contains(asked("AMIGO"), q => q["price"] == "6" && q["name"] == "Gold & Gems" && q["token"] == "t+1" && q["msg"] == "t+1|3|gold60");
	}
}
