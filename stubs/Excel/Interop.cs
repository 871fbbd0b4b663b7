// Stand-in for Microsoft.Office.Interop.Excel, the interop name of the Excel automation library: the
// base of the Application of namespace Excel (Excel.cs), with the window handle a caller reads.
namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        // The stand-in opens no Excel window, so it has no window handle.
        public int Hwnd { get { return 0; } }
    }
}
