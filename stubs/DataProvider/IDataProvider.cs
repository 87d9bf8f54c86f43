// Stand-in for the maker's DataProvider library: the data access a BasePage drives around a click.
namespace DataProvider
{
    /// <summary>
    /// 数据访问接口。
    /// </summary>
    public interface IDataProvider
    {
        /// <summary>
        /// 开始事务。
        /// </summary>
        void BeginTransaction();

        /// <summary>
        /// 提交事务。
        /// </summary>
        void CommitTransaction();

        /// <summary>
        /// 回滚事务。
        /// </summary>
        void AbortTransaction();

        /// <summary>
        /// 释放连接。
        /// </summary>
        void DisposeObject();
    }
}
