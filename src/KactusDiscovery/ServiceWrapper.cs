using System.ServiceModel;

namespace KactusDiscovery
{
	/// <summary>
	/// Abre el canal cliente WCF hacia el servidor de aplicaciones Kactus.
	/// valueA es el nombre del servidor y valueB su puerto.
	/// </summary>
	public class ServiceWrapper<T>
	{
		T canal;

		public ServiceWrapper(string valueA, string valueB)
		{
			NetTcpBinding enlace = new NetTcpBinding(SecurityMode.Transport);
			EndpointAddress direccion = new EndpointAddress("net.tcp://" + valueA + ":" + valueB + "/KNmPabonWCF");
			ChannelFactory<T> fabrica = new ChannelFactory<T>(enlace, direccion);
			canal = fabrica.CreateChannel();
		}

		public T Channel
		{
			get { return canal; }
		}
	}
}
