using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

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
	/// Ends the tool by closing its input, and releases the process; waiting for it to exit would
	/// hang when a finalizer runs this at shutdown.
	/// </summary>
	internal static void avd(FCommandLineWrapper* Wrapper)
	{
		if (Wrapper != null && Wrapper->Process.IsAllocated)
		{
			Process Tool = (Process)Wrapper->Process.Target;
			Tool.StandardInput.Close();
			Tool.Dispose();
			Wrapper->Process.Free();
		}
	}

	/// <summary>
	/// Destructor of the helper: ends the tool if it still runs.
	/// </summary>
	internal static void auz(FCommandLineWrapper* Wrapper)
	{
		avd(Wrapper);
	}

	internal static void delete(void* Memory)
	{
		Marshal.FreeHGlobal((IntPtr)Memory);
	}
}
