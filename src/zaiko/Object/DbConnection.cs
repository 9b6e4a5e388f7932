/*
 * Wraps one ADO.NET connection built from the "zaiko" connection-string entry, using that entry's
 * provider name to pick the factory, and opens it as soon as it is constructed. Callers run raw
 * SQL text through getDataTable or executeQuery and then call close. Both methods catch every
 * exception, print the SQL and the error to the console, and report failure through their return
 * value instead of throwing.
 */
namespace zaiko.Object
{
    using System;
    using System.Configuration;
    using System.Data;
    using System.Data.Common;

    /// <summary>
    /// DB接続（設定ファイルの接続文字列「zaiko」を使う）
    /// </summary>
    public class DbConnection
    {
        /// <summary>
        /// Provider-neutral connection created by the factory; it stays open from construction
        /// until close is called.
        /// </summary>
        private System.Data.Common.DbConnection connection;

        /// <summary>
        /// 接続を作成して開く
        /// </summary>
        public DbConnection()
        {
            ConnectionStringSettings setting = ConfigurationManager.ConnectionStrings["zaiko"];
            this.connection = DbProviderFactories.GetFactory(setting.ProviderName).CreateConnection();
            this.connection.ConnectionString = setting.ConnectionString;
            this.open();
        }

        public void open()
        {
            this.connection.Open();
        }

        public void close()
        {
            this.connection.Close();
        }

        /// <summary>
        /// 検索結果を取得する（失敗時は null）
        /// </summary>
        /// <param name="sql">SELECT 文</param>
        public DataTable getDataTable(string sql)
        {
            try
            {
                DbCommand command = this.connection.CreateCommand();
                command.CommandText = sql;
                DataTable table = new DataTable();
                // The reader is disposed before the method returns, but Load has already copied
                // every row into the table, so the table stays usable afterwards.
                using (DbDataReader reader = command.ExecuteReader())
                {
                    table.Load(reader);
                }
                return table;
            }
            catch (Exception ex)
            {
                Console.WriteLine(sql + "\n" + ex);
                return null;
            }
        }

        /// <summary>
        /// 更新系 SQL を実行する（失敗時は -1）
        /// </summary>
        /// <param name="sql">INSERT/UPDATE/DELETE 文</param>
        public int executeQuery(string sql)
        {
            try
            {
                DbCommand command = this.connection.CreateCommand();
                command.CommandText = sql;
                return command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Console.WriteLine(sql + "\n" + ex);
                return -1;
            }
        }
    }
}
