// Stand-in: the IAppServer interface of Delphi's MIDAS type library (midas.dll),
// through which the Delphi client calls the AS_* members of KNmPabon over COM.
// Only the seven members that KNmPabon implements, as it writes them.
using System;

namespace Midas
{
	public interface IAppServer
	{
		object AS_ApplyUpdates(string ProviderName, Object Delta, int MaxErrors, out int ErrorCount, ref object OwnerData);
		object AS_GetRecords(string ProviderName, int Count, out int RecsOut, int Options, string CommandText, ref object Params, ref object OwnerData);
		object AS_DataRequest(string ProviderName, object Data);
		object AS_GetProviderNames();
		object AS_GetParams(string ProviderName, ref object OwnerData);
		object AS_RowRequest(string ProviderName, object Row, int RequestType, ref object OwnerData);
		void AS_Execute(string ProviderName, string CommandText, ref object Params, ref object OwnerData);
	}
}
