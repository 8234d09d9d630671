/*
 * Keeps an in-memory copy of the SQLite usuarios table and writes single-user changes back to it.
 * Open, which needs Server set first, fills a DataSet through one shared adapter and mirrors each
 * row into two USUARIO lists. Update edits the matching DataRow, lets the adapter run the command
 * for its state, then resynchronizes both lists. Every member is static, so all requests share
 * this state.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Web;
using System.Windows.Forms;
using WebApplication.DTO;

namespace WebApplication
{
    public static class DbManager
    {
        /// <summary>
        /// The {0} placeholder is replaced by the mapped file path in Open.
        /// </summary>
        private static String _strConn = "Data Source={0}";
        //Usuários
        private static List<USUARIO> _usuarios;
        /// <summary>
        /// Holds the same USUARIO objects as _usuarios; Update consults this list, not the one
        /// handed out by Usuarios, to decide between insert and update.
        /// </summary>
        private static List<USUARIO> _usuariosAux;
        private static DataSet _dsUsuarios;
        //Usuários
        private static SQLiteDataAdapter _daUsuarios;

        //Setar a propriedade "Server" no método chamado a partir do Global.asax
        public static HttpServerUtility Server { get; set; }

        public static bool Open()
        {
            string caminhoBanco = Server.MapPath(@"db/database.db");
            if (File.Exists(caminhoBanco))
            {
                _strConn = String.Format(_strConn, caminhoBanco);

                _dsUsuarios = new DataSet();
                _usuarios = new List<USUARIO>();
                _usuariosAux = new List<USUARIO>();

                _daUsuarios = new SQLiteDataAdapter("select id_usu,nome,fone,celular,email,login,senha,strftime('%d/%m/%Y %H:%M:%S',data_cadastro) AS data_cadastro from usuarios", _strConn);
                // AddWithKey loads id_usu as the table's primary key, which Rows.Find in Update
                // depends on.
                _daUsuarios.MissingSchemaAction = System.Data.MissingSchemaAction.AddWithKey;
                _daUsuarios.Fill(_dsUsuarios);
                foreach (DataRowView row in _dsUsuarios.Tables[0].DefaultView)
                {

                    USUARIO usu = new USUARIO();
                    usu.id_usu = row.Row.ItemArray[0].ToInt();
                    usu.nome = row.Row.ItemArray[1].ToString();
                    usu.fone = row.Row.ItemArray[2].ToString();
                    usu.celular = row.Row.ItemArray[3].ToString();
                    usu.email = row.Row.ItemArray[4].ToString();
                    usu.login = row.Row.ItemArray[5].ToString();
                    usu.senha = row.Row.ItemArray[6].ToString();
                    _usuarios.Add(usu);
                    _usuariosAux.Add(usu);
                }
            }
            else
            {
                MessageBox.Show("Não");
            }
            return true;
        }

        public static List<USUARIO> Usuarios()
        {
            return _usuarios;
        }

        public static bool Update(this USUARIO usu, Utils.Acao acao)
        {
            try
            {
                //Comandos
                string queryUpdate = "update usuarios SET nome = @nome,fone = @fone,celular = @celular ,email = @email,login = @login,senha = @senha where id_usu = @id_usu";
                string queryInsert = "insert into usuarios (nome,fone,celular,email,login,senha) values (@nome,@fone,@celular,@email,@login,@senha); select last_insert_rowid() as id_usu";
                string queryDelete = "delete from usuarios where id_usu = @id_usu";

                //Determinação do modo
                DataRow linha = _dsUsuarios.Tables[0].Rows.Find(usu.id_usu) ?? _dsUsuarios.Tables[0].Rows.Add(usu.id_usu);
                linha.AcceptChanges();
                if (_usuariosAux.Any(u => u.id_usu == usu.id_usu))
                    if (acao == Utils.Acao.InsertOuUpdate)
                    {
                        _daUsuarios.UpdateCommand = CriarComando(queryUpdate, usu);
                        linha.SetModified();
                    }
                    else
                    {
                        _daUsuarios.DeleteCommand = CriarComando(queryDelete, usu);
                        linha.Delete();
                    }
                else
                {
                    if (acao == Utils.Acao.InsertOuUpdate)
                    {
                        _daUsuarios.InsertCommand = CriarComando(queryInsert, usu);
                        // Copies the last_insert_rowid() result onto the row, so a new user sent
                        // with id 0 ends up with the generated id, say 5.
                        _daUsuarios.InsertCommand.UpdatedRowSource = UpdateRowSource.FirstReturnedRecord;
                        linha.SetAdded();
                    }
                }
                    

                //Execução dos comendos
                _daUsuarios.Update(_dsUsuarios);

                //Atualização das listas
                _usuarios.RemoveAll(u => u.id_usu == usu.id_usu);
                // Both lists drop the old entry and, for InsertOuUpdate, get the same object back
                // with the id read from the row; a deleted user ends up in neither list.
                _usuariosAux.RemoveAll(u => u.id_usu == usu.id_usu);
                if (acao == Utils.Acao.InsertOuUpdate)
                {
                    usu.id_usu = linha["id_usu"].ToInt();
                    _usuarios.Add(usu);
                    _usuariosAux.Add(usu);
                }
                return true;
            }
            catch (System.Exception)
            {                
                // Returns the whole DataSet to its last accepted state so a failed call leaves no
                // pending row behind.
                _dsUsuarios.RejectChanges();
                return false;
            }
        }

        private static SQLiteCommand CriarComando(string query, USUARIO usu)
        {
            SQLiteCommand cmd = new SQLiteCommand(query, _daUsuarios.SelectCommand.Connection);
            AdicionarParametro(cmd, "@id_usu", usu.id_usu);
            AdicionarParametro(cmd, "@nome", usu.nome);
            AdicionarParametro(cmd, "@fone", usu.fone);
            AdicionarParametro(cmd, "@celular", usu.celular);
            AdicionarParametro(cmd, "@email", usu.email);
            AdicionarParametro(cmd, "@login", usu.login);
            AdicionarParametro(cmd, "@senha", usu.senha);
            return cmd;
        }

        private static void AdicionarParametro(SQLiteCommand cmd, string nome, object valor)
        {
            // Only placeholders present in the query get a parameter; the delete command, for
            // instance, receives just @id_usu and the insert none for @id_usu.
            if (cmd.CommandText.Contains(nome))
                cmd.Parameters.AddWithValue(nome, valor);
        }
    }
}
