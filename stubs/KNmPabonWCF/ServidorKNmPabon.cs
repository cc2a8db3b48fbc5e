// Stand-in: the Kactus application server, a WCF service of contract IKNmPabonWCF.
// It keeps no database, files or settings: it answers from what it is sent, so that
// KNmPabon's code can run. "KNmPabonWCF.exe PORT" hosts it on net.tcp://localhost:PORT/KNmPabonWCF.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using KNmPabonBD.ServiceReference;

namespace KNmPabonWCF
{
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.PerSession, IncludeExceptionDetailInFaults = true)]
	public class ServidorKNmPabon : IKNmPabonWCF
	{
		// Paquetes y parámetros por proveedor, comunes a todas las sesiones
		static Dictionary<string, object> paquetes = new Dictionary<string, object>();
		static Dictionary<string, object> parametros = new Dictionary<string, object>();

		string usuario;
		object empresa;

		static void Main(string[] args)
		{
			Iniciar(args[0]);
			Console.WriteLine("KNmPabonWCF escuchando en el puerto " + args[0]);
			Thread.Sleep(Timeout.Infinite);
		}

		public static ServiceHost Iniciar(string puerto)
		{
			ServiceHost host = new ServiceHost(typeof(ServidorKNmPabon));
			host.AddServiceEndpoint(typeof(IKNmPabonWCF), new NetTcpBinding(SecurityMode.Transport), "net.tcp://localhost:" + puerto + "/KNmPabonWCF");
			host.Open();
			return host;
		}

		void Registrar(string llamada, object dato)
		{
			object[] lista = dato as object[];
			Console.WriteLine("{0}({1}) usuario {2}", llamada, lista == null ? dato : string.Join(",", lista), usuario);
			if (usuario == null)
				throw new FaultException("Sesión no iniciada");
		}

		public int ProgramLogin(object[] pDataIN, out object[] pDataOUT, out string pStError)
		{
			Console.WriteLine("ProgramLogin({0})", pDataIN == null ? "" : string.Join(",", pDataIN));
			pDataOUT = null;
			pStError = "";
			if (pDataIN == null || pDataIN.Length == 0 || string.IsNullOrEmpty(Convert.ToString(pDataIN[0])))
			{
				pStError = "Usuario requerido";
				return 1;
			}
			usuario = Convert.ToString(pDataIN[0]);
			pDataOUT = pDataIN;
			return 0;
		}

		public object AS_ApplyUpdates(string ProviderName, object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
		{
			Registrar("AS_ApplyUpdates", ProviderName);
			lock (paquetes)
				paquetes[ProviderName] = Delta;
			ErrorCount = 0;
			return null;
		}

		public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object[] Params, ref object OwnerData)
		{
			Registrar("AS_GetRecords", ProviderName);
			object paquete;
			lock (paquetes)
				paquetes.TryGetValue(ProviderName, out paquete);
			RecsOut = paquete == null ? 0 : 1;
			return paquete;
		}

		public object AS_DataRequest(string ProviderName, object[] Data)
		{
			Registrar("AS_DataRequest", Data);
			return string.Join(",", Data);
		}

		public object AS_GetProviderNames()
		{
			Registrar("AS_GetProviderNames", "");
			lock (paquetes)
				return string.Join(",", paquetes.Keys.Union(parametros.Keys));
		}

		public object AS_GetParams(string ProviderName, ref object OwnerData)
		{
			Registrar("AS_GetParams", ProviderName);
			object valor;
			lock (paquetes)
				parametros.TryGetValue(ProviderName, out valor);
			return valor;
		}

		public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
		{
			Registrar("AS_RowRequest", Row);
			return Row;
		}

		public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
		{
			Registrar("AS_Execute", CommandText);
			lock (paquetes)
				parametros[ProviderName] = Params;
		}

		public int Generic(object[] pDataIN, out object[] pDataOUT)
		{
			Registrar("Generic", pDataIN);
			pDataOUT = pDataIN;
			return pDataIN.Length;
		}

		public DateTime BuscarFechaServidor()
		{
			Registrar("BuscarFechaServidor", "");
			return DateTime.Now;
		}

		public void ActualizarSalidas(string pStCodProg)
		{
			Registrar("ActualizarSalidas", pStCodProg);
		}

		public void BuscarPathProgramaArreglo(object[] pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object[] pDataOUT)
		{
			Registrar("BuscarPathProgramaArreglo", pArrPrograma);
			pDataOUT = pArrPrograma.Select(p => (object)(p + ".exe")).ToArray();
		}

		public int GenerarRMT(object[] pDataIN)
		{
			Registrar("GenerarRMT", pDataIN);
			return pDataIN.Length;
		}

		public void AsignaEmpresa(object[] pDataIN)
		{
			Registrar("AsignaEmpresa", pDataIN);
			empresa = pDataIN[0];
		}

		public int EjecutarSQL(object[] pDataIN, out object[] pDataOUT, out string pStError)
		{
			Registrar("EjecutarSQL", pDataIN);
			pDataOUT = new object[] { empresa, pDataIN[0] };
			pStError = "";
			return 0;
		}
	}
}
