/*
 * Checks the commit step through the text it appends to the day's log under the common application
 * data folder: one test expects an msiexec start line for the target folder's msoledbsql.msi, the
 * other expects a logged error when TargetDir is missing.
 */
using System;
using System.Collections;
using System.Configuration.Install;
using System.IO;
using CustomActions;
using Xunit;

public class MsOleDbSqlSetupTests
{
    private static string Logged(Action job)
    {
        string log = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "DPIFac Installer", "DPIFacSetup " + DateTime.Today.ToString("yyyy-MM-dd") + ".log");
        string before = File.Exists(log) ? File.ReadAllText(log) : string.Empty;
        job();
        // Returns only the text appended while job ran, by cutting off the earlier contents'
        // length.
        return File.ReadAllText(log).Substring(before.Length);
    }

    [Fact]
    public void CommitStartsMsiexecOnTheTargetFolderPackage()
    {
        string dir = Path.GetTempPath();
        string logged = Logged(() => Program.Main(new[] { dir }));
        Assert.Contains(" : Start msiexec /package \"" + Path.Combine(dir, "msoledbsql.msi") + "\" /passive IACCEPTMSOLEDBSQLLICENSETERMS=YES\r\n", logged);
        // A successful run must log no error entry.
        Assert.DoesNotContain(" : msiexe ", logged);
    }

    [Fact]
    public void CommitWithoutTargetDirLogsTheError()
    {
        string logged = Logged(() => new MsOleDbSqlSetup { Context = new InstallContext() }.Commit(new Hashtable()));
        Assert.Contains(" : msiexe \r\nSystem.ArgumentNullException", logged);
    }
}
