/*
 * Tests DbManager and USUARIO.Update on db/database.db under the test output folder, with
 * DbManager set up once by the static constructor, as Global.asax does. Sql opens its own
 * connection to the same file, so the tests can seed, inspect or break the table beside DbManager.
 * All tests share that file, so rows and schema changes persist between them.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Hosting;
using WebApplication;
using WebApplication.DTO;
using Xunit;

// DbManager as Global.asax starts it, on the test's copy of db/database.db.
public class DbManagerTests
{
    /// <summary>
    /// MapPath trims leading slashes and resolves app-relative paths against the test assembly's
    /// base directory, so db/database.db maps into the output folder.
    /// </summary>
    class Requisicao : SimpleWorkerRequest
    {
        public Requisicao() : base("", "", null) { }
        public override string MapPath(string caminho) => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, caminho.TrimStart('/'));
    }

    static DbManagerTests()
    {
        AppDomain.CurrentDomain.SetData(".appVPath", "/");
        DbManager.Server = new HttpContext(new Requisicao()).Server;
        DbManager.Open();
    }

    static object Sql(string comando)
    {
        using (var conexao = new SQLiteConnection("Data Source=" + DbManager.Server.MapPath("db/database.db")))
        {
            conexao.Open();
            return new SQLiteCommand(comando, conexao).ExecuteScalar();
        }
    }

    [Fact]
    public void OpenListaOsUsuarios()
    {
        Sql("insert into usuarios (nome, login) values ('Ana', 'ana')");
        Assert.True(DbManager.Open());
        Assert.Equal("Ana", DbManager.Usuarios().Single(u => u.login == "ana").nome);
    }

    [Fact]
    public void UpdateInsereAlteraEExclui()
    {
        var bia = new USUARIO { nome = "Bia", login = "bia", senha = "x" };
        Assert.True(bia.Update(Utils.Acao.InsertOuUpdate));
        Assert.Contains(bia, DbManager.Usuarios());
        bia.fone = "3333-4444";
        Assert.True(bia.Update(Utils.Acao.InsertOuUpdate));
        // group_concat over every bia row checks both things at once: an updated single row gives
        // 3333-4444, while a duplicate row would give a comma-joined string.
        Assert.Equal("3333-4444", Sql("select group_concat(ifnull(fone, '-')) from usuarios where login = 'bia'"));
        Assert.True(bia.Update(Utils.Acao.Delete));
        Assert.DoesNotContain(bia, DbManager.Usuarios());
        // Inserting again after the delete must leave exactly one bia row.
        Assert.True(bia.Update(Utils.Acao.InsertOuUpdate));
        Assert.Equal(1L, Sql("select count(*) from usuarios where login = 'bia'"));
    }

    [Fact]
    public void UpdateRetornaFalseQuandoOComandoFalha()
    {
        // Renaming the table makes Update's command fail; finally renames it back so later tests
        // still find usuarios.
        Sql("alter table usuarios rename to outra");
        try
        {
            Assert.False(new USUARIO { nome = "Caio" }.Update(Utils.Acao.InsertOuUpdate));
        }
        finally
        {
            Sql("alter table outra rename to usuarios");
        }
    }
}
