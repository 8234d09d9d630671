/*
 * Code-behind for the diagram editing page. Each text box's TextChanged event copies its text into
 * the session's Diagrama, chosen by the sender's control ID, so the diagram builds up across
 * postbacks; the export button renders that object through Report1.rdlc as a PDF download. The
 * save button only records a page marker in ViewState.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using Microsoft.Reporting.WinForms;
using WebApplication.DTO;

namespace WebApplication
{
    public class Index : System.Web.UI.Page
    {
        /// <summary>
        /// Protected fields are bound by ASP.NET to the markup controls with the same IDs.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlForm frmMain;
        protected LinkButton btnSalvar;
        protected LinkButton btnExportarPDF;
        protected ListBox ltbProjetos;

        protected TextBox tbxFilosofia;
        protected TextBox tbxQuestoesBasicas;
        protected TextBox tbxAssercoesDeValor;
        protected TextBox tbxTeoria;
        protected TextBox tbxAssercoesDeConhecimento;
        protected TextBox tbxPrincipios;
        protected TextBox tbxTransformacoes;
        protected TextBox tbxSistemasConceituais;
        protected TextBox tbxRegistros;
        protected TextBox tbxConceitos;
        protected TextBox tbxEventos;


        protected void Page_Load(object sender, EventArgs e)
        {
        }
        protected void btnSalvar_OnClick(object sender, EventArgs e)
        {
            ViewState["PAGINA_ATUAL"] = "diagrama";
        }

        protected void tbx_OnTextChanged(object sender, EventArgs e)
        {
            // One handler serves the text boxes; the cast throws InvalidCastException if it is
            // wired to a non-TextBox control.
            TextBox cntrl = (TextBox)sender;
            switch (cntrl.ID)
            {
                case "tbxFilosofia":
                    Utils.DiagramaAtual.Filosofia = cntrl.Text;
                    break;

                case "tbxQuestoesBasicas":
                    Utils.DiagramaAtual.QuestoesBasicas = cntrl.Text;
                    break;
                case "tbxAssercoesDeValor":
                    Utils.DiagramaAtual.AssercoesDeValor = cntrl.Text;
                    break;
                case "tbxTeoria":
                    Utils.DiagramaAtual.Teoria = cntrl.Text;
                    break;

                case "tbxAssercoesDeConhecimento":
                    Utils.DiagramaAtual.AssercoesDeConhecimento = cntrl.Text;
                    break;
                case "tbxPrincipios":
                    Utils.DiagramaAtual.Principios = cntrl.Text;
                    break;
                case "tbxTransformacoes":
                    Utils.DiagramaAtual.Tranformacoes = cntrl.Text;
                    break;

                case "tbxSistemasConceituais":
                    Utils.DiagramaAtual.SistemasConceituais = cntrl.Text;
                    break;
                case "tbxRegistros":
                    Utils.DiagramaAtual.Registros = cntrl.Text;
                    break;
                case "tbxConceitos":
                    Utils.DiagramaAtual.Conceitos = cntrl.Text;
                    break;

                case "tbxEventos":
                    Utils.DiagramaAtual.Eventos = cntrl.Text;
                    break;
                // IDs not listed are ignored, so a new box needs its own case here and a property
                // on Diagrama.
                default:
                    break;
            }
        }

        protected void btnExportarPDF_OnClick(object sender, EventArgs e)
        {
            LocalReport localReport = new LocalReport();
            // The report reads a collection, so the single session diagram is wrapped in a
            // one-item list.
            List<Diagrama> lstDiagramas = new List<Diagrama>();
            lstDiagramas.Add(Utils.DiagramaAtual);

            // The name Diagrama must match the dataset name declared in Report1.rdlc, or rendering
            // fails.
            localReport.DataSources.Add(new ReportDataSource("Diagrama", lstDiagramas));
            localReport.ReportPath = Server.MapPath("Report1.rdlc");
            localReport.EnableExternalImages = true;
            Byte[] mybytes = localReport.Render("pdf");
            // RelatorioDownload ends the response, so nothing after this line on the page runs.
            Response.RelatorioDownload(mybytes, "Relatorio", "pdf");
        }
    }
}
