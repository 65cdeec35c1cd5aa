// Stand-in for the App Store / Google Play billing plug-in behind IAPBridge: it answers unpaid unless a test's own call makes it answer paid.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

public static class StoreStandIn
{
    static string s_Receiver = "";
    static readonly HashSet<string> s_PaidForTests = new HashSet<string>();
    static readonly HashSet<string> s_Owned = new HashSet<string>();
    static readonly Queue<(string method, string value)> s_Pending = new Queue<(string, string)>();

    /// <summary>Only for tests: from now on a purchase of this product is paid.</summary>
    public static void AnswerPaidForTests(string productId) => s_PaidForTests.Add(productId);

    /// <summary>Only for tests: forgets the paid answers, the owned products and the answers not yet sent.</summary>
    public static void ResetForTests()
    {
        s_PaidForTests.Clear();
        s_Owned.Clear();
        s_Pending.Clear();
    }

    /// <summary>The plug-in's start: remembers the object its answers are sent to.</summary>
    public static void Init(string receiver, string publicKey) => s_Receiver = receiver;

    /// <summary>Whether every one of these non-consumable products was bought and paid.</summary>
    public static bool IsOwned(IEnumerable<string> productIds) => productIds.All(s_Owned.Contains);

    /// <summary>Answers RecieveProductInfos with one item per asked id; the store keeps no titles or prices.</summary>
    public static void RequestProducts(List<string> productIds)
    {
        var skuItems = productIds.Select(id => new { productId = id }).ToList();
        Send("RecieveProductInfos", JsonConvert.SerializeObject(new { skuItems, invalidIds = new string[0] }));
    }

    /// <summary>Unpaid: answers ProductBuyFailed. Paid (set by a test): answers ProductBuyComplete and owns a non-consumable.</summary>
    public static void Buy(string productId, bool isConsumable)
    {
        if (!s_PaidForTests.Contains(productId))
        {
            Send("ProductBuyFailed", JsonConvert.SerializeObject(new { productId, error = "payment not completed" }));
            return;
        }
        if (!isConsumable) s_Owned.Add(productId);
        Send("ProductBuyComplete", productId);
    }

    /// <summary>Answers RestoreComplete for each owned product; with none owned it sends nothing.</summary>
    public static void Restore()
    {
        foreach (var productId in s_Owned) Send("RestoreComplete", productId);
    }

    // As UnitySendMessage: the answer reaches the receiver's scripts on the main thread at the next frame.
    static void Send(string method, string value)
    {
        s_Pending.Enqueue((method, value));
        Engine.FrameUpdate -= Deliver;
        Engine.FrameUpdate += Deliver;
    }

    static void Deliver()
    {
        Engine.FrameUpdate -= Deliver;
        while (s_Pending.Count > 0)
        {
            var (method, value) = s_Pending.Dequeue();
            var receiver = GameObject.Find(s_Receiver);
            if (receiver == null) Debug.LogError($"[Store] SendMessage: object {s_Receiver} not found!");
            else receiver.SendMessage(method, value);
        }
    }
}
