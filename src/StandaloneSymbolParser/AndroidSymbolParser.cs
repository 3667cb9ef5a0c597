/*
 * Resolves addresses to function, file and line by running addr2line on an executable and querying
 * it per address. LoadSymbols starts the helper for one file, asking for function names (-f) in
 * demangled form (-C). ResolveAddressToSymboInfo sends each address as hex and parses the two
 * answer lines, and FormatCallstackLine turns a result into one callstack line. The native helper
 * pointer is shared state, freed on reload, dispose or finalize.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace StandaloneSymbolParser
{
	public unsafe class AndroidSymbolParser : SymbolParser
	{
		/// <summary>
		/// Null whenever no helper is running.
		/// </summary>
		unsafe FCommandLineWrapper* CmdLineProcess;

		string ExecutablePath;

		private void Destruct()
		{
			if (CmdLineProcess != null) {
				Module1.auz(CmdLineProcess);
				Module1.delete(CmdLineProcess);
				CmdLineProcess = null;
			}
			GC.SuppressFinalize(this);
		}
		[HandleProcessCorruptedStateExceptions]

		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// Explicit dispose also suppresses the finalizer. The base dispose runs in finally, so
			// it happens even if freeing the helper throws.
			if (disposing) {
				try {
					Destruct();
				} finally {
					base.Dispose(true);
				}
			} else {
				try {
					FreeCommandLineProcess();
				} finally {
					base.Dispose(false);
				}
			}
		}
		private void FreeCommandLineProcess()
		{
			if (CmdLineProcess != null) {
				Module1.auz(CmdLineProcess);
				Module1.delete(CmdLineProcess);
				CmdLineProcess = null;
			}
		}
		~AndroidSymbolParser()
		{
			Dispose(false);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool LoadSymbols(string ExePath, ModuleInfo[] Modules)
		{
			// A helper from an earlier load is freed before the new one starts.
			FreeCommandLineProcess();
			ExecutablePath = ExePath;
			// A missing file returns false with no helper started.
			if (!System.IO.File.Exists(ExePath))
			{
				return false;
			}
			CmdLineProcess = Module1.Start("addr2line", "-f -C -e \"" + ExePath + "\"");
			return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool ResolveAddressToSymboInfo(UInt64 Address, ref string OutFileName, ref string OutFunction, ref Int32 OutLineNumber)
		{
			// addr2line answers with the function, then "file:line"; "??" marks what it does not know.
			string[] Answer = Module1.Query(CmdLineProcess, Address.ToString("X"), 2);
			if (Answer == null || Answer[1] == null)
			{
				return false;
			}
			// Splitting at the last colon keeps drive colons in the path: "C:\src\a.cpp:42" gives
			// file "C:\src\a.cpp" and line "42".
			int Colon = Answer[1].LastIndexOf(':');
			string FileName = Answer[1].Substring(0, Colon);
			OutFunction = Answer[0] == "??" ? "" : Answer[0];
			OutFileName = FileName == "??" ? "" : FileName;
			// "?" or a malformed line number leaves 0.
			Int32.TryParse(Answer[1].Substring(Colon + 1).Split(' ')[0], out OutLineNumber);
			return OutFunction.Length > 0 && OutFileName.Length > 0;
		}

		public override void UnloadSymbols()
		{
			Module1.avd(CmdLineProcess);
		}

		public override string FormatCallstackLine(string FileName, string Function, int LineNumber)
		{
			// ("a.cpp", "Foo", 12) gives "Foo() [a.cpp:12]\r\n", and an empty file name prints as
			// "???".
			return string.Format("{0} [{1}:{2}]\r\n", 
				Function.EndsWith( ")" ) ? Function : Function + "()",
				FileName.Length > 0 ? FileName : "???", 
				LineNumber.ToString());
		}
	}
}
