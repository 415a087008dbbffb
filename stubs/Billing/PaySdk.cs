// Stand-in for the payment SDK: no payment can be made here, so every purchase answers unpaid,
// except one that a test has approved with approveNextForTest() (an approval still unused when the engine resets is dropped).
using System;

namespace Billing
{
    public static class PaySdk
    {
        static int approved;

        static PaySdk() { UnityEngine.Engine.onReset += () => approved = 0; }

        /// <summary>For tests only: the next purchase is paid.</summary>
        public static void approveNextForTest() { approved++; }

        /// <summary>Asks to pay for a product; the answer comes back through done (true when paid).</summary>
        public static void pay(int id, string name, float price, Action<bool> done)
        {
            bool paid = approved > 0;
            if (paid) approved--;
            UnityEngine.Debug.Log("Billing " + id + " " + name + " " + price + ": " + (paid ? "paid" : "unpaid"));
            done(paid);
        }
    }
}
