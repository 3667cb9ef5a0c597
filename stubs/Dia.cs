// Stand-in for the Windows DIA SDK (msdia, COM): an IDiaSession opened for an image, with the two
// look-ups by virtual address that ModuleSymbolSession makes. Each look-up hands on to Debian's
// llvm-symbolizer, which reads the PDB beside the image.
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

internal unsafe struct IDiaSession
{
    private GCHandle ImagePath;
    private UInt64 LoadAddress;

    internal static IDiaSession* loadDataForExe(string ExePath)
    {
        IDiaSession* Session = (IDiaSession*)Marshal.AllocHGlobal(sizeof(IDiaSession));
        Session->ImagePath = GCHandle.Alloc(ExePath);
        Session->LoadAddress = 0;
        return Session;
    }

    internal void put_loadAddress(UInt64 Address)
    {
        LoadAddress = Address;
    }

    /// <summary>
    /// Runs llvm-symbolizer for one address; gives the function line and the "file:line" line.
    /// </summary>
    private string[] Symbolize(UInt64 VirtualAddress)
    {
        string Arguments = string.Format("--output-style=GNU --obj=\"{0}\" --relative-address 0x{1:X}", ImagePath.Target, VirtualAddress - LoadAddress);
        ProcessStartInfo Info = new ProcessStartInfo("llvm-symbolizer", Arguments);
        Info.UseShellExecute = false;
        Info.RedirectStandardOutput = true;
        using (Process Tool = Process.Start(Info))
        {
            string[] Lines = Tool.StandardOutput.ReadToEnd().Split('\n');
            Tool.WaitForExit();
            return Lines;
        }
    }

    internal bool findSymbolByVA(UInt64 VirtualAddress, ref string Name)
    {
        string Function = Symbolize(VirtualAddress)[0];
        if (Function.Length == 0 || Function == "??")
        {
            return false;
        }
        Name = Function;
        return true;
    }

    internal bool findLinesByVA(UInt64 VirtualAddress, ref string FileName, ref int LineNumber)
    {
        string Line = Symbolize(VirtualAddress)[1];
        int Colon = Line.LastIndexOf(':');
        if (Colon < 0 || !int.TryParse(Line.Substring(Colon + 1).Split(' ')[0], out LineNumber) || LineNumber == 0)
        {
            return false;
        }
        FileName = Line.Substring(0, Colon);
        return true;
    }

    internal void Release()
    {
        ImagePath.Free();
        fixed (IDiaSession* Self = &this)
        {
            Marshal.FreeHGlobal((IntPtr)Self);
        }
    }
}
