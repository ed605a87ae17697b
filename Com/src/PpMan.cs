/*
 * Runs platform login, logout, the user center and in-app purchases through the Bonjour SDK, and
 * passes its login and logoff events to the game. A purchase goes in two steps: buy sends a token
 * order to the game server, then onTokenOrderResponse hands the returned bill number to
 * Bonjour.exchangeGoods. The static lastIndex and lastPrice carry the pending order between those
 * steps. Awake and OnDestroy register and remove the response handler.
 */
using System;
using UnityEngine;
using Org.ValvoLix.Roc;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using Pathfinding.Serialization.JsonFx;
 

public class PpMan : MonoBehaviour
{
    /// <summary>
    /// The index given to buy picks one of these seven product IDs, so it must be 0 to 6.
    /// </summary>
    private static string[] productIDs = new string[] {
        "com.drasanix.rxyx.pp.0",
        "com.drasanix.rxyx.pp.1",
        "com.drasanix.rxyx.pp.2",
        "com.drasanix.rxyx.pp.3",
        "com.drasanix.rxyx.pp.4",
        "com.drasanix.rxyx.pp.5",
        "com.drasanix.rxyx.pp.m1"
    };

    public bool canRecharge = true;
    public string rechargeAlert;

    private static Action<string> loginCallBack;
    /// <summary>
    /// A value of -1 means no order is pending; buy sets it and the response handler resets it.
    /// </summary>
    private static int lastIndex = -1;
    private static double lastPrice;
    private void U3D_loginCallBack(string paramNoti)
    {
        Console.WriteLine("U3D_loginCallBack------token" + paramNoti + ";LoginState:" + Bonjour.PPLoginState());
        // loginCallBack must already be set by login or showCenter.
        loginCallBack(paramNoti);
    }
    private void U3D_logOffCallBack()
    {
        Console.WriteLine("U3D_logOffCallBack-");
        MoeOfLegends.Util.gameMan.logout();
    }
    private void U3D_ppVerifyingUpdatePassCallBack()
    {
        Platform.IsReady = true;
    }
    public static void login(Action<string> callBack)
    {
        loginCallBack = callBack;
        Bonjour.showLoginView();
    }
    public static void logout()
    {
        Bonjour.PPlogout();
    }
    public static void showCenter()
    {
        // A later login event reopens the center view instead of calling the callback from login.
        loginCallBack = (m) => { showCenter(); };
        Bonjour.showCenterView();
    }

    public static void buy(int index, double price)
    {
        // Only one order at a time: buy(2, 6.0) while index 0 is pending sends nothing.
        if (lastIndex != -1) return;
        var m = new TokenOrderRequest();
        m.OrderItem = productIDs[index];
        MoeOfLegends.Util.gameMan.msgMan.send(m.MajorId, m.MinorId, m, ThriftSerializerPool.getInstance().getSerializer<TokenOrderRequest>(null));
        lastIndex = index;
        lastPrice = price;
    }

    private void Awake()
    {
        registerNetworkMessage();
    }

    private void OnDestroy()
    {
        unregisterNetworkMessage();
    }

    private static void registerNetworkMessage()
    {
        MoeOfLegends.Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TOKEN_ORDER_RES, onTokenOrderResponse, ThriftSerializerPool.getInstance().getSerializer<TokenOrderResponse>().deserialize);
    }

    private static void unregisterNetworkMessage()
    {
        // The game manager may already be gone during teardown.
        if (MoeOfLegends.Util.gameMan == null || MoeOfLegends.Util.gameMan.msgMan == null)
        {
            return;
        }
        MoeOfLegends.Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TOKEN_ORDER_RES, onTokenOrderResponse, ThriftSerializerPool.getInstance().getSerializer<TokenOrderResponse>().deserialize, true);
    }

    private static bool onTokenOrderResponse(byte majorId, int minorId, System.Object msg)
    {
        var m = msg as TokenOrderResponse;
        // Takes the price and product ID from the order that buy recorded.
        Bonjour.exchangeGoods(lastPrice, m.BillNo, productIDs[lastIndex], "0", Convert.ToInt32(MoeOfLegends.Util.srvMan.currentServerInfo.id));
        lastIndex = -1;
        return true;
    }
}
