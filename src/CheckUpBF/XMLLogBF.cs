using System;
using System.IO;
using System.Xml;
using System.Windows.Forms;

namespace CheckUpBF
{
    /// <summary>
    /// Start-up log kept as an XML file beside the program: each Insert appends one timed entry.
    /// </summary>
    public class XMLLogBF
    {
        public void Insert(string content)
        {
            string path = Path.Combine(Application.StartupPath, "Log.xml");
            XmlDocument doc = new XmlDocument();
            if (File.Exists(path)) doc.Load(path);
            else doc.AppendChild(doc.CreateElement("logs"));
            XmlElement log = doc.CreateElement("log");
            log.SetAttribute("time", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            log.InnerText = content;
            doc.DocumentElement.AppendChild(log);
            doc.Save(path);
        }
    }
}
