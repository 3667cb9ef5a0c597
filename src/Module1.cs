using System;
using System.Diagnostics;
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

internal static unsafe partial class Module1
{
	/// <summary>
	/// Starts the tool and returns its helper, allocated for <see cref="delete"/>.
	/// </summary>
	internal static FCommandLineWrapper* Start(string FileName, string Arguments)
	{
		ProcessStartInfo Info = new ProcessStartInfo(FileName, Arguments);
		Info.UseShellExecute = false;
		Info.RedirectStandardInput = true;
		Info.RedirectStandardOutput = true;
		Process Tool = Process.Start(Info);
		FCommandLineWrapper* Wrapper = (FCommandLineWrapper*)Marshal.AllocHGlobal(sizeof(FCommandLineWrapper));
		Wrapper->Process = GCHandle.Alloc(Tool);
		return Wrapper;
	}

	/// <summary>
	/// Writes one line to the tool and reads its answer lines; null when no tool runs.
	/// </summary>
	internal static string[] Query(FCommandLineWrapper* Wrapper, string Line, int AnswerLines)
	{
		Process Tool = Running(Wrapper);
		if (Tool == null)
		{
			return null;
		}
		Tool.StandardInput.WriteLine(Line);
		Tool.StandardInput.Flush();
		string[] Answer = new string[AnswerLines];
		for (int i = 0; i < AnswerLines; i++)
		{
			Answer[i] = Tool.StandardOutput.ReadLine();
		}
		return Answer;
	}

	static Process Running(FCommandLineWrapper* Wrapper)
	{
		if (Wrapper == null || !Wrapper->Process.IsAllocated)
		{
			return null;
		}
		Process Tool = (Process)Wrapper->Process.Target;
		return Tool.HasExited ? null : Tool;
	}

	/// <summary>
	/// Ends the running tool, if any.
	/// </summary>
	internal static void avd(FCommandLineWrapper* Wrapper)
	{
		Process Tool = Running(Wrapper);
		if (Tool != null)
		{
			Tool.StandardInput.Close();
			Tool.WaitForExit();
		}
	}

	/// <summary>
	/// Destructor of the helper: ends the tool and releases the process.
	/// </summary>
	internal static void auz(FCommandLineWrapper* Wrapper)
	{
		avd(Wrapper);
		if (Wrapper->Process.IsAllocated)
		{
			((Process)Wrapper->Process.Target).Dispose();
			Wrapper->Process.Free();
		}
	}

	internal static void delete(void* Memory)
	{
		Marshal.FreeHGlobal((IntPtr)Memory);
	}
}
