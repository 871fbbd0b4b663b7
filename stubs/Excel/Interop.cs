// Stand-in for Microsoft.Office.Interop.Excel, the interop name of the Excel automation library: its
// Application is the one of namespace Excel (Excel.cs), with the window handle a caller reads.
namespace Microsoft.Office.Interop.Excel
{
    public class Application : global::Excel.Application
    {
        // The stand-in opens no Excel window, so it has no window handle.
        public int Hwnd { get { return 0; } }
    }
}
