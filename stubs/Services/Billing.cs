// Stand-in for the Prime31 Google billing plug-in: a store that is not there, so every purchase fails.
using System;
using UnityEngine;

namespace P31
{
    public static class P31Namespace
    {
    }
}

namespace P31.JSON
{
    public static class P31JsonNamespace
    {
    }
}

public static class GoogleIAB
{
    static GoogleIAB()
    {
        Engine.OnReset += Reset;
    }

    public static event Action<string> purchaseFailedEvent;

    public static string publicKey { get; private set; }

    public static string lastSku { get; private set; }

    public static void init(string publicKey)
    {
        GoogleIAB.publicKey = publicKey;
    }

    /// <summary>
    /// Fails at once, raising the failure event during this call; the real billing plug-in opens
    /// the store's purchase flow and reports the outcome later.
    /// </summary>
    public static void purchaseProduct(string sku)
    {
        lastSku = sku;
        Action<string> handler = purchaseFailedEvent;
        if (handler != null)
        {
            Engine.Guard(() => handler("Purchase of " + sku + " failed: billing is not available"));
        }
    }

    internal static void Reset()
    {
        publicKey = null;
        lastSku = null;
        purchaseFailedEvent = null;
    }
}

public static class GoogleIABDelegate
{
    public static bool isBillSupported;

    static GoogleIABDelegate()
    {
        Engine.OnReset += Reset;
    }

    internal static void Reset()
    {
        isBillSupported = false;
    }
}
