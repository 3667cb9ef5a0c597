/*
 * Turns raw addresses into file, function and line by keeping one ModuleSymbolSession per module
 * image found on a search path. LoadSymbols clears earlier sessions, calls Module1.SymInitialize
 * with this object's hash code as the key, and opens the sessions. ResolveAddressToSymboInfo asks
 * the session whose range holds the address. UnloadSymbols disposes the sessions, then calls
 * SymCleanup with the same key.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace StandaloneSymbolParser
{
    public class XenonSymbolParser : SymbolParser
    {
        private static unsafe HINSTANCE__* DbgLibraryHandle;

        /// <summary>
        /// A non-empty list is what marks symbols as loaded; only LoadSymbols adds to it and only
        /// UnloadSymbols empties it.
        /// </summary>
        private List<ModuleSymbolSession> SymbolSessions = new List<ModuleSymbolSession>();

        public XenonSymbolParser()
        {
        }

        private void UnloadIfLoaded()
        {
            if (SymbolSessions.Count > 0)
            {
                UnloadSymbols();
            }
        }

        /// <summary>
        /// Searches the folder of the executable, then the symbol server, for each module's image and
        /// opens one session per image found.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool LoadSymbols(string ExePath, ModuleInfo[] Modules)
        {
            // Clearing first keeps a second load from adding its sessions to those of an earlier
            // one.
            UnloadIfLoaded();
            // For ExePath "bin\app.exe" this is the full path of the bin folder, then ";", then
            // SymbolServer, so the executable's own folder comes first.
            string SearchPath = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(ExePath)) + ";" + SymbolServer;
            Module1.SymInitialize(GetHashCode(), SearchPath, false);
            foreach (ModuleInfo Module in Modules)
            {
                string ImagePath = Module1.SymFindFileInPath(GetHashCode(), Module.ModuleName);
                if (ImagePath != null)
                {
                    SymbolSessions.Add(new ModuleSymbolSession(Module, ImagePath));
                }
            }
            // A module whose image isn't found gets no session; the load counts as successful if
            // any module got one.
            return SymbolSessions.Count > 0;
        }

        public override void UnloadSymbols()
        {
            ModuleSymbolSession session;
            for (int i = 0; i < SymbolSessions.Count; i++)
            {
                session = SymbolSessions[i];
                if (session != null)
                {
                    session.Dispose();
                }
            }
            SymbolSessions.Clear();
            // Runs after every session is disposed, with the same GetHashCode() key that
            // LoadSymbols passed to SymInitialize.
            Module1.SymCleanup(GetHashCode());
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public override bool ResolveAddressToSymboInfo(ulong Address, ref string OutFileName, ref string OutFunction, ref int OutLineNumber)
        {
            ModuleSymbolSession session = null;
            OutFileName = String.Empty;
            OutFunction = String.Empty;
            OutLineNumber = 0;
            bool Resolved = false;
            for (int i = 0; i < SymbolSessions.Count; i++)
            {
                session = SymbolSessions[i];
                // The first session whose range holds the address answers it: with BaseOfImage
                // 0x1000 and ImageSize 0x200, address 0x1080 passes both tests.
                if (Address > session.ModuleInformation.BaseOfImage)
                {
                    if (Address < session.ModuleInformation.BaseOfImage + session.ModuleInformation.ImageSize)
                    {
                        Resolved = session.GetSymbolInformation(Address, ref OutFileName, ref OutFunction, ref OutLineNumber);
                        break;
                    }
                }
            }
            // Fallbacks apply whether or not a session answered, so address 0x1A2B with no match
            // gives "???" and "1A2B", while the return value still reports false.
            if (OutFileName == String.Empty)
            {
                OutFileName = "???";
            }
            if (OutFunction == String.Empty)
            {
                OutFunction = Address.ToString("X");
            }
            return Resolved;
        }

        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (!disposing)
            {
                base.Dispose(false);
            }
            else
            {
                // The finally lets the base class finish disposing even if unloading throws.
                try
                {
                    this.UnloadIfLoaded();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
        }
    }
}
