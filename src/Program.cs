/*
 * Runs pnputil through cmd.exe to add an INF file from the current working directory, captures its
 * output, and reports on the console whether the install worked. Main builds the command line and
 * keeps the window open afterwards; ExecuteCommand starts the process, reads its output, waits for
 * it to finish and judges the exit code.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace ConsoleApplication2
{
    class Program
    {

        public static readonly string inf_name = "CobraRTP_Dual_VCP.inf";

        static void Main(string[] args)
        {
            // The path comes from the current working directory, not the executable's folder, and
            // the quotes keep a path with spaces as one argument.
            ExecuteCommand("pnputil -a \"" + Directory.GetCurrentDirectory() + "\\" + inf_name + "\"");

            Console.WriteLine("\nPress any key for exit... ");
            Console.ReadKey();
        }

        static void ExecuteCommand(string command)
        {
            Console.WriteLine("\nCurrent path:  " + command);

            int ExitCode;

            ProcessStartInfo ProcessInfo;
            Process Process;

            // With "/c", cmd runs the command and then exits, so WaitForExit returns and ExitCode
            // is cmd's result.
            ProcessInfo = new ProcessStartInfo("cmd.exe", "/c " + command);
            ProcessInfo.CreateNoWindow = true;
            ProcessInfo.UseShellExecute = false;
            ProcessInfo.Verb = "runas";
            ProcessInfo.RedirectStandardError = true;
            ProcessInfo.RedirectStandardOutput = true;

            Console.WriteLine("\nProcess started...");

            Process = Process.Start(ProcessInfo);

            // Both pipes are drained before WaitForExit, so a long output can't block the child.
            var errorRead = Process.StandardError.ReadToEndAsync();
            string output = Process.StandardOutput.ReadToEnd();
            string error = errorRead.Result;
            Process.WaitForExit();

            ExitCode = Process.ExitCode;

            // Both 0 and 259 count as success; any other code prints the captured standard output.
            if (ExitCode == 0 || ExitCode == 259)
            {
                Console.WriteLine("Driver has been successfully installed.");
            }
            else
            {
                Console.WriteLine("It looks like the driver is not installed. See for details:\n");
                Console.WriteLine(output);
            }

            Console.WriteLine("ExitCode: " + ExitCode);
            // Close comes after ExitCode is read, because reading ExitCode needs the process
            // resources that Close frees.
            Process.Close();
        }

    }
}
