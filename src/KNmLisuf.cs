/*
 * Lets COM clients, including those using the IAppServer provider calls, reach a session-based WCF
 * service through one object. Set_Appserver must run first to build the channel, and ProgramLogin
 * next, because a reconnect replays both: InicializaServer rebuilds the channel from the stored
 * Set_Appserver values and logs in again with the stored login input. Each forwarding method
 * converts variant arguments where the contract needs arrays, calls the channel, and turns WCF
 * exceptions into COMException. The members differ mainly in whether a lost connection or a
 * timeout is retried, rethrown, or reported through a result of 0.
 */
using System;
using KactusDiscovery;
using KNmLisufBD.ServiceReference;
using Midas;
using System.Runtime.InteropServices;
using System.ServiceModel;

namespace KNmLisufBD
{
    /// <summary>
    /// COM-visible bridge that forwards each call to a WCF session channel. Server faults become
    /// COMException with the server text. On some members a communication failure or timeout
    /// rebuilds the channel, logs in again with the last login input, and retries the call once;
    /// after a timeout, EjecutarSQL and AS_ApplyUpdates rebuild and log in but are not retried.
    /// </summary>
    [ComVisible(true),
    ClassInterface(ClassInterfaceType.AutoDual),
    ProgId("KNmLisufBD.KNmLisuf"),
    Guid("58072C6B-3813-4988-8C1E-786B4BF5423F")]
    public class KNmLisuf : IKNmLisuf, IAppServer, IDisposable
    {
        /// <summary>
        /// The current WCF channel. It is null until the first Set_Appserver call and is replaced
        /// on every later call, including each reconnect.
        /// </summary>
        private IAppServerWcf com;
        /// <summary>
        /// Login input saved by ProgramLogin and sent again by InicializaServer after a reconnect.
        /// </summary>
        private object g_data_in;
        /// <summary>
        /// Receives the output of the replayed login; nothing else in this class reads it.
        /// </summary>
        private object g_data_out;
        /// <summary>
        /// Error text of the replayed login, used as the COMException message when that login
        /// returns 1.
        /// </summary>
        private string g_Txterror;
        /// <summary>
        /// Arguments of the last Set_Appserver call, kept so InicializaServer can build the same
        /// channel again.
        /// </summary>
        private string g_valueA;
        private string g_valueB;
        /// <summary>
        /// Fixed Spanish notice appended to the exception type name when a call times out or, in
        /// several methods, loses its connection. COM callers see this prompt instead of the WCF
        /// text.
        /// </summary>
        private string Message = "El tiempo de inactividad ha sido superado, por favor ingrese nuevamente";
        /// <summary>
        /// COM activation through the ProgId needs a public parameterless constructor; no channel
        /// exists until Set_Appserver is called.
        /// </summary>
        public KNmLisuf()
        {
        }

        /// <summary>
        /// Reconnects by rebuilding the channel and replaying the last login, so it relies on
        /// Set_Appserver and ProgramLogin having run before. Only a login result of 1 throws here.
        /// A transport failure during the replayed login makes ProgramLogin return 0, so this
        /// method returns normally and the caller's retry runs on the new channel.
        /// </summary>
        private void InicializaServer()
        {
            Set_Appserver(g_valueA, g_valueB);
            if (ProgramLogin(g_data_in, out g_data_out, out g_Txterror) == 1)
            {
                throw new COMException(g_Txterror);
            }
        }

        public void Set_Appserver(string valueA, string valueB)
        {
            g_valueA = valueA;
            g_valueB = valueB;
            // ServiceWrapper builds the channel from both values; only its Channel is kept, typed
            // as the service contract, and every call below goes through it.
            com = new ServiceWrapper<KNmLisufBD.ServiceReference.IAppServerWcf>(valueA, valueB).Channel;
        }

        private void OnChannelFaulted(object sender, EventArgs e)
        {
        }

        #region IAppServer Members

