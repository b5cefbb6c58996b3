using System;
using Microsoft.Win32;
using System.Windows.Forms;

namespace JSCheck
{
    class Program
    {
        static void Main(string[] args)
        {
            bool jsinstalled = false;
            var jsregistry = Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\Microsoft Visual J# 2.0 Redistributable Package", "VersionMajor", false);
            if (jsregistry != null)
            {
                jsinstalled = true;
            }
            
            if (!jsinstalled)
            {
                try
                {
                    System.Diagnostics.Process.Start(System.IO.Path.Combine(Application.StartupPath, @"vjredist.exe"));
                }
                catch (Exception ex)
                {
                    using (System.IO.StreamWriter writer = new System.IO.StreamWriter("jslog.txt", true))
                    {
                        writer.WriteLine(ex.Message);
                    }
                    throw ex;
                }
            }
        }
    }
}
