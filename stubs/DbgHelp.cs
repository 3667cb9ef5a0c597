// Stand-in for Windows DbgHelp (dbghelp.dll): SymInitialize, SymCleanup and the file search over the
// initialised search path (directories separated by ';'), which is all that the project calls.
using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Stand-in for the Windows module handle type (HINSTANCE); only held by pointer.
/// </summary>
internal struct HINSTANCE__
{
}

internal static partial class Module1
{
    private static Dictionary<Int64, string> SearchPaths = new Dictionary<Int64, string>();

    internal static bool SymInitialize(Int64 Process, string UserSearchPath, bool InvadeProcess)
    {
        SearchPaths[Process] = UserSearchPath;
        return true;
    }

    internal static bool SymCleanup(Int64 Process)
    {
        return SearchPaths.Remove(Process);
    }

    /// <summary>
    /// Returns the full path of the first file of that name in the initialised path, or null.
    /// </summary>
    internal static string SymFindFileInPath(Int64 Process, string FileName)
    {
        string SearchPath;
        if (!SearchPaths.TryGetValue(Process, out SearchPath))
        {
            return null;
        }
        foreach (string Directory in SearchPath.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
        {
            string Candidate = Path.Combine(Directory, FileName);
            if (File.Exists(Candidate))
            {
                return Path.GetFullPath(Candidate);
            }
        }
        return null;
    }
}
