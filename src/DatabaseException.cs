/*
 * An exception for failed database operations. Besides the message it keeps the failing command
 * and a category, and ToString formats all of them as an HTML fragment for display on a page.
 */
using System;
using System.Data;

namespace MyControlsNew
{
    /// <summary>
    /// データベース実行過程中に発生した操作違反をスローする。
    /// </summary>
    public class DatabaseException : ApplicationException
    {
        /// <summary>
        /// コンストラクター
        /// </summary>
        /// <param name="message"></param>
        /// <param name="comm"></param>
        /// <param name="type"></param>
        public DatabaseException(string message, IDbCommand comm, DatabaseExceptionType type)
            : base(message)
        {
            this._type = type;
            this._dbCommand = comm;
        }
        /// <summary>
        /// コンストラクター
        /// </summary>
        /// <param name="msg"></param>
        public DatabaseException(string msg)
            : this(msg, null, DatabaseExceptionType.Wrong)
        {
        }
      
        /// <summary>
        /// ToStringをオーバライドしてメッセージを表示する
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Used as the {4} separator, so every field ends with an HTML line break rather than a
            // newline.
            string br = "<br/>";

            string log = "发生了数据库操作异常。详细信息如下：{4}操作的SQL - {0}{4}异常信息 - {1}{4}异常类型 - {2}{4}发生场所 - {3}{4}"
                ;
            // A null command gives an empty SQL field instead of throwing. StackTrace stays null
            // until the exception has been thrown, and a null argument is formatted as empty.
            return string.Format(log, 
                    this._dbCommand == null ? string.Empty : this._dbCommand.CommandText,
                    this.Message,
                    GetDatabaseExceptionType(this._type),
                    this.StackTrace, br);
        }

        private string GetDatabaseExceptionType(DatabaseExceptionType t)
        {
            switch (t)
            {
                case DatabaseExceptionType.Wrong:
                    return "数据库操作错误";
                default:
                    // Unmapped categories render as an HTML non-breaking space, so the field never
                    // collapses.
                    return "&nbsp;";
            }
        }
        #region 数据项
        /// <summary>
        /// 例外类型
        /// </summary>
        private DatabaseExceptionType _type;
        /// <summary>
        /// 导致例外的数据库操作命令
        /// </summary>
        private IDbCommand _dbCommand;  
        #endregion
    }
}
