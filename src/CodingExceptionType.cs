/*
 * Names three coding exception kinds, Forget, Missing and Wrong; with no explicit values they are
 * 0, 1 and 2.
 */
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace MyControlsNew
{
    public enum CodingExceptionType
    {
        /// <summary>
        /// 未载入。
        /// </summary>
        Forget,

        /// <summary>
        /// 异常缺失。
        /// </summary>
        Missing,

        /// <summary>
        /// 错置。
        /// </summary>
        Wrong
    }

}
