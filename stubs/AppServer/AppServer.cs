// Stand-in for the application server that KNmLisuf talks to: a plain WCF host of the contract in
// src/ServiceReference/IAppServerWcf.cs, answering each call from what the session received.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using KNmLisufBD.ServiceReference;

namespace AppServer
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, IncludeExceptionDetailInFaults = true)]
    public class AppServerService : IAppServerWcf
    {
        private string user;
        private string company;
        private readonly Dictionary<string, object> providers = new Dictionary<string, object>();

        public static ServiceHost Open(int port)
        {
            var host = new ServiceHost(typeof(AppServerService));
            host.AddServiceEndpoint(typeof(IAppServerWcf), new NetTcpBinding(SecurityMode.None),
                "net.tcp://localhost:" + port + "/" + nameof(IAppServerWcf));
            host.Open();
            return host;
        }

        public static void Main(string[] args)
        {
            int port = int.Parse(args[0]);
            using (ServiceHost host = Open(port))
            {
                Console.WriteLine("AppServer listening on " + host.Description.Endpoints[0].Address);
                System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
            }
        }

        private static void Log([CallerMemberName] string operation = null)
        {
            Console.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " " + operation);
        }

        // The session's user and company, then the items received; the result is their number.
        private int Answer(object[] items, out object[] pDataOut, out string pStError, [CallerMemberName] string operation = null)
        {
            Log(operation);
            pDataOut = new object[] { user, company }.Concat(items).ToArray();
            pStError = "";
            return items.Length;
        }

        private static string Describe(string ProviderName, params object[] received)
        {
            return ProviderName + ": " + string.Join(" ", received.Select(Convert.ToString));
        }

        public int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            Log();
            string name = pDataIN == null || pDataIN.Length == 0 ? null : Convert.ToString(pDataIN[0]);
            if (string.IsNullOrEmpty(name))
            {
                pDataOUT = new object[0];
                pStError = "The user is missing";
                return 1;
            }
            user = name;
            pDataOUT = pDataIN;
            pStError = "";
            return 0;
        }

        public void AsignaEmpresa(object[] pDataIN)
        {
            Log();
            company = Convert.ToString(pDataIN[0]);
        }

        public void ActualizarSalidas(string pStCodProg)
        {
            Log();
        }

        public int Generic(object[] pDataIN, out object[] pDataOUT)
        {
            return Answer(pDataIN, out pDataOUT, out _);
        }

        public int GenericMethod(object[] pDataIn, out object[] pDataOut, out string pStError)
        {
            return Answer(pDataIn, out pDataOut, out pStError);
        }

        public int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError)
        {
            return Answer(pDataIN, out pDataOUT, out pStError);
        }

        public int Procesar(object[] pDataIn, out object[] pDataOut, out string pStError)
        {
            return Answer(pDataIn, out pDataOut, out pStError);
        }

        public int BorrarSimulacion(object[] pDataIn, out object[] pDataOut, out string pStError)
        {
            return Answer(pDataIn, out pDataOut, out pStError);
        }

        public int Progreso(object[] pDataIn, out object[] pDataOut, out string pStError)
        {
            return Answer(pDataIn, out pDataOut, out pStError);
        }

        public void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT)
        {
            Answer(pArrPrograma.Concat(new object[] { pStParams, pStTipUsua, pStCodUsua }).ToArray(), out pDataOUT, out _);
        }

        public int GenerarRMT(object[] pDataIN)
        {
            Log();
            return pDataIN.Length;
        }

        public DateTime BuscarFechaServidor()
        {
            Log();
            return DateTime.Now;
        }

        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            Log();
            providers[ProviderName] = Delta;
            ErrorCount = 0;
            return null;
        }

        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData)
        {
            Log();
            RecsOut = Params.Length;
            providers.TryGetValue(ProviderName, out object data);
            return data;
        }

        public object AS_GetProviderNames()
        {
            Log();
            return string.Join(",", providers.Where(provider => provider.Value != null).Select(provider => provider.Key));
        }

        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            Log();
            return Describe(ProviderName, OwnerData);
        }

        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            Log();
            return Describe(ProviderName, Row, RequestType, OwnerData);
        }

        public object AS_DataRequest(string ProviderName, object[] Data)
        {
            Log();
            return Describe(ProviderName, Data);
        }

        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            Log();
            Params = CommandText;
        }
    }
}
