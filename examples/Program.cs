// Prints one callstack line per address:
//   android <image> <address>...
//   xenon <image> <name>:<base>:<size>[,<name>:<base>:<size>...] <address>...
// Addresses, bases and sizes are hex.
using System;
using System.Linq;
using StandaloneSymbolParser;

static class Program
{
	static void Main(string[] Args)
	{
		// Any first word other than "xenon" selects the Android parser, and too few arguments
		// throw IndexOutOfRangeException.
		bool Xenon = Args[0] == "xenon";
		SymbolParser Parser = Xenon ? (SymbolParser)new XenonSymbolParser() : new AndroidSymbolParser();
		// Only Xenon reads a module list from Args[2]. For example, "xenon.exe:82000000:10000"
		// gives base 0x82000000 and size 0x10000.
		ModuleInfo[] Modules = !Xenon ? new ModuleInfo[0] : Args[2].Split(',').Select(Module => Module.Split(':')).Select(Parts => new ModuleInfo
		{
			ModuleName = Parts[0],
			BaseOfImage = Convert.ToUInt64(Parts[1], 16),
			ImageSize = Convert.ToUInt32(Parts[2], 16)
		}).ToArray();
		using (Parser)
		{
			if (!Parser.LoadSymbols(Args[1], Modules))
			{
				Console.Error.WriteLine("No symbols loaded for " + Args[1]);
				return;
			}
			// Addresses follow the module list in Xenon mode at index 3, and follow the image at
			// index 2 otherwise.
			foreach (string Address in Args.Skip(Xenon ? 3 : 2))
			{
				string FileName = "", Function = "";
				int LineNumber = 0;
				// The found flag is ignored, and the formatted line already ends in \r\n.
				Parser.ResolveAddressToSymboInfo(Convert.ToUInt64(Address, 16), ref FileName, ref Function, ref LineNumber);
				Console.Write(Parser.FormatCallstackLine(FileName, Function, LineNumber));
			}
		}
	}
}
