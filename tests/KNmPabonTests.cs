/*
 * Runs each KNmPabon call against ServidorKNmPabon, hosted in this same process on port 8741, and
 * checks what comes back through the WCF channel. xUnit builds a new instance of the class for
 * each test, so the constructor opens a fresh host and Dispose aborts it before the next test
 * reuses the port. The ERRORES tests use ReiniciarServidor to drop every session. They rely on the
 * server's static provider dictionaries outliving that restart, while its per-session login does
 * not.
 */
using System;
using System.Runtime.InteropServices;
using System.ServiceModel;
using KNmPabonBD;
using KNmPabonWCF;
using Xunit;

namespace KNmPabonBD.Tests
{
	/// <summary>
	/// Cada llamada de KNmPabon contra el servidor sustituto en un puerto local.
	/// Una sola clase: las pruebas que cierran el servidor corren una a la vez.
	/// </summary>
	public class KNmPabonTests : IDisposable
	{
		const string Puerto = "8741";
		/// <summary>
		/// Only the end of the message is checked, with EndsWith, so a prefix may come before it.
		/// </summary>
		const string Inactividad = "El tiempo de inactividad ha sido superado, por favor ingrese nuevamente";
		ServiceHost host;
		object owner = null;

		public KNmPabonTests()
		{
			host = ServidorKNmPabon.Iniciar(Puerto);
		}

		public void Dispose()
		{
			host.Abort();
		}

		/// <summary>
		/// The login result is ignored, so Conectar("") gives a client whose login failed. The
		/// reconnection test needs such a client.
		/// </summary>
		KNmPabon Conectar(string usuario)
		{
			KNmPabon servidor = new KNmPabon();
			servidor.Set_Appserver("localhost", Puerto);
			object datos;
			string error;
			servidor.ProgramLogin(new object[] { usuario, "clave" }, out datos, out error);
			return servidor;
		}

		/// <summary>
		/// Aborting ends every open session, so ProgramLogin's usuario is lost, but packets stored
		/// in the server's static dictionaries remain.
		/// </summary>
		void ReiniciarServidor()
		{
			host.Abort();
			host = ServidorKNmPabon.Iniciar(Puerto);
		}

		#region LLAMADAS

		[Fact]
		public void ProgramLoginIniciaSesionOResponde1ConElError()
		{
			KNmPabon servidor = new KNmPabon();
			servidor.Set_Appserver("localhost", Puerto);
			object datos;
			string error;
			Assert.Equal(0, servidor.ProgramLogin(new object[] { "usuario", "clave" }, out datos, out error));
			Assert.Equal(new object[] { "usuario", "clave" }, (object[])datos);
			// This is the same client logging in a second time; an empty user makes the stub
			// answer 1 with "Usuario requerido".
			Assert.Equal(1, servidor.ProgramLogin(new object[] { "", "clave" }, out datos, out error));
			Assert.Equal("Usuario requerido", error);
		}

		[Fact]
		public void AS_ApplyUpdatesGuardaElPaqueteYAS_GetRecordsLoDevuelve()
		{
			KNmPabon servidor = Conectar("usuario");
			byte[] paquete = { 1, 2, 3 };
			int errores;
			// The stub returns null here, but the assertion expects DBNull.Value from KNmPabon.
			Assert.Equal(DBNull.Value, servidor.AS_ApplyUpdates("Empleados", paquete, 0, out errores, ref owner));
			Assert.Equal(0, errores);
			int registros;
			object parametros = new object[] { "p" };
			// The stub sets RecsOut to 1 when it finds a stored packet and 0 when it does not; the
			// ref parameters are expected to come back as "".
			Assert.Equal(paquete, servidor.AS_GetRecords("Empleados", -1, out registros, 0, null, ref parametros, ref owner));
			Assert.Equal(1, registros);
			Assert.Equal("", parametros);
		}

		[Fact]
		public void AS_GetProviderNamesYAS_ExecuteConAS_GetParams()
		{
			KNmPabon servidor = Conectar("usuario");
			object parametros = "fecha=2026";
			servidor.AS_Execute("Nomina", "select", ref parametros, ref owner);
			// AS_Execute stored the parameters under "Nomina", and AS_GetProviderNames joins the
			// provider keys with commas, so splitting the result must yield that name.
			Assert.Contains("Nomina", ((string)servidor.AS_GetProviderNames()).Split(','));
			Assert.Equal("fecha=2026", servidor.AS_GetParams("Nomina", ref owner));
		}

