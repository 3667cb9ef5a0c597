using System.Runtime.InteropServices;

/// <summary>
/// The project's command-line helper: a tool kept running with its standard input and output
/// redirected, so that one line written gets the tool's answer lines back.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
internal struct FCommandLineWrapper
{
	public GCHandle Process;
}
