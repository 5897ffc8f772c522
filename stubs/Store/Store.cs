// Stand-in for the app store's billing: nothing is owned. Only a test's own call to Grant marks a
// product as owned.
using System.Collections.Generic;

namespace Purchasing
{
    public static class Store
    {
        static readonly HashSet<string> owned = new HashSet<string>();

        public static bool Owns(string productId) => owned.Contains(productId);

        public static void Grant(string productId) => owned.Add(productId);

        public static void Clear() => owned.Clear();
    }
}
