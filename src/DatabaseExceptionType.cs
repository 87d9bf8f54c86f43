namespace MyControlsNew
{
    /// <summary>
    /// 数据库错误类型。
    /// </summary>
    public enum DatabaseExceptionType
    {
        /// <summary>
        /// 错误设置。
        /// </summary>
        Wrong
    }

}
