using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using KNmLisufBD;
using Xunit;

namespace KNmLisufBD.Tests
{
    public class KNmLisufTests
    {
        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        [Fact]
        public void ProgramLoginAnswersTheServersResult()
        {
            int port = FreePort();
            using (ServiceHost host = AppServer.AppServerService.Open(port))
            using (var client = new KNmLisuf())
            {
                IKNmLisuf lisuf = client;
                lisuf.Set_Appserver("localhost", port.ToString());

                Assert.Equal(0, lisuf.ProgramLogin(new object[] { "user1" }, out object output, out string error));
                Assert.Equal("user1", ((object[])output)[0]);

                Assert.Equal(1, lisuf.ProgramLogin(new object[] { "" }, out output, out error));
                Assert.Equal("The user is missing", error);
            }
        }
    }
}
