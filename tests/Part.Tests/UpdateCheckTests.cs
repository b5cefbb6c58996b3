using System;
using System.Net;
using System.Net.Sockets;
using Updater;
using Xunit;

namespace Part.Tests
{
    public class UpdateCheckTests
    {
        [Fact]
        public void GetLatestProductData_ReturnsListingFromService_AndNullForUnknownGuid()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            HttpListener server = UpdateServer.Server.Start(port);
            try
            {
                UpdateCheck check = new UpdateCheck();
                check.Url = "http://localhost:" + port + "/UpdateCheck.asmx";

                ProductListing listing = check.GetLatestProductData("a769af64-efb2-485f-bf84-b34427ecc100");
                Assert.Equal("a769af64-efb2-485f-bf84-b34427ecc100", listing.ProductGUID);
                Assert.Equal("Sample Client", listing.ProductName);
                Assert.Equal("2.4.1", listing.Version);
                Assert.Equal(new DateTime(2024, 3, 15, 9, 30, 0), listing.UpdateDate);
                Assert.True(listing.IsSupported);
                Assert.True(listing.IsActive);

                Assert.Null(check.GetLatestProductData("00000000-0000-0000-0000-000000000000"));
            }
            finally
            {
                server.Close();
            }
        }
    }
}
