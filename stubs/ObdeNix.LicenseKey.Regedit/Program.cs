// Stand-in for the maker's licence registration program, which the activation window starts after
// the licence server accepts a key. It registers nothing and says so.
using System;

namespace ObdeNix.LicenseKey.Regedit
{
    static class Program
    {
        static int Main(string[] args)
        {
            Console.WriteLine("ObdeNix.LicenseKey.Regedit stand-in: no licence was registered. Arguments: " + string.Join(" ", args));
            return 1;
        }
    }
}