        /// <summary>
        /// Sends a delta to the provider and returns the server's result. A null result becomes
        /// DBNull.Value, which COM interop hands to the caller as a Null variant rather than an
        /// empty one.
        /// </summary>
        public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
        {
            try
            {
                object obj = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (obj == null)
                {
                    return DBNull.Value;
                }
                return obj;
            }
            catch (System.ServiceModel.FaultException e)
            {
                // FaultException derives from CommunicationException, so its clause must stay
                // first; otherwise a server fault would trigger a reconnect and a second apply.
                // Only the server's message is passed on.
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                // A lost connection is taken to mean a lost session, so the channel is rebuilt and
                // the delta sent once more. An exception from InicializaServer or from this retry
                // leaves the method unconverted, because sibling catch clauses do not handle
                // exceptions thrown inside a catch block.
                InicializaServer();
                object obj = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
                if (obj == null)
                {
                    return DBNull.Value;
                }
                return obj;
            }
            catch (TimeoutException e)
            {
                // The server may already have applied the delta, so it is not sent again.
                InicializaServer();
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + Message);
            }
            catch (Exception exp)
            {
                // Any other failure becomes a COMException whose text is the full type name
                // followed directly by the message, for example "System.InvalidCastException"
                // joined to its text with no separator.
                throw new System.Runtime.InteropServices.COMException(exp.GetType().FullName + exp.Message);
            }
        }

