using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.ServiceModel;
using AppServer;
using Midas;
using Xunit;

namespace KNmLisufBD.Tests
{
    /// <summary>
    /// Each test opens the stand-in server on a free loopback port and calls it through KNmLisuf,
    /// as a COM client would, through IKNmLisuf and Midas.IAppServer.
    /// </summary>
    public class KNmLisufTests : IDisposable
    {
        /// <summary>
        /// Kept so Restart can reopen the host at the same address the client's channel was built
        /// for.
        /// </summary>
        private readonly int port;
        private ServiceHost host;
        private readonly KNmLisuf client = new KNmLisuf();
        private readonly IKNmLisuf lisuf;
        private readonly IAppServer provider;

        public KNmLisufTests()
        {
            // Port 0 lets the system pick a free port. The listener is stopped before Open so that
            // the host can bind the same port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            host = AppServerService.Open(port);
            lisuf = client;
            provider = client;
            lisuf.Set_Appserver("localhost", port.ToString());
        }

        public void Dispose()
        {
            host.Abort();
        }

        // Stops the server, which ends every session, and opens it again on the same port.
        private void Restart()
        {
            // The service is PerSession, so aborting loses the stored user, company and provider
            // data. A new host starts with none of them.
            host.Abort();
            host = AppServerService.Open(port);
        }

        private void LoginWithCompany()
        {
            // ProgramLogin stores the user and AsignaEmpresa stores the company in the session;
            // AssertAnswer expects both.
            Assert.Equal(0, lisuf.ProgramLogin(new object[] { "user1" }, out _, out _));
            lisuf.AsignaEmpresa(new object[] { "EMP01" });
        }

        // The stand-in answers with the session's user and company, then the items sent.
        private static void AssertAnswer(int count, object output, params object[] sent)
        {
            // For example, EjecutarSQL with {"select 1"} gives count 1 and output {"user1",
            // "EMP01", "select 1"}.
            Assert.Equal(sent.Length, count);
            Assert.Equal(new object[] { "user1", "EMP01" }.Concat(sent).ToArray(), (object[])output);
        }

        [Fact]
        public void ProgramLoginAnswersTheServersResult()
        {
            Assert.Equal(0, lisuf.ProgramLogin(new object[] { "user1" }, out object output, out string error));
            Assert.Equal("user1", ((object[])output)[0]);

            Assert.Equal(1, lisuf.ProgramLogin(new object[] { "" }, out output, out error));
            Assert.Equal("The user is missing", error);
        }

