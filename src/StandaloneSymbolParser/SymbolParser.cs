/*
 * Abstract base for symbol resolvers: subclasses load symbols for an executable and its modules,
 * turn an address into file, function and line, and unload them. The base keeps a settable symbol
 * server string and formats one callstack line.
 */
using System;
using System.Runtime.InteropServices;

namespace StandaloneSymbolParser
{
	public abstract class SymbolParser : IDisposable
	{
		/// <summary>
		/// U1 marshals the result as a one-byte boolean.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public abstract bool LoadSymbols(string ExePath, ModuleInfo[] Modules);
		public abstract void UnloadSymbols();
		[return: MarshalAs(UnmanagedType.U1)]
		public abstract bool ResolveAddressToSymboInfo(UInt64 Address, ref string OutFileName, ref string OutFunction, ref Int32 OutLineNumber);
		
		protected string DefaultSymbolServer = "";
		public string SymbolServer
		{
			get
			{
				return DefaultSymbolServer;
			}
			set
			{
				// An empty string is accepted; only null throws.
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				DefaultSymbolServer = value;
			}
		}

		public SymbolParser()
		{
		}

		public virtual string FormatCallstackLine(string FileName, string Function, int LineNumber)
		{
			// An empty file name prints as "???"; for example, ("Foo", "", 12) gives "Foo()
			// [???:12]" plus CRLF.
			string FileNameToUse = FileName.Length > 0 ? FileName : "???";
			return string.Format("{0}() [{1}:{2}]\r\n", Function, FileNameToUse, LineNumber.ToString());
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Destruct runs only when disposing is true.
			if(disposing)
			{
				Destruct();
			}
		}

		private void Destruct()
		{
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
