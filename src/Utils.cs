/*
 * Shared helpers: a session-scoped current diagram, the insert-or-delete switch DbManager.Update
 * takes, a lenient int conversion, and a PDF download writer for HttpResponse.
 */
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using Microsoft.Reporting.WinForms;
using WebApplication.DTO;

namespace WebApplication
{
    public static class Utils
    {
        private const string ChaveDiagramaAtual = "DIAGRAMA_ATUAL";
        public static Diagrama DiagramaAtual
        {
            get
            {
                // Needs an active request with session state; a fresh Diagrama is stored on first
                // read so later edits persist.
                HttpSessionState sessao = HttpContext.Current.Session;
                Diagrama diagrama = sessao[ChaveDiagramaAtual] as Diagrama;
                if (diagrama == null)
                {
                    diagrama = new Diagrama();
                    sessao[ChaveDiagramaAtual] = diagrama;
                }
                return diagrama;
            }
            set { HttpContext.Current.Session[ChaveDiagramaAtual] = value; }
        }

        public enum Acao
        {
            InsertOuUpdate = 0,
            Delete = 1
        }

        public static int ToInt(this object val)
        {
            // Parses the ToString text: 12 and "12" give 12, "abc" or "3.5" give 0; a null val
            // throws on ToString.
            return int.TryParse(val.ToString(), out int num) ? num : 0;
        }

        public static void RelatorioDownload(this HttpResponse Response, byte[] lBytes, string sFileName, string aTipoExporta = "PDF")
        {
            Response.Clear();
            Response.ContentType = "application/pdf";
            Response.AppendHeader("Content-Disposition", "attachment; filename=" + sFileName + ".pdf");
            Response.AddHeader("Content-Length", lBytes.Length.ToString());
            Response.Flush();
            Response.BinaryWrite(lBytes);
            // End stops further page processing after the bytes are sent.
            Response.End();
        }


    }
}
