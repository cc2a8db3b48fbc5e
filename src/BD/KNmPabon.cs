using System;
using System.Runtime.InteropServices;
using System.ServiceModel;
using KNmPabonBD.ServiceReference;
using KactusDiscovery;
using System.ServiceModel.Channels;

namespace KNmPabonBD
{
	/// <summary>
	/// AutoDual exposes a class interface whose dispatch IDs follow member order, so reordering
	/// public members breaks early-bound COM clients.
	/// </summary>
	[ComVisible(true)]
	[Guid("E8CBF247-C9BC-4345-B912-5D752184319F")]
	[ProgId("KNmPabonBD.KNmPabon")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class KNmPabon: IKNmPabon, Midas.IAppServer, IDisposable
	{
		IKNmPabonWCF com;
		object g_data_in;
		object g_data_out;
		string g_Txterror;
		string g_servidor;
		string g_puerto;

		/// <summary>
		/// Shown after the exception type name when a connection failure or timeout is reported.
		/// </summary>
		string MensajeInactividad = "El tiempo de inactividad ha sido superado, por favor ingrese nuevamente";

		#region CONTRUCTORES

		public KNmPabon()
		{

		}
		#endregion

		
		/// <summary>
		/// Rebuilds the channel from the stored server and port, then replays the last ProgramLogin
		/// input. The contract requires a session, so a new channel starts without a login. Only a
		/// login result of 1 throws here.
		/// </summary>
		private void InicializaServer()
		{
			Set_Appserver(g_servidor, g_puerto);
			if(ProgramLogin(g_data_in,out g_data_out, out g_Txterror) == 1)
				throw new COMException(g_Txterror);
		}

		/// <summary>
		/// Must run before any other member, since com is null until then. Server and port are kept
		/// so InicializaServer can rebuild the channel for the same endpoint.
		/// </summary>
		public void Set_Appserver(string servidor, string puerto)
		{
			g_servidor = servidor;
			g_puerto = puerto;
			ServiceWrapper<IKNmPabonWCF> clienteWrapper = new ServiceWrapper<IKNmPabonWCF>(servidor, puerto);
			com = clienteWrapper.Channel;
		}

		private void OnChannelFaulted(object sender, EventArgs e)
		{
		}

		public void Dispose()
		{
			// A faulted channel cannot be closed gracefully, so it is aborted; any other state
			// gets Close. com stays null if Set_Appserver was never called.
			if (com!=null)
			{
				if (((IClientChannel)com).State == CommunicationState.Faulted)
				{
					((IClientChannel)com).Abort();
				}
				else
				{
					((IClientChannel)com).Close();
				}
			}
		}
		#region ENCAPSULANDO SERVICIO DE MIDAS 

		public object AS_ApplyUpdates(string ProviderName, Object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData)
		{
			object _returnValue;
			// FaultException derives from CommunicationException, so its catch must stay first.
			// Otherwise a service fault would trigger a reconnect and a repeated update.
			try
			{
				_returnValue = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
				// A null result would reach COM as an empty variant; DBNull.Value makes it a null
				// variant instead.
				return _returnValue == null ? DBNull.Value : _returnValue;
			}
			catch (FaultException datos)//se captura cuando hay un erro que va fuera de lo que se espera,pero lleva un control
			{
				throw new System.Runtime.InteropServices.COMException(datos.Message);
			}
			catch (CommunicationException)//se captura para verificar si es un error de conexion con el servicio, varias maneras de capturarlo
			{
				// The retry runs inside the catch, so a second failure escapes as the raw WCF
				// exception rather than a COMException, and no third attempt is made.
				InicializaServer();
				_returnValue = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
				return _returnValue == null ? DBNull.Value : _returnValue;
			}
			catch (System.TimeoutException)
			{
				InicializaServer();
				_returnValue = com.AS_ApplyUpdates(ProviderName, Delta, MaxErrors, out ErrorCount, ref OwnerData);
				return _returnValue == null ? DBNull.Value : _returnValue;
			}
			catch (Exception e)//Para cualquier otra exepcion q pueda llegar
			{
				throw new COMException(e.GetType().FullName + e.Message);
			}

		}

		public object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object Params, ref object OwnerData)
		{
			// The contract takes Params as object[]. DBNull becomes "", and any non-array value,
			// "" included, is wrapped as a one-element array.
			if (CommandText == null) CommandText = "";
			if (Params is DBNull) Params = "";

			object[] parametros;
			if (Params is object[] && !(Params is DBNull))
				parametros = (object[])Params;
			else
			{
				parametros = new object[] { Params };
			}
			
			object resultado;
			try
			{

				 resultado = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref parametros, ref OwnerData);
				// Whatever the service writes back into parametros is dropped; the caller always
				// gets Params back as an empty string.
				Params = "";
				return resultado;
			}
			catch (FaultException datos)//se captura cuando hay un erro que va fuera de lo que se espera,pero lleva un control
			{
				throw new COMException(datos.Message);
			}
			catch (CommunicationException)//se captura para verificar si es un error de conexion con el servicio, varias maneras de capturarlo
			{
				InicializaServer();
				 resultado = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref parametros, ref OwnerData);
				Params = "";
				return resultado;
			}
			catch (System.TimeoutException)
			{
				InicializaServer();
				 resultado = com.AS_GetRecords(ProviderName, Count, out RecsOut, Options, CommandText, ref parametros, ref OwnerData);
				Params = "";
				return resultado;
			}
			catch (Exception e)//Para cualquier otra exepcion q pueda llegar
			{
				throw new COMException(e.GetType().FullName + e.Message);
			}
		}

		public object AS_DataRequest(string ProviderName, object Data)
		{
			object[] datos;
			// Any value other than DBNull must be an object[]. The cast is outside the try, so a
			// mismatch throws InvalidCastException, not COMException.
			if (!(Data is DBNull))
				datos = (object[])Data;
			else
			{
				// DBNull is sent as a one-element array holding an empty string, never as null.
				datos = new object[] { "" };
			}
			try
			{
				return com.AS_DataRequest(ProviderName, datos);
			}
			catch (FaultException datosE)//se captura cuando hay un erro que va fuera de lo que se espera,pero lleva un control
			{
				throw new COMException(datosE.Message);
			}
			catch (CommunicationException)//se captura para verificar si es un error de conexion con el servicio, varias maneras de capturarlo
			{
				InicializaServer();
				return com.AS_DataRequest(ProviderName, datos);
			}
			catch (System.TimeoutException t)
			{
				// Unlike AS_ApplyUpdates and AS_GetRecords, a timeout here is not retried. The
				// message is the exception type name followed directly by the inactivity text.
				throw new COMException(t.GetType().FullName + MensajeInactividad);
			}
			catch (Exception e)//Para cualquier otra exepcion q pueda llegar
			{
				throw new COMException(e.GetType().FullName + e.Message);
			}
		}

		/// <summary>
		/// Reconnects and retries once on connection failure. Timeouts are reported with the
		/// inactivity message, not retried.
		/// </summary>
		public object AS_GetProviderNames()
		{
			try
			{
				return com.AS_GetProviderNames();
			}
			catch (FaultException datos)//se captura cuando hay un erro que va fuera de lo que se espera,pero lleva un control
			{
				throw new COMException(datos.Message);
			}
			catch (CommunicationException)//se captura para verificar si es un error de conexion con el servicio, varias maneras de capturarlo
			{
				InicializaServer();
				return com.AS_GetProviderNames();
			}
			catch (System.TimeoutException t)
			{
				throw new COMException(t.GetType().FullName + MensajeInactividad);
			}
			catch (Exception e)//Para cualquier otra exepcion q pueda llegar
			{
				throw new COMException(e.GetType().FullName + e.Message);
			}
		}

		public object AS_GetParams(string ProviderName, ref object OwnerData)
		{
			try
			{
				return com.AS_GetParams(ProviderName, ref OwnerData);
			}
			catch (FaultException datos)//se captura cuando hay un erro que va fuera de lo que se espera,pero lleva un control
			{
				throw new COMException(datos.Message);
			}
			catch (CommunicationException)//se captura para verificar si es un error de conexion con el servicio, varias maneras de capturarlo
			{
				InicializaServer();
				return com.AS_GetParams(ProviderName, ref OwnerData);
			}
			catch (System.TimeoutException t)
			{
				throw new COMException(t.GetType().FullName + MensajeInactividad);
			}
			catch (Exception e)//Para cualquier otra exepcion q pueda llegar
			{
				throw new COMException(e.GetType().FullName + e.Message);
			}
		}

        public object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData)
        {
            try
            {
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (FaultException datos)//se captura cuando hay un erro que va fuera de lo que se espera,pero lleva un control
            {
                throw new COMException(datos.Message);
            }
            catch (CommunicationException)//se captura para verificar si es un error de conexion con el servicio, varias maneras de capturarlo
            {
				InicializaServer();
                return com.AS_RowRequest(ProviderName, Row, RequestType, ref OwnerData);
            }
            catch (System.TimeoutException t)
            {
                throw new COMException(t.GetType().FullName + MensajeInactividad);
            }
            catch (Exception e)//Para cualquier otra exepcion q pueda llegar
            {
                throw new COMException(e.GetType().FullName + e.Message);
            }
        }

        /// <summary>
        /// Never reconnects: connection errors are also reported as COMException, so the command is
        /// sent at most once per call.
        /// </summary>
        public void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData)
        {
            try
            {
                com.AS_Execute(ProviderName, CommandText, ref Params, ref OwnerData);
            }
            catch (FaultException datos)//se captura cuando hay un erro que va fuera de lo que se espera,pero lleva un control
            {
                throw new COMException(datos.Message);
            }
            catch (CommunicationException datos)//se captura para verificar si es un error de conexion con el servicio
            {
                throw new COMException(datos.Message);
            }
            catch (System.TimeoutException t)
            {
                throw new COMException(t.GetType().FullName + MensajeInactividad);
            }
            catch (Exception e)//Para cualquier otra exepcion q pueda llegar
            {
                throw new COMException(e.GetType().FullName + e.Message);
            }
        }
		#endregion 

		public int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError)
		{
			try
			{
				// Stored before the call so InicializaServer can replay the same login after a
				// reconnect, even if this attempt fails.
				g_data_in = p_data_in;
				// The cast is inside the try, so input that is not an object[] surfaces as a
				// COMException carrying only the cast message.
				object[] datosEntrada = (object[])p_data_in;
				object[] datosSalida;
				int resultado = com.ProgramLogin(datosEntrada, out datosSalida, out p_txtError);
				p_data_out = datosSalida;
				return resultado;
			}
			catch (FaultException datos)//se captura cuando hay un erro que va fuera de lo que se espera,pero lleva un control
			{
				throw new COMException(datos.Message);
			}
			catch (CommunicationException c)
			{
				// Connection failures and timeouts are not thrown here. The method returns 0,
				// p_data_out holds 0 instead of an array, and p_txtError carries the message.
				p_data_out = 0;
				p_txtError = c.Message;
				return 0;
			}
			catch (System.TimeoutException t)
			{
				p_data_out = 0;
				p_txtError = t.Message;
				return 0;
			}
			catch (Exception e)//Para cualquier otra exepcion q pueda llegar
			{
				throw new COMException(e.Message);
			}
		}

		public int Generic(object pDataIN, out object pDataOUT)
		{
			object[] datosEntrada;
			// DBNull is sent as {""}. Other values must be object[], and the cast happens outside
			// the try.
			if (pDataIN is DBNull)
				datosEntrada = new object[] { "" };
			else
			{
				datosEntrada = (object[])pDataIN;
			}
			try
			{
				object[] datosSalida;
				int resultado = com.Generic(datosEntrada, out datosSalida);
				pDataOUT = datosSalida;
				return resultado;
			}
			catch (FaultException datos)//se captura cuando hay un erro que va fuera de lo que se espera,pero lleva un control
			{
				throw new COMException(datos.Message);
			}
			catch (CommunicationException c)
			{
				// No reconnect here; connection failures are reported with the inactivity message,
				// just like timeouts.
				throw new COMException(c.GetType().FullName + MensajeInactividad);
			}
			catch (System.TimeoutException t)
			{
				throw new COMException(t.GetType().FullName + MensajeInactividad);
			}
			catch (Exception e)//Para cualquier otra exepcion q pueda llegar
			{
				throw new COMException(e.GetType().FullName + e.Message);
			}
		}

		public DateTime BuscarFechaServidor()
		{
			try
			{
				return com.BuscarFechaServidor();
			}
			catch (FaultException datos)//se captura cuando hay un erro que va fuera de lo que se espera,pero lleva un control
			{
				throw new COMException(datos.Message);
			}
			catch (CommunicationException c)
			{
				// Type name and message are joined with two spaces, e.g. "System.TimeoutException
				// El tiempo de inactividad ...".
				throw new COMException(c.GetType().FullName + "  " + MensajeInactividad);
			}
			catch (System.TimeoutException t)
			{
				throw new COMException(t.GetType().FullName + "  " + MensajeInactividad);
			}
			catch (Exception e)//Para cualquier otra exepcion q pueda llegar
			{
				throw new COMException(e.GetType().FullName + "  " + e.Message);
			}
		}

		public void ActualizarSalidas(string pStCodProg)
		{
			try
			{
				com.ActualizarSalidas(pStCodProg);
			}
			catch (FaultException datos)//se captura cuando hay un erro que va fuera de lo que se espera,pero lleva un control
			{
				throw new COMException(datos.Message);
			}
			catch (CommunicationException c)
			{
				throw new COMException(c.GetType().FullName + "  " + MensajeInactividad);
			}
			catch (System.TimeoutException t)
			{
				throw new COMException(t.GetType().FullName + "  " + MensajeInactividad);
			}
			catch (Exception e)//Para cualquier otra exepcion q pueda llegar
			{
				throw new COMException(e.GetType().FullName + "  " + e.Message);
			}
		}

		public void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT)
		{
			try
			{
				object[] programas = (object[])pArrPrograma;
				object[] datosSalida;
				com.BuscarPathProgramaArreglo(programas, pStParams, pStTipUsua, pStCodUsua, out datosSalida);
				pDataOUT = datosSalida;
			}
			catch (FaultException datos)//se captura cuando hay un erro que va fuera de lo que se espera,pero lleva un control
			{
				throw new COMException(datos.Message);
			}
			catch (CommunicationException c)
			{
				throw new COMException(c.GetType().FullName + "  " + MensajeInactividad);
			}
			catch (System.TimeoutException t)
			{
				throw new COMException(t.GetType().FullName + "  " + MensajeInactividad);
			}
			catch (Exception e)//Para cualquier otra exepcion q pueda llegar
			{
				throw new COMException(e.GetType().FullName + "  " + e.Message);
			}
		}

		public int GenerarRMT(object pDataIN)
		{
			try
			{
				object[] datosEntrada = (object[])pDataIN;
				return com.GenerarRMT(datosEntrada);
			}
			catch (FaultException datos)//se captura cuando hay un erro que va fuera de lo que se espera,pero lleva un control
			{
				throw new COMException(datos.Message);
			}
			catch (CommunicationException c)
			{
				throw new COMException(c.GetType().FullName + "  " + MensajeInactividad);
			}
			catch (System.TimeoutException t)
			{
				throw new COMException(t.GetType().FullName + "  " + MensajeInactividad);
			}
			catch (Exception e)//Para cualquier otra exepcion q pueda llegar
			{
				throw new COMException(e.GetType().FullName + "  " + e.Message);
			}
		}

		public void AsignaEmpresa(object pDataIN)
		{
			try
			{
				object[] datosEntrada = (object[])pDataIN;
				com.AsignaEmpresa(datosEntrada);
			}
			catch (FaultException datos)//se captura cuando hay un erro que va fuera de lo que se espera,pero lleva un control
			{
				throw new COMException(datos.Message);
			}
			catch (CommunicationException c)
			{
				throw new COMException(c.GetType().FullName + "  " + MensajeInactividad);
			}
			catch (System.TimeoutException t)
			{
				throw new COMException(t.GetType().FullName + "  " + MensajeInactividad);
			}
			catch (Exception e)//Para cualquier otra exepcion q pueda llegar
			{
				throw new COMException(e.GetType().FullName + "  " + e.Message);
			}
		}

		/// <summary>
		/// Reconnects and retries once on both connection failures and timeouts, like
		/// AS_ApplyUpdates and AS_GetRecords.
		/// </summary>
		public int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError)
		{
			object[] datosEntrada;
			object[] datosSalida;
			int resultado;
			try
			{
				datosEntrada = (object[])pDataIN;
				resultado = com.EjecutarSQL(datosEntrada, out datosSalida, out pStError);
				pDataOUT = datosSalida;
				return resultado;
			}
			catch (FaultException datos)//se captura cuando hay un erro que va fuera de lo que se espera,pero lleva un control
			{
				throw new COMException(datos.Message);
			}
			catch (CommunicationException)
			{
				InicializaServer();
				datosEntrada = (object[])pDataIN;
				resultado = com.EjecutarSQL(datosEntrada, out datosSalida, out pStError);
				pDataOUT = datosSalida;
				return resultado;
			}
			catch (System.TimeoutException)
			{
				InicializaServer();
				datosEntrada = (object[])pDataIN;
				resultado = com.EjecutarSQL(datosEntrada, out datosSalida, out pStError);
				pDataOUT = datosSalida;
				return resultado;
			}
			catch (Exception e)//Para cualquier otra exepcion q pueda llegar
			{
				throw new COMException(e.GetType().FullName + "  " + e.Message);
			}
		}
	}
}
