/*
 * Runs one pass of a client against a KNmLisuf object, as a COM caller would. It points the object
 * at a server, logs in and reads the server's clock. It then picks a company, runs one SQL text,
 * and sends and reads a data packet through the IAppServer view of the same object. Show prints
 * each result, and a COMException from any call ends the run with its message.
 */
using System;
using System.Runtime.InteropServices;
using KNmLisufBD;
using Midas;

namespace Example
{
    /// <summary>
    /// Does a COM client's part: creates KNmLisuf and uses it only through IKNmLisuf and
    /// Midas.IAppServer. Arguments: host port user company sql.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Arrays become {a, b}, with each element formatted by this same method, so nested arrays
        /// nest; a byte array prints as dash-separated hex, such as 01-02-03-04; DBNull prints as
        /// Null.
        /// </summary>
        private static string Show(object value)
        {
            if (value is object[] items)
            {
                return "{" + string.Join(", ", Array.ConvertAll(items, Show)) + "}";
            }
            if (value is byte[] bytes)
            {
                return BitConverter.ToString(bytes);
            }
            if (value is DBNull)
            {
                return "Null";
            }
            return Convert.ToString(value);
        }

        public static void Main(string[] args)
        {
            using (var lisuf = new KNmLisuf())
            {
                IKNmLisuf client = lisuf;
                IAppServer provider = lisuf;
                try
                {
                    // args[0] is the host and args[1] the port, both passed as text. With fewer
                    // than five arguments, indexing throws IndexOutOfRangeException, which the
                    // catch below does not take.
                    client.Set_Appserver(args[0], args[1]);
                    int login = client.ProgramLogin(new object[] { args[2] }, out object user, out string error);
                    Console.WriteLine("ProgramLogin: " + login + " " + Show(user) + " " + error);
                    // A result of 1 means the login was refused; the returned user and error text
                    // have already been printed.
                    if (login == 1)
                    {
                        return;
                    }
                    Console.WriteLine("BuscarFechaServidor: " + client.BuscarFechaServidor());
                    client.AsignaEmpresa(new object[] { args[3] });
                    int count = client.EjecutarSQL(new object[] { args[4] }, out object answer, out error);
                    Console.WriteLine("EjecutarSQL: " + count + " " + Show(answer) + " " + error);

                    object owner = null;
                    object packet = new byte[] { 1, 2, 3, 4 };
                    object applied = provider.AS_ApplyUpdates("Provider1", packet, -1, out int errors, ref owner);
                    Console.WriteLine("AS_ApplyUpdates: " + Show(applied) + " errors " + errors);
                    object parameters = DBNull.Value;
                    object records = provider.AS_GetRecords("Provider1", -1, out int recsOut, 0, "", ref parameters, ref owner);
                    Console.WriteLine("AS_GetRecords: " + Show(records));
                }
                catch (COMException e)
                {
                    Console.WriteLine("COMException: " + e.Message);
                }
            }
        }
    }
}
