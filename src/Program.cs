using System;

using System.Diagnostics;

using System.Windows.Forms;

using System.IO;

namespace Autoflash

{

    class Program

    {

        static void Main(string[] args)

        {
            try
            {
                Process[] processlist = Process.GetProcesses();
                foreach (Process theprocess in processlist)
                {
                    // "SCM" must match exactly, while any name containing "ECTool" matches; both
                    // checks are case-sensitive.
                    if (theprocess.ProcessName == "SCM"||theprocess.ProcessName.IndexOf("ECTool")!=-1)
                    {
                        theprocess.CloseMainWindow();
                        // CloseMainWindow() may already have ended it; that must not end the run.
                        try { theprocess.Kill(); } catch when (theprocess.HasExited) { }
                    }
                }
                string teststring = "Script.ini";
                string[] testarray = new string[] { };
                StreamReader par = new StreamReader(Application.StartupPath + "\\" + teststring);
                while (par.Peek() >= 0)
                {
                    string comp = par.ReadLine();
                    testarray = comp.Split('=');
                }
                par.Close();
                // Only the last line survives the loop; a line without '=' throws here and ends
                // the program with an error.
                teststring = testarray[1];
                string paths = teststring;
                testarray = paths.Split(',');
                // Arguments stop at the second comma; with no comma, this throws.
                Process.Start(Application.StartupPath + "\\" + testarray[0], testarray[1]);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.Message);
                Environment.ExitCode = 1;
            }

        }

    }

}
