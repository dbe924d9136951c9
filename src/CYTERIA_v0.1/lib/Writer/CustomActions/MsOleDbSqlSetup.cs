/*
 * Launches msiexec on msoledbsql.msi in the install target folder when the installer commits. It
 * runs the package passively, accepts its license terms, and does not wait for it to finish.
 * Progress and any exception are written to a dated log file under the common application data
 * folder, and that log directory is created when needed.
 */
using System;
using System.Collections.Generic;
using System.Configuration.Install;
using System.Diagnostics;
using System.IO;

namespace CustomActions
{
    [System.ComponentModel.RunInstaller(true)]
    public class MsOleDbSqlSetup : Installer
    {
        public override void Commit(System.Collections.IDictionary savedState)
        {
            base.Commit(savedState);
            // Declared outside the try so the catch can log the command line, which is still empty
            // if the failure occurs before it is built.
            string arguments = string.Empty;
            try
            {
                // If TargetDir is missing, Path.Combine throws, and the catch logs the error
                // instead of failing the commit.
                string targetDir = Context.Parameters["TargetDir"];
                string targetMsiPath = Path.Combine(targetDir, "msoledbsql.msi");
                arguments = "/package \"" + targetMsiPath + "\" /passive IACCEPTMSOLEDBSQLLICENSETERMS=YES";
                LogMessage("Start msiexec " + arguments);
                // Returns once msiexec starts, so its exit code is never observed here.
                Process.Start("msiexec", arguments);
            }
            catch (Exception x)
            {
                LogError(x, "msiexe " + arguments);
            }
        }
        private static void LogError(Exception Ex, string message)
        {
            string logFile = GetLogFile();
            File.AppendAllText(logFile, GetStrDate() + " : " + message + "\r\n" + Ex.ToString() + "\r\n");
        }
        private static void LogMessage(string message)
        {
            File.AppendAllText(GetLogFile(), GetStrDate() + " : " + message + "\r\n");
        }
        private static string GetStrDate()
        {
            return DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss");
        }
        private static string GetLogFile()
        {
            string logDir = GetLogDir();
            // The name carries today's date, so all entries from one day go into the same file.
            return Path.Combine(logDir, "DPIFacSetup " + DateTime.Today.ToString("yyyy-MM-dd") + ".log");
        }
        private static string GetLogDir()
        {
            string commonAppDataDir = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            string log = Path.Combine(commonAppDataDir, "DPIFac Installer");
            if (Directory.Exists(log) == false)
            {
                Directory.CreateDirectory(log);
            }
            return log;
        }
    }
}
