using System;
using System.IO;

namespace DormeriaMAILClear
{
    /// <summary>
    /// Stand-in for the main program DormeriaMAILClear.exe, which is not part of this project. It
    /// prints the arguments it was started with and appends them as one line to started.txt in
    /// its own folder. Under Mono the updater starts it by a path with a backslash, which Mono
    /// leaves inside the file name, so its folder is read from its own location.
    /// </summary>
    static class Program
    {
        static void Main(string[] args)
        {
            string line = string.Join(" ", args);
            Console.WriteLine("DormeriaMAILClear started: " + line);
            string folder = Path.GetDirectoryName(Path.GetFullPath(typeof(Program).Assembly.Location.Replace('\\', Path.DirectorySeparatorChar)));
            File.AppendAllText(Path.Combine(folder, "started.txt"), line + Environment.NewLine);
        }
    }
}
