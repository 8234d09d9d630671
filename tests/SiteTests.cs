/*
 * Drives the running site over HTTP: one test checks the form page, and the other saves three
 * fields and then exports them as a PDF. PostBack imitates a WebForms postback by copying the
 * page's hidden __ fields and naming the button in __EVENTTARGET. The PDF is read back as text
 * through the external pdftotext tool.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

// Against the site that test.sh starts with start.sh.
public class SiteTests
{
    static readonly string Url = "http://127.0.0.1:" + (Environment.GetEnvironmentVariable("PORT") ?? "8080") + "/Index.aspx";
    readonly HttpClient cliente = new HttpClient();

    HttpResponseMessage PostBack(string html, string botao, Dictionary<string, string> campos)
    {
        // Writes into the caller's dictionary, so on a second call the newest page's hidden values
        // overwrite the earlier ones; the regex only matches inputs whose name, id and value
        // appear in that order.
        foreach (Match oculto in Regex.Matches(html, "name=\"(__\\w+)\" id=\"\\w+\" value=\"([^\"]*)\""))
            campos[oculto.Groups[1].Value] = oculto.Groups[2].Value;
        campos["__EVENTTARGET"] = botao;
        return cliente.PostAsync(Url, new FormUrlEncodedContent(campos)).Result;
    }

    [Fact]
    public void PaginaMostraOFormularioComOsOnzeCampos()
    {
        string html = cliente.GetStringAsync(Url).Result;
        Assert.Contains("id=\"frmMain\"", html);
        Assert.Equal(11, Regex.Matches(html, "<input type=\"text\" name=\"tbx").Count);
        Assert.Contains("Asserções de Conhecimento", html);
    }

    [Fact]
    public void SalvarGuardaOsCamposEExportarPdfOsTraz()
    {
        var campos = new Dictionary<string, string> { ["tbxFilosofia"] = "Construtivismo (ação)", ["tbxTeoria"] = "Piaget", ["tbxEventos"] = "Reação química" };
        string html = PostBack(cliente.GetStringAsync(Url).Result, "btnSalvar", campos).Content.ReadAsStringAsync().Result;
        Assert.Contains("value=\"Construtivismo (ação)\"", html);

        HttpResponseMessage resposta = PostBack(html, "btnExportarPDF", campos);
        Assert.Equal("application/pdf", resposta.Content.Headers.ContentType.MediaType);
        string pdf = Path.GetTempFileName();
        File.WriteAllBytes(pdf, resposta.Content.ReadAsByteArrayAsync().Result);
        var pdftotext = Process.Start(new ProcessStartInfo("pdftotext", "-layout " + pdf + " -") { RedirectStandardOutput = true, UseShellExecute = false });
        string texto = pdftotext.StandardOutput.ReadToEnd();
        // Each label is followed by its value on the next line, and an empty field gives a blank
        // line, as after Questões Básicas and Asserções de Valor.
        Assert.Contains("Filosofia\nConstrutivismo (ação)\nQuestões Básicas\n\nAsserções de Valor\n\nTeoria\nPiaget\n", texto);
        Assert.Contains("Conceitos\n\nEventos\nReação química", texto);
    }
}
