using System;

namespace StandaloneSymbolParser
{
	public partial class ModuleSymbolSession : IDisposable
	{
		/// <summary>
		/// Native debug session for this module; code touching it must compile as unsafe.
		/// </summary>
		unsafe IDiaSession* SessionPtr;

		ModuleInfo ModInfo;
		public ModuleInfo ModuleInformation
		{
			get
			{
				return ModInfo;
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
