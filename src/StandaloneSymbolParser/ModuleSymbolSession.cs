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

		/// <summary>
		/// Opens the debug session for the module's image, loaded at the module's base address.
		/// </summary>
		public unsafe ModuleSymbolSession(ModuleInfo Module, string ImagePath)
		{
			ModInfo = Module;
			SessionPtr = IDiaSession.loadDataForExe(ImagePath);
			SessionPtr->put_loadAddress(Module.BaseOfImage);
		}

		~ModuleSymbolSession()
		{
			Dispose(false);
		}

		/// <summary>
		/// Fills the function and source line at the address; returns whether a function was found.
		/// </summary>
		public unsafe bool GetSymbolInformation(UInt64 Address, ref string FileName, ref string Function, ref int LineNumber)
		{
			if (!SessionPtr->findSymbolByVA(Address, ref Function))
			{
				return false;
			}
			SessionPtr->findLinesByVA(Address, ref FileName, ref LineNumber);
			return true;
		}

		protected virtual unsafe void Dispose(bool Disposing)
		{
			if (SessionPtr != null)
			{
				SessionPtr->Release();
				SessionPtr = null;
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
