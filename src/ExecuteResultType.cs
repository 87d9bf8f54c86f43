using System;

namespace MyControlsNew
{
    /// <summary>
    /// 结果状态类型。
    /// </summary>
    public enum ExecuteResultType
    {
        /// <summary>
        /// 错误。
        /// </summary>
        Error,

        /// <summary>
        /// 警告。
        /// </summary>
        Warning,

        /// <summary>
        /// 提示。
        /// </summary>
        Info,

        /// <summary>
        /// 异常。
        /// </summary>
        Exception
    }
}
