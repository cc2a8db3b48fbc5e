using System;
using KNmPabonBD;

namespace Example
{
	/// <summary>
	/// Hace la parte del cliente Delphi: Example.exe HOST PORT USER PASSWORD
	/// </summary>
	class Program
	{
		static void Main(string[] args)
		{
			KNmPabon servidor = new KNmPabon();
			servidor.Set_Appserver(args[0], args[1]);
			object datos;
			string error;
			int resultado = servidor.ProgramLogin(new object[] { args[2], args[3] }, out datos, out error);
			Console.WriteLine("ProgramLogin: {0} {1}", resultado, error);
			// Only a result of 0 is a successful login, so the date is asked for only then.
			if (resultado == 0)
				Console.WriteLine("BuscarFechaServidor: {0}", servidor.BuscarFechaServidor());
			servidor.Dispose();
		}
	}
}
