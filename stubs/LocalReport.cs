// Stand-in for Microsoft's ReportViewer (Microsoft.Reporting.WinForms), which no registry here serves.
// Only the members the site calls. Render reads the RDLC at ReportPath and writes the values of its
// textboxes, in the report's order, as lines of Helvetica text (Latin-1) on one PDF page.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Microsoft.Reporting.WinForms
{
    /// <summary>
    /// Pairs each data source's name with its value, which Render matches against the RDLC's first
    /// DataSet name to print that list's first item.
    /// </summary>
    public class ReportDataSource
    {
        internal string Nome;
        internal object Valor;

        public ReportDataSource(string name, object dataSourceValue)
        {
            Nome = name;
            Valor = dataSourceValue;
        }
    }

    public class LocalReport
    {
        public List<ReportDataSource> DataSources { get; } = new List<ReportDataSource>();
        public string ReportPath { get; set; }
        public bool EnableExternalImages { get; set; }

        /// <summary>
        /// Microsoft's LocalReport renders in the format named, but this stub ignores format and
        /// always returns a PDF.
        /// </summary>
        public byte[] Render(string format)
        {
            XDocument rdlc = XDocument.Load(ReportPath);
            XNamespace ns = rdlc.Root.Name.Namespace;
            string dataSet = rdlc.Descendants(ns + "DataSet").First().Attribute("Name").Value;
            object item = ((IEnumerable)DataSources.First(d => d.Nome == dataSet).Valor).Cast<object>().FirstOrDefault();

            var texto = new StringBuilder("BT /F1 12 Tf 14 TL 50 800 Td");
            foreach (XElement valor in rdlc.Descendants(ns + "Body").Descendants(ns + "Value"))
            {
                Match campo = Regex.Match(valor.Value, @"^=Fields!(\w+)\.Value$");
                string linha = campo.Success ? item?.GetType().GetProperty(campo.Groups[1].Value).GetValue(item)?.ToString() : valor.Value;
                texto.Append(" T* (" + Regex.Replace(linha ?? "", @"[\\()]", @"\$0") + ") Tj");
            }
            texto.Append(" ET");

            Encoding latin1 = Encoding.GetEncoding("iso-8859-1");
            string[] objetos =
            {
                "<</Type/Catalog/Pages 2 0 R>>",
                "<</Type/Pages/Kids[3 0 R]/Count 1>>",
                "<</Type/Page/Parent 2 0 R/MediaBox[0 0 595 842]/Resources<</Font<</F1 4 0 R>>>>/Contents 5 0 R>>",
                "<</Type/Font/Subtype/Type1/BaseFont/Helvetica/Encoding/WinAnsiEncoding>>",
                "<</Length " + texto.Length + ">>stream\n" + texto + "\nendstream"
            };
            var pdf = new StringBuilder("%PDF-1.4\n");
            var xref = new StringBuilder();
            for (int i = 0; i < objetos.Length; i++)
            {
                xref.AppendFormat("{0:D10} 00000 n \n", pdf.Length);
                pdf.AppendFormat("{0} 0 obj\n{1}\nendobj\n", i + 1, objetos[i]);
            }
            pdf.AppendFormat("xref\n0 {0}\n0000000000 65535 f \n{1}trailer\n<</Size {0}/Root 1 0 R>>\nstartxref\n{2}\n%%EOF\n", objetos.Length + 1, xref, pdf.Length);
            return latin1.GetBytes(pdf.ToString());
        }
    }
}
