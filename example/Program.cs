// Does the setup's part, as Windows Installer does: installs and commits MsOleDbSqlSetup on the folder named by the first argument.
using System.Collections;
using System.Configuration.Install;
using CustomActions;

public static class Program
{
    public static void Main(string[] args)
    {
        MsOleDbSqlSetup setup = new MsOleDbSqlSetup();
        setup.Context = new InstallContext();
        setup.Context.Parameters["TargetDir"] = args[0];
        // Install and Commit share this one dictionary, so whatever Install stores reaches Commit.
        IDictionary state = new Hashtable();
        setup.Install(state);
        setup.Commit(state);
    }
}
