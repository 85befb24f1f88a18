/*
 * Declares the COM contract that KNmLisuf implements. Members take loosely typed object arguments
 * so COM callers can pass variant arrays, which the implementation casts to object[] before
 * calling the WCF operation of the same name. Most members return an int status and pass data back
 * through out parameters.
 */
using System;
using System.Runtime.InteropServices;
namespace KNmLisufBD
{
    /// <summary>
    /// Here is our interface who will be exported to TLB,which means our
    /// Class could be visiable to COM
    /// </summary>
    [Guid("7D150984-2290-4D3B-85B7-9316EE4C9524"), ComVisible(true)]
    public interface IKNmLisuf
    {
        void Set_Appserver(string valueA, string valueB);
        /// <summary>
        /// The implementation keeps this input and sends it again to log in after a lost
        /// connection.
        /// </summary>
        int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError);
        int Generic(object pDataIN, out object pDataOUT);
        DateTime BuscarFechaServidor();
        void ActualizarSalidas(string pStCodProg);
        void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT);
        int GenerarRMT(object pDataIN);
        void AsignaEmpresa(object pDataIN);
        int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError);
        int Procesar(object pDataIn, out object pDataOut, out string pStError);
        int BorrarSimulacion(object pDataIn, out object pDataOut, out string pStError);
        int Progreso(object pDataIn, out object pDataOut, out string pStError);
        int GenericMethod(object pDataIn, out object pDataOut, out string pStError);
    }
}