        /// <summary>
        /// Normalises the COM arguments before the call: a null CommandText becomes an empty
        /// string, and Params is always sent as an object[]. For example, DBNull becomes {""}, the
        /// integer 5 becomes {5}, and an existing object[] is sent unchanged.
        /// </summary>
        public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object Params, ref object OwnerData)
        {
            if (CommandText == null)
            {
                CommandText = "";
            }
            if (Params is DBNull)
            {
                Params = "";
            }
            object[] array;
            if (Params is object[] && !(Params is DBNull))
            {
                array = (object[])Params;
            }
            else
            {
                array = new object[1];
                array[0] = Params;
            }
            try
            {
                object obj = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref array, ref OwnerData);
                // The parameter array returned by ref is not handed back; the caller's Params is
                // reset to an empty string after every successful call, retries included.
                Params = "";
                return obj;
            }
            catch (System.ServiceModel.FaultException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                InicializaServer();
                object obj = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref array, ref OwnerData);
                Params = "";
                return obj;
            }
            catch (TimeoutException)
            {
                // Unlike AS_ApplyUpdates, a timeout here reconnects and repeats the read with the
                // same array.
                InicializaServer();
                object obj = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref array, ref OwnerData);
                Params = "";
                return obj;
            }
            catch (Exception exp)
            {
                throw new System.Runtime.InteropServices.COMException(exp.GetType().FullName + exp.Message);
            }
        }

        public object AS_DataRequest(string ProviderName, object Data)
        {
            object[] array;
            // This cast runs before the try block, so Data must be DBNull, null or an object[].
            // Any other value raises InvalidCastException to the caller without conversion, and
            // null passes through as a null array.
            if (!(Data is DBNull))
            {
                array = (object[])Data;
            }
            else
            {
                array = new object[1];
                // DBNull is sent as a one-element array holding an empty string.
                array[0] = "";
            }
            try
            {
                return com.AS_DataRequest(ProviderName, array);
            }
            catch (System.ServiceModel.FaultException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                // A lost connection is followed by a reconnect and one retry, while a timeout is
                // reported without reconnecting.
                InicializaServer();
                return com.AS_DataRequest(ProviderName, array);
            }
            catch (TimeoutException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + Message);
            }
            catch (Exception exp)
            {
                throw new System.Runtime.InteropServices.COMException(exp.GetType().FullName + exp.Message);
            }
        }

        public object AS_GetProviderNames()
        {
            try
            {
                return com.AS_GetProviderNames();
            }
            catch (System.ServiceModel.FaultException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                // Same single reconnect and retry as AS_DataRequest; a failure of the retry is not
                // converted to COMException.
                InicializaServer();
                return com.AS_GetProviderNames();
            }
            catch (TimeoutException e)
            {
                // A timeout does not rebuild the channel; the caller only gets the inactivity
                // notice.
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + Message);
            }
            catch (Exception exp)
            {
                throw new System.Runtime.InteropServices.COMException(exp.GetType().FullName + exp.Message);
            }
        }

        public object AS_GetParams(string ProviderName, ref object OwnerData)
        {
            try
            {
                return com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (System.ServiceModel.FaultException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                // Reconnects and retries once with the same provider name and OwnerData.
                InicializaServer();
                return com.AS_GetParams(ProviderName, ref OwnerData);
            }
            catch (TimeoutException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + Message);
            }
            catch (Exception exp)
            {
                throw new System.Runtime.InteropServices.COMException(exp.GetType().FullName + exp.Message);
            }
        }

        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            try
            {
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (System.ServiceModel.FaultException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                InicializaServer();
                // Reconnects and retries once, like the other provider calls above.
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (TimeoutException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + Message);
            }
            catch (Exception exp)
            {
                throw new System.Runtime.InteropServices.COMException(exp.GetType().FullName + exp.Message);
            }
        }

        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            try
            {
                com.AS_Execute(ProviderName, CommandText, ref Params, ref OwnerData);
            }
            catch (System.ServiceModel.FaultException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                // No reconnect or retry here: a lost connection surfaces as a COMException
                // carrying the WCF message.
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (TimeoutException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + Message);
            }
            catch (Exception exp)
            {
                throw new System.Runtime.InteropServices.COMException(exp.GetType().FullName + exp.Message);
            }
        }
        #endregion

        /// <summary>
        /// Logs in on the current channel and returns the server's status, passing the output array
        /// back as a plain object.
        /// </summary>
        public int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError)
        {
            try
            {
                // Saved before the call, so a later reconnect replays this input even if this
                // login fails.
                g_data_in = p_data_in;
                object[] pDataOUT;
                int result = com.ProgramLogin((object[])p_data_in, out pDataOUT, out p_txtError);
                p_data_out = pDataOUT;
                return result;
            }
            catch (System.ServiceModel.FaultException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                // A transport failure is reported without an exception, as a result of 0 with the
                // WCF message in p_txtError and a boxed 0 as output. Because InicializaServer
                // treats only 1 as a failed login, it does not stop on these cases.
                p_data_out = 0;
                p_txtError = e.Message;
                return 0;
            }
            catch (TimeoutException e)
            {
                p_data_out = 0;
                p_txtError = e.Message;
                return 0;
            }
            catch (Exception ex)
            {
                // This also covers a p_data_in that is not an object[]; here only the message is
                // kept, without the type name.
                throw new System.Runtime.InteropServices.COMException(ex.Message);
            }
        }

        public int Generic(object pDataIN, out object pDataOUT)
        {
            object[] pDataIN2;
            // DBNull is replaced by {""}. The cast in the else branch sits outside the try, so an
            // argument that is not an array raises InvalidCastException directly.
            if (pDataIN is DBNull)
            {
                pDataIN2 = new object[1];
                pDataIN2[0] = "";
            }
            else
            {
                pDataIN2 = (object[])pDataIN;
            }
            try
            {
                object[] pDataOUT2;
                int result = com.Generic(pDataIN2, out pDataOUT2);
                pDataOUT = pDataOUT2;
                return result;
            }
            catch (System.ServiceModel.FaultException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                // No reconnect: both a lost connection and a timeout give the type name plus the
                // inactivity notice, with no separator.
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + Message);
            }
            catch (TimeoutException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + Message);
            }
            catch (Exception exp)
            {
                throw new System.Runtime.InteropServices.COMException(exp.GetType().FullName + exp.Message);
            }
        }

        public DateTime BuscarFechaServidor()
        {
            try
            {
                // No failure of this call is retried or followed by a reconnect.
                return com.BuscarFechaServidor();
            }
            catch (System.ServiceModel.FaultException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                // This method and those after it put two spaces between the type name and the
                // text, for example "System.TimeoutException" followed by two spaces and then the
                // notice.
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + Message);
            }
            catch (Exception exp)
            {
                throw new System.Runtime.InteropServices.COMException(exp.GetType().FullName + "  " + exp.Message);
            }
        }

        public void ActualizarSalidas(string pStCodProg)
        {
            try
            {
                // Forwards the code unchanged; every failure, including a lost connection, is
                // rethrown without reconnecting.
                com.ActualizarSalidas(pStCodProg);
            }
            catch (System.ServiceModel.FaultException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + Message);
            }
            catch (Exception exp)
            {
                throw new System.Runtime.InteropServices.COMException(exp.GetType().FullName + "  " + exp.Message);
            }
        }

        public void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT)
        {
            try
            {
                object[] pDataOUT2;
                // pArrPrograma must be an object[]. The cast is inside the try, so any other value
                // becomes a COMException whose text starts with "System.InvalidCastException".
                com.BuscarPathProgramaArreglo((object[])pArrPrograma, pStParams, pStTipUsua, pStCodUsua, out pDataOUT2);
                pDataOUT = pDataOUT2;
            }
            catch (System.ServiceModel.FaultException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + Message);
            }
            catch (Exception exp)
            {
                throw new System.Runtime.InteropServices.COMException(exp.GetType().FullName + "  " + exp.Message);
            }
        }

        public int GenerarRMT(object pDataIN)
        {
            try
            {
                // The status comes straight from the server; a lost connection or a timeout throws
                // instead of returning a status.
                return com.GenerarRMT((object[])pDataIN);
            }
            catch (System.ServiceModel.FaultException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + Message);
            }
            catch (Exception exp)
            {
                throw new System.Runtime.InteropServices.COMException(exp.GetType().FullName + "  " + exp.Message);
            }
        }

        public void AsignaEmpresa(object pDataIN)
        {
            try
            {
                // pDataIN must be an object[]; a wrong type ends in the general catch below.
                com.AsignaEmpresa((object[])pDataIN);
            }
            catch (System.ServiceModel.FaultException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + Message);
            }
            catch (Exception exp)
            {
                throw new System.Runtime.InteropServices.COMException(exp.GetType().FullName + "  " + exp.Message);
            }
        }

        /// <summary>
        /// Runs the request on the server and returns its status, with the outputs passed back
        /// through pDataOUT and pStError.
        /// </summary>
        public int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError)
        {
            // Declared outside the try so the retry in the CommunicationException clause can reuse
            // them.
            object[] pDataOUT2;
            int result;
            try
            {
                result = com.EjecutarSQL((object[])pDataIN, out pDataOUT2, out pStError);
                pDataOUT = pDataOUT2;
                return result;
            }
            catch (System.ServiceModel.FaultException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                // A lost connection is retried once after the reconnect.
                InicializaServer();
                result = com.EjecutarSQL((object[])pDataIN, out pDataOUT2, out pStError);
                pDataOUT = pDataOUT2;
                return result;
            }
            catch (TimeoutException e)
            {
                // The server may already have run the statement, so it is not sent again.
                InicializaServer();
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + Message);
            }
            catch (Exception exp)
            {
                throw new System.Runtime.InteropServices.COMException(exp.GetType().FullName + "  " + exp.Message);
            }
        }

        public int Procesar(object pDataIn, out object pDataOut, out string pStError)
        {
            try
            {
                object[] pDataOUT;
                // The server's status and error text are passed back unchanged on success.
                int result = com.Procesar((object[])pDataIn, out pDataOUT, out pStError);
                pDataOut = pDataOUT;
                return result;
            }
            catch (System.ServiceModel.FaultException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                // As in ProgramLogin, a transport failure returns 0 with the WCF message in
                // pStError and a boxed 0 as output, without reconnecting or throwing.
                pDataOut = 0;
                pStError = e.Message;
                return 0;
            }
            catch (TimeoutException e)
            {
                pDataOut = 0;
                pStError = e.Message;
                return 0;
            }
            catch (Exception exp)
            {
                throw new System.Runtime.InteropServices.COMException(exp.GetType().FullName + "  " + exp.Message);
            }
        }

        public int BorrarSimulacion(object pDataIn, out object pDataOut, out string pStError)
        {
            try
            {
                object[] pDataOUT;
                int result = com.BorrarSimulacion((object[])pDataIn, out pDataOUT, out pStError);
                pDataOut = pDataOUT;
                return result;
            }
            catch (System.ServiceModel.FaultException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                // No reconnect: a lost connection or a timeout throws with the type name, two
                // spaces and the inactivity notice.
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + Message);
            }
            catch (Exception exp)
            {
                throw new System.Runtime.InteropServices.COMException(exp.GetType().FullName + "  " + exp.Message);
            }
        }

        public int Progreso(object pDataIn, out object pDataOut, out string pStError)
        {
            // Declared outside the try so both retry clauses can assign them.
            object[] pDataOUT;
            int result;
            try
            {
                result = com.Progreso((object[])pDataIn, out pDataOUT, out pStError);
                pDataOut = pDataOUT;
                return result;
            }
            catch (System.ServiceModel.FaultException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException)
            {
                // Both a lost connection and a timeout reconnect and repeat the call once, as in
                // AS_GetRecords.
                InicializaServer();
                result = com.Progreso((object[])pDataIn, out pDataOUT, out pStError);
                pDataOut = pDataOUT;
                return result;
            }
            catch (TimeoutException)
            {
                InicializaServer();
                result = com.Progreso((object[])pDataIn, out pDataOUT, out pStError);
                pDataOut = pDataOUT;
                return result;
            }
            catch (Exception exp)
            {
                throw new System.Runtime.InteropServices.COMException(exp.GetType().FullName + "  " + exp.Message);
            }
        }

        public int GenericMethod(object pDataIn, out object pDataOut, out string pStError)
        {
            try
            {
                object[] pDataOUT;
                int result = com.GenericMethod((object[])pDataIn, out pDataOUT, out pStError);
                pDataOut = pDataOUT;
                return result;
            }
            catch (System.ServiceModel.FaultException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.Message);
            }
            catch (System.ServiceModel.CommunicationException e)
            {
                // Like BorrarSimulacion, neither a lost connection nor a timeout is retried.
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + Message);
            }
            catch (TimeoutException e)
            {
                throw new System.Runtime.InteropServices.COMException(e.GetType().FullName + "  " + Message);
            }
            catch (Exception exp)
            {
                throw new System.Runtime.InteropServices.COMException(exp.GetType().FullName + "  " + exp.Message);
            }
        }

        #region Implementación de IDisposable
        /// <summary>
        /// Does nothing when Set_Appserver was never called, because com is still null.
        /// </summary>
        public void Dispose()
        {
            if (com != null)
            {
                // Calling Close on a faulted WCF channel throws, so a faulted channel is aborted
                // instead, and so is one whose Close fails or times out.
                if (((ICommunicationObject)com).State == CommunicationState.Faulted)
                {
                    ((ICommunicationObject)com).Abort();
                }
                else
                {
                    try
                    {
                        ((ICommunicationObject)com).Close();
                    }
                    catch (CommunicationException)
                    {
                        ((ICommunicationObject)com).Abort();
                    }
                    catch (TimeoutException)
                    {
                        ((ICommunicationObject)com).Abort();
                    }
                }
            }
        }
        #endregion
    }
}
