// Stand-in for the phone SDK: the native "__Internal" sign-in and billing library that
// SDKMGR.ViewControl calls (PlatformInit, UserLogin, PPCenter, PPBuyGoods). It is not the game's code.
// It answers the way the SDK does: a login sends "login#<session id>" to the SDKMesListen object's
// Listen method (as the native side's UnitySendMessage would); a purchase is recorded and stays unpaid.
using UnityEngine;

public static class PhoneSdk
{
    /// <summary>The scene object that receives the SDK's messages.</summary>
    public const string LISTENER_OBJECT = "SDKMesListen";

    /// <summary>The receiving component and method on that object.</summary>
    public const string LISTENER_COMPONENT = "SDKMesListen";
    public const string LISTENER_METHOD = "Listen";

    /// <summary>The session id the sign-in service hands back for the signed-in user.</summary>
    public static string sessionId = "10001";

    /// <summary>True once PlatformInit ran.</summary>
    public static bool initialized;

    public static void PlatformInit()
    {
        initialized = true;
        Debug.Log("[PhoneSdk] init");
    }

    /// <summary>Signs the user in and reports the session id to the game.</summary>
    public static void UserLogin()
    {
        Debug.Log("[PhoneSdk] login " + sessionId);
        Send("login#" + sessionId);
    }

    /// <summary>The SDK's own user centre: nothing the game reads back.</summary>
    public static void PPCenter()
    {
        Debug.Log("[PhoneSdk] user center");
    }

    /// <summary>Opens a purchase; the stand-in never completes payment.</summary>
    public static void PPBuyGoods(string billNo, int price, int zoneid)
    {
        Debug.Log("[PhoneSdk] order " + billNo + " price " + price + " zone " + zoneid + ": unpaid");
    }

    /// <summary>
    /// A message the native side sends on its own, when the user acts in the SDK's own screens: "off#" when the
    /// user logs out in the user centre, "pause#" / "play#" when the SDK's screens cover and uncover the game.
    /// </summary>
    public static void Notify(string message)
    {
        Debug.Log("[PhoneSdk] " + message);
        Send(message);
    }

    static void Send(string message)
    {
        GameObject listener = GameObject.Find(LISTENER_OBJECT);
        if (listener == null)
        {
            // A name no scene object carries gets a new object here; Unity's native
            // UnitySendMessage instead drops the message with a logged error.
            listener = new GameObject(LISTENER_OBJECT);
        }
        // the scene object carries the listener script
        listener.GetComponent(LISTENER_COMPONENT);
        listener.SendMessage(LISTENER_METHOD, message);
    }
}
