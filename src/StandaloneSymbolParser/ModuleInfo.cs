using System;

namespace StandaloneSymbolParser
{
	/// <summary>
	/// One loaded module of the crashed process: its image range and its image file name.
	/// </summary>
	public class ModuleInfo
	{
		public UInt64 BaseOfImage;
		public UInt32 ImageSize;
		public string ModuleName;
	}
}