		[Fact]
		public void AS_DataRequestYAS_RowRequest()
		{
			KNmPabon servidor = Conectar("usuario");
			// The stub joins Data with commas, so "" means that either no element or one empty
			// element reached it.
			Assert.Equal("", servidor.AS_DataRequest("Nomina", DBNull.Value));
			Assert.Equal("a,b", servidor.AS_DataRequest("Nomina", new object[] { "a", "b" }));
			Assert.Equal("fila", servidor.AS_RowRequest("Nomina", "fila", 0, ref owner));
		}

		[Fact]
		public void GenericEnviaDBNullComoCadenaVacia()
		{
			KNmPabon servidor = Conectar("usuario");
			object datos;
			// The stub returns the array's length and echoes it back, so 1 and { "" } show that
			// DBNull reached it as a single empty string.
			Assert.Equal(1, servidor.Generic(DBNull.Value, out datos));
			Assert.Equal(new object[] { "" }, (object[])datos);
		}

		[Fact]
		public void BuscarFechaServidor()
		{
			KNmPabon servidor = Conectar("usuario");
			// The host runs in this process, so both clocks match; the one-minute window only
			// absorbs the call's delay.
			Assert.InRange(servidor.BuscarFechaServidor(), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
		}

		[Fact]
		public void ActualizarSalidasBuscarPathProgramaArregloYGenerarRMT()
		{
			KNmPabon servidor = Conectar("usuario");
			servidor.ActualizarSalidas("NOMINA");
			object rutas;
			servidor.BuscarPathProgramaArreglo(new object[] { "nomina", "rmt" }, "", "A", "usuario", out rutas);
			Assert.Equal(new object[] { "nomina.exe", "rmt.exe" }, (object[])rutas);
			Assert.Equal(2, servidor.GenerarRMT(new object[] { "2026", "12" }));
		}

		[Fact]
		public void EjecutarSQLRespondeConLaEmpresaAsignada()
		{
			KNmPabon servidor = Conectar("usuario");
			// empresa is a per-session field, so it must be set through this same client before
			// EjecutarSQL can echo it back.
			servidor.AsignaEmpresa(new object[] { "E01" });
			object datos;
			string error;
			Assert.Equal(0, servidor.EjecutarSQL(new object[] { "select 1" }, out datos, out error));
			Assert.Equal(new object[] { "E01", "select 1" }, (object[])datos);
		}

		#endregion

		#region ERRORES

		[Fact]
		public void TrasPerderLaConexionIniciaSesionDeNuevoYReintenta()
		{
			KNmPabon aceptado = Conectar("usuario");
			KNmPabon rechazado = Conectar("");
			byte[] paquete = { 4, 5 };
			int errores;
			// The packet lands in the static dictionary, so it survives the restart two lines
			// below.
			aceptado.AS_ApplyUpdates("Reconexion", paquete, 0, out errores, ref owner);
			ReiniciarServidor();
			int registros;
			object parametros = DBNull.Value;
			// Getting the packet back means aceptado logged in again with "usuario" and repeated
			// the call after its channel was dropped.
			Assert.Equal(paquete, aceptado.AS_GetRecords("Reconexion", -1, out registros, 0, "", ref parametros, ref owner));
			object datos;
			string error;
			// rechazado's repeated login fails, and the test expects that login's error rather
			// than the server's "Sesión no iniciada".
			COMException e = Assert.Throws<COMException>(() => rechazado.EjecutarSQL(new object[] { "select 1" }, out datos, out error));
			Assert.Equal("Usuario requerido", e.Message);
		}

		[Fact]
		public void UnaFallaDelServidorEsCOMException()
		{
			KNmPabon servidor = new KNmPabon();
			servidor.Set_Appserver("localhost", Puerto);
			// With no ProgramLogin, the stub's Registrar throws a FaultException, and the test
			// expects its text to arrive as a COMException.
			COMException e = Assert.Throws<COMException>(() => servidor.BuscarFechaServidor());
			Assert.Equal("Sesión no iniciada", e.Message);
		}

		[Fact]
		public void GenericSinConexionNoReintentaYDaElMensajeDeInactividad()
		{
			KNmPabon servidor = Conectar("usuario");
			ReiniciarServidor();
			object datos;
			COMException e = Assert.Throws<COMException>(() => servidor.Generic(new object[] { "a" }, out datos));
			Assert.EndsWith(Inactividad, e.Message);
		}

		#endregion
	}
}
