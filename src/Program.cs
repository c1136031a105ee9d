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
                string inistring = "Script.ini";
                string[] iniparts = new string[] { };
                StreamReader reader = new StreamReader(Application.StartupPath + "\\" + inistring);
                while (reader.Peek() >= 0)
                {
                    string line = reader.ReadLine();
                    iniparts = line.Split('=');
                }
                reader.Close();
                // Only the last line survives the loop; a line without '=' throws here and ends
                // the program with an error.
                inistring = iniparts[1];
                iniparts = inistring.Split(',');
                // Arguments stop at the second comma; with no comma, this throws.
                Process.Start(Application.StartupPath + "\\" + iniparts[0], iniparts[1]);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.Message);
                Environment.ExitCode = 1;
            }

        }

    }

}
