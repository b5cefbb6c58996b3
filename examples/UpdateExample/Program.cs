using System;
using System.Globalization;
using System.Threading;
using Updater;

namespace UpdateExample
{
    /// <summary>
    /// Asks the update service at the given address for one product's listing, once directly and once through the Completed event.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: mono UpdateExample.exe <service url> <product GUID>");
                return 2;
            }
            UpdateCheck check = new UpdateCheck();
            check.Url = args[0];
            Print("GetLatestProductData", check.GetLatestProductData(args[1]));

            ManualResetEvent done = new ManualResetEvent(false);
            check.GetLatestProductDataCompleted += (sender, e) =>
            {
                Print("GetLatestProductDataAsync", e.Result);
                done.Set();
            };
            check.GetLatestProductDataAsync(args[1]);
            done.WaitOne();
            return 0;
        }

        private static void Print(string call, ProductListing listing)
        {
            Console.WriteLine(call + ":");
            if (listing == null)
            {
                Console.WriteLine("  (no listing)");
                return;
            }
            Console.WriteLine("  ProductGUID: " + listing.ProductGUID);
            Console.WriteLine("  ProductName: " + listing.ProductName);
            Console.WriteLine("  Version:     " + listing.Version);
            Console.WriteLine("  UpdateDate:  " + listing.UpdateDate.ToString("s", CultureInfo.InvariantCulture));
            Console.WriteLine("  IsSupported: " + listing.IsSupported);
            Console.WriteLine("  IsActive:    " + listing.IsActive);
        }
    }
}
