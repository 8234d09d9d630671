<%@ Page Language="C#" CodeBehind="Index.aspx.cs" Inherits="WebApplication.Index" %>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>Diagrama V</title>
</head>
<body>
    <form id="frmMain" runat="server">
        <p><label>Filosofia<br /><asp:TextBox ID="tbxFilosofia" runat="server" OnTextChanged="tbx_OnTextChanged" /></label></p>
        <p><label>Questões Básicas<br /><asp:TextBox ID="tbxQuestoesBasicas" runat="server" OnTextChanged="tbx_OnTextChanged" /></label></p>
        <p><label>Asserções de Valor<br /><asp:TextBox ID="tbxAssercoesDeValor" runat="server" OnTextChanged="tbx_OnTextChanged" /></label></p>
        <p><label>Teoria<br /><asp:TextBox ID="tbxTeoria" runat="server" OnTextChanged="tbx_OnTextChanged" /></label></p>
        <p><label>Asserções de Conhecimento<br /><asp:TextBox ID="tbxAssercoesDeConhecimento" runat="server" OnTextChanged="tbx_OnTextChanged" /></label></p>
        <p><label>Princípios<br /><asp:TextBox ID="tbxPrincipios" runat="server" OnTextChanged="tbx_OnTextChanged" /></label></p>
        <p><label>Transformações<br /><asp:TextBox ID="tbxTransformacoes" runat="server" OnTextChanged="tbx_OnTextChanged" /></label></p>
        <p><label>Sistemas Conceituais<br /><asp:TextBox ID="tbxSistemasConceituais" runat="server" OnTextChanged="tbx_OnTextChanged" /></label></p>
        <p><label>Registros<br /><asp:TextBox ID="tbxRegistros" runat="server" OnTextChanged="tbx_OnTextChanged" /></label></p>
        <p><label>Conceitos<br /><asp:TextBox ID="tbxConceitos" runat="server" OnTextChanged="tbx_OnTextChanged" /></label></p>
        <p><label>Eventos<br /><asp:TextBox ID="tbxEventos" runat="server" OnTextChanged="tbx_OnTextChanged" /></label></p>
        <p>
            <asp:LinkButton ID="btnSalvar" runat="server" Text="Salvar" OnClick="btnSalvar_OnClick" />
            <asp:LinkButton ID="btnExportarPDF" runat="server" Text="Exportar PDF" OnClick="btnExportarPDF_OnClick" />
        </p>
        <asp:ListBox ID="ltbProjetos" runat="server" />
    </form>
</body>
</html>
