// Stand-in for NatShare: sharing is a device action, printed as `share: <text>` on standard output.
using System;

namespace NatShareU
{
    public delegate void ShareCallback();

    public static class NatShare
    {
        public static void ShareText(string text, ShareCallback callback)
        {
            Console.WriteLine("share: " + text);
            if (callback != null)
            {
                callback();
            }
        }
    }
}
