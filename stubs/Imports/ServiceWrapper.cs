// Stand-in for KactusDiscovery.ServiceWrapper<T>, the outside helper that builds the WCF channel
// KNmLisuf.Set_Appserver uses: a session channel over net.tcp to valueA (host) and valueB (port).
using System.ServiceModel;

namespace KactusDiscovery
{
    public class ServiceWrapper<T>
    {
        public ServiceWrapper(string valueA, string valueB)
        {
            var factory = new ChannelFactory<T>(new NetTcpBinding(SecurityMode.None),
                new EndpointAddress("net.tcp://" + valueA + ":" + valueB + "/" + typeof(T).Name));
            Channel = factory.CreateChannel();
        }

        public T Channel { get; }
    }
}
