// Stand-in for the maker's DataProvider library: an IDataProvider over an ADO.NET connection.
using System.Data;

namespace DataProvider
{
    /// <summary>
    /// 基于 ADO.NET 连接的数据访问。
    /// </summary>
    public class DbDataProvider : IDataProvider
    {
        private IDbConnection _connection;
        private IDbTransaction _transaction;

        public DbDataProvider(IDbConnection connection)
        {
            this._connection = connection;
        }

        /// <summary>
        /// 创建命令，事务开启时在事务中执行。
        /// </summary>
        public IDbCommand CreateCommand(string sql)
        {
            this.Open();
            IDbCommand command = this._connection.CreateCommand();
            command.CommandText = sql;
            command.Transaction = this._transaction;
            return command;
        }

        public void BeginTransaction()
        {
            this.Open();
            this._transaction = this._connection.BeginTransaction();
        }

        public void CommitTransaction()
        {
            this._transaction.Commit();
            this._transaction = null;
        }

        public void AbortTransaction()
        {
            this._transaction.Rollback();
            this._transaction = null;
        }

        /// <summary>
        /// 连接关闭时打开。
        /// </summary>
        private void Open()
        {
            if (this._connection.State == ConnectionState.Closed)
            {
                this._connection.Open();
            }
        }

        public void DisposeObject()
        {
            if (this._transaction != null)
            {
                this._transaction.Rollback();
                this._transaction = null;
            }
            this._connection.Close();
        }
    }
}
