using System.ServiceModel;

namespace KactusDiscovery
{
	/// <summary>
	/// Abre el canal cliente WCF hacia el servidor de aplicaciones Kactus.
	/// </summary>
	public class ServiceWrapper<T>
	{
		T canal;

		public ServiceWrapper(string servidor, string puerto)
		{
			NetTcpBinding enlace = new NetTcpBinding(SecurityMode.Transport);
			EndpointAddress direccion = new EndpointAddress("net.tcp://" + servidor + ":" + puerto + "/KNmPabonWCF");
			ChannelFactory<T> fabrica = new ChannelFactory<T>(enlace, direccion);
			canal = fabrica.CreateChannel();
		}

		public T Channel
		{
			get { return canal; }
		}
	}
}