        [Fact]
        public void BuscarFechaServidorIsTheServersClock()
        {
            // Client and server share this machine's clock; the one-minute margin covers the time
            // taken by the call.
            Assert.InRange(lisuf.BuscarFechaServidor(), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
        }

        [Fact]
        public void CompanySqlAndGenericCallsAnswerWithTheSessionAndWhatWasSent()
        {
            LoginWithCompany();

            AssertAnswer(lisuf.EjecutarSQL(new object[] { "select 1" }, out object output, out string error), output, "select 1");
            Assert.Equal("", error);
            AssertAnswer(lisuf.Generic(new object[] { "a", 5 }, out output), output, "a", 5);
            // DBNull arrives at the server as a single empty-string item, so the count is 1.
            AssertAnswer(lisuf.Generic(DBNull.Value, out output), output, "");
            AssertAnswer(lisuf.GenericMethod(new object[] { "m" }, out output, out error), output, "m");
        }

        [Fact]
        public void ProcessesAndProgramsAnswerWithTheSessionAndWhatWasSent()
        {
            LoginWithCompany();

            AssertAnswer(lisuf.Procesar(new object[] { "p" }, out object output, out _), output, "p");
            AssertAnswer(lisuf.Progreso(new object[] { "q" }, out output, out _), output, "q");
            AssertAnswer(lisuf.BorrarSimulacion(new object[] { "s" }, out output, out _), output, "s");
            Assert.Equal(2, lisuf.GenerarRMT(new object[] { "r1", "r2" }));
            lisuf.BuscarPathProgramaArreglo(new object[] { "PRG" }, "params", "T", "U", out output);
            // The three strings follow the array items, and the session's user and company come
            // first.
            Assert.Equal(new object[] { "user1", "EMP01", "PRG", "params", "T", "U" }, (object[])output);
            // This member returns nothing; the test only checks that the call completes.
            lisuf.ActualizarSalidas("PRG");
        }

        [Fact]
        public void ProviderDataGoesThroughIAppServer()
        {
            object owner = "owner";
            var packet = new byte[] { 1, 2, 3 };
            Assert.Equal(DBNull.Value, provider.AS_ApplyUpdates("P1", packet, -1, out int errors, ref owner));
            Assert.Equal(0, errors);
            Assert.Equal("owner", owner);

            object parameters = DBNull.Value;
            // The call returns the packet stored above. A DBNull parameter is sent as one item, so
            // recsOut is 1, and parameters comes back as "".
            Assert.Equal(packet, provider.AS_GetRecords("P1", -1, out int recsOut, 0, null, ref parameters, ref owner));
            Assert.Equal(1, recsOut);
            Assert.Equal("", parameters);
            // A scalar is also sent as a one-item array, so recsOut is again 1.
            parameters = 5;
            provider.AS_GetRecords("P1", -1, out recsOut, 0, "", ref parameters, ref owner);
            Assert.Equal(1, recsOut);
            Assert.Equal("", parameters);
            // An array is sent item by item, so its two items give recsOut 2.
            parameters = new object[] { 1, 2 };
            provider.AS_GetRecords("P1", -1, out recsOut, 0, "", ref parameters, ref owner);
            Assert.Equal(2, recsOut);

            // Only providers with stored non-null data are listed, and P1 is the only one.
            Assert.Equal("P1", provider.AS_GetProviderNames());
            Assert.Equal("P1: owner", provider.AS_GetParams("P1", ref owner));
            Assert.Equal("P1: row 2 owner", provider.AS_RowRequest("P1", "row", 2, ref owner));
            Assert.Equal("P1: a b", provider.AS_DataRequest("P1", new object[] { "a", "b" }));
            // DBNull data leaves nothing after the colon.
            Assert.Equal("P1: ", provider.AS_DataRequest("P1", DBNull.Value));
            parameters = "";
            provider.AS_Execute("P1", "update t", ref parameters, ref owner);
            Assert.Equal("update t", parameters);
        }

        [Fact]
        public void ServerExceptionReachesTheCallerAsComExceptionWithItsText()
        {
            // The test expects the ArgumentNullException text to reach the caller. StartsWith
            // allows for the parameter details that follow it in the message.
            var e = Assert.Throws<COMException>(() => lisuf.Generic(null, out _));
            Assert.StartsWith("Value cannot be null.", e.Message);
        }

        [Fact]
        public void LostSessionIsRebuiltWithTheLastLogin()
        {
            Assert.Equal(0, lisuf.ProgramLogin(new object[] { "user1" }, out _, out _));

            Restart();
            // The new session answers with user1 first, so KNmLisuf logged in again with the last
            // ProgramLogin arguments before sending Progreso.
            Assert.Equal(1, lisuf.Progreso(new object[] { "p" }, out object output, out _));
            Assert.Equal("user1", ((object[])output)[0]);
            Restart();
            object parameters = new object[] { 1, 2 };
            object owner = null;
            // The provider data was lost with the session, so the result is null; recsOut 2 shows
            // that the call still went through.
            Assert.Null(provider.AS_GetRecords("P1", -1, out int recsOut, 0, "", ref parameters, ref owner));
            Assert.Equal(2, recsOut);

            // Under Mono a lost session is a timeout. SQL and updates that may already have been
            // run are not sent again; the session is rebuilt for the next call.
            Restart();
            var timeout = Assert.Throws<COMException>(() => lisuf.EjecutarSQL(new object[] { "q" }, out _, out _));
            Assert.EndsWith("por favor ingrese nuevamente", timeout.Message);
            Assert.Equal(1, lisuf.EjecutarSQL(new object[] { "q" }, out output, out _));
            // The user is restored but the company is null, because this test never called
            // AsignaEmpresa.
            Assert.Equal(new object[] { "user1", null, "q" }, (object[])output);
            Restart();
            Assert.Throws<COMException>(() => provider.AS_ApplyUpdates("P1", new byte[] { 1 }, -1, out _, ref owner));
            // Null here shows that the packet from the failed AS_ApplyUpdates was never stored.
            Assert.Null(provider.AS_GetRecords("P1", -1, out recsOut, 0, "", ref parameters, ref owner));

            // The refused login becomes the last login, so the rebuild after Restart fails and
            // EjecutarSQL raises the server's login error text.
            Assert.Equal(1, lisuf.ProgramLogin(new object[] { "" }, out _, out _));
            Restart();
            var e = Assert.Throws<COMException>(() => lisuf.EjecutarSQL(new object[] { "q" }, out _, out _));
            Assert.Equal("The user is missing", e.Message);
        }

        [Fact]
        public void MembersThatDontReconnectRaiseComExceptionAfterALostSession()
        {
            Assert.Equal(0, lisuf.ProgramLogin(new object[] { "user1" }, out _, out _));

            Restart();
            // Generic and AS_Execute do not rebuild the session; after Restart they raise
            // COMException.
            Assert.Throws<COMException>(() => lisuf.Generic(new object[] { "g" }, out _));
            Restart();
            object parameters = "";
            object owner = null;
            Assert.Throws<COMException>(() => provider.AS_Execute("P1", "cmd", ref parameters, ref owner));
        }

        [Fact]
        public void ProgramLoginWithNoServerListeningReturnsTheCommunicationError()
        {
            // Under Mono a host stopped before it has answered on a connection leaves the next call
            // waiting, so a first login is answered before it stops.
            Assert.Equal(0, lisuf.ProgramLogin(new object[] { "user1" }, out object output, out string error));
            host.Abort();

            // With no listener, ProgramLogin does not throw: it returns 0, sets output to 0 and
            // puts the communication error in its error text.
            Assert.Equal(0, lisuf.ProgramLogin(new object[] { "user1" }, out output, out error));
            Assert.Equal(0, output);
            Assert.False(string.IsNullOrEmpty(error));
        }

        [Fact]
        public void DisposeClosesTheChannelAndDoesNotThrowOnceTheHostIsGone()
        {
            client.Dispose();
            // After Dispose, calls raise COMException, and the message names
            // ObjectDisposedException.
            var e = Assert.Throws<COMException>(() => lisuf.BuscarFechaServidor());
            Assert.Contains(nameof(ObjectDisposedException), e.Message);

            var other = new KNmLisuf();
            IKNmLisuf otherLisuf = other;
            otherLisuf.Set_Appserver("localhost", port.ToString());
            Assert.Equal(0, otherLisuf.ProgramLogin(new object[] { "user1" }, out _, out _));
            host.Abort();
            Assert.Throws<COMException>(() => otherLisuf.Generic(new object[] { "g" }, out _));
            // Disposing a client whose host is already gone must complete without an exception.
            other.Dispose();
        }
    }
}
