/*
 * Ends the process behind an Excel Application instance, found through the thread-owner lookup on
 * its main window handle.
 */
using System;
using System.Runtime.InteropServices; 
using System.Windows.Forms;
namespace CheckUpBF
{
    public class PublicMethod
    {
        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        public static extern int GetWindowThreadProcessId(IntPtr hwnd,out int ID);
        public static void Kill(Microsoft.Office.Interop.Excel.Application excel)
        {
            // Hwnd is an int, so it is wrapped as a handle for the Win32 call.
            IntPtr t = new IntPtr(excel.Hwnd); 
            int k = 0;
            GetWindowThreadProcessId(t, out k);  
           System.Diagnostics.Process p = System.Diagnostics.Process.GetProcessById(k);   
           p.Kill();  
        }
    }
}
