using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace StandaloneSymbolParser
{
	public unsafe class AndroidSymbolParser : SymbolParser
	{
		unsafe FCommandLineWrapper* CmdLineProcess;

                string ExecutablePath;

                private void Dispose2 ()
                {
                        var __target = this.CmdLineProcess;
                        // Clearing the pointer after freeing makes a repeated dispose skip the
                        // helper instead of freeing it twice.
                        if (__target != null) {
                                var __h = __target;

                                Module1.auz (__h);
                                Module1.delete (__h);
                                this.CmdLineProcess = null;
                        }
                        GC.SuppressFinalize (this);
                }
                /// <summary>
                /// Runs the managed-dispose path (which also suppresses finalization) or the
                /// finalizer path; base disposal runs in a finally either way, so a failure while
                /// freeing the helper still lets the base class clean up.
                /// </summary>
                [HandleProcessCorruptedStateExceptions]

                protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool __disposing)
                {
                        if (__disposing) {
                                try {
                                        Dispose2 ();
                                } finally {
                                        base.Dispose (true);
                                }
                        } else {
                                try {
                                        Dispose1 ();
                                } finally {
                                        base.Dispose (false);
                                }
                        }
                }
                private void Dispose1 ()
                {
                        var __target = this.CmdLineProcess;
                        if (__target != null) {
                                var __h = __target;

                                Module1.auz (__h);
                                Module1.delete (__h);
                                this.CmdLineProcess = null;
                        }
                }
		public override void UnloadSymbols()
		{
			// Passes the helper pointer as is, even after disposal has set it to null.
			Module1.avd(CmdLineProcess);
		}

		public override string FormatCallstackLine(string FileName, string Function, int LineNumber)
		{
			// Example: "Foo", "", 12 gives "Foo() [???:12]" followed by CRLF; names already ending
			// in ")" are kept unchanged.
			return string.Format("{0} [{1}:{2}]\r\n", 
				Function.EndsWith( ")" ) ? Function : Function + "()",
				FileName.Length > 0 ? FileName : "???", 
				LineNumber.ToString());
		}
	}
}
