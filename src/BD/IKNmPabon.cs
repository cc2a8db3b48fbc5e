/*
 * Declares the COM-visible contract for the client; Set_Appserver must be called first, because it
 * opens the service channel that every other call uses.
 */
using System;
using System.Runtime.InteropServices;

namespace KNmPabonBD
{
	[ComVisible(true)]
	[Guid("38D87842-D81D-4412-AADA-0DBC82FD6A34")]
	public interface IKNmPabon
	{
		void Set_Appserver(string servidor,string puerto);
		/// <summary>
		/// Connection or timeout failures return 0, with the message in p_txtError, instead of
		/// throwing.
		/// </summary>
		int ProgramLogin(object p_data_in, out object p_data_out, out string p_txtError);
		int Generic(object pDataIN, out object pDataOUT);
		DateTime BuscarFechaServidor();
		void ActualizarSalidas(string pStCodProg);
		void BuscarPathProgramaArreglo(object pArrPrograma, string pStParams, string pStTipUsua, string pStCodUsua, out object pDataOUT);
		int GenerarRMT(object pDataIN);
		void AsignaEmpresa(object pDataIN);
		int EjecutarSQL(object pDataIN, out object pDataOUT, out string pStError);

	}

}
