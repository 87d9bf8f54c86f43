using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace MyControlsNew
{
    /// <summary>
    /// 运行时上下文，供一般类使用。
    /// </summary>
    public interface IRuntimeContext
    {
        /// <summary>
        /// 当前页面。
        /// </summary>
        BasePage Page { set; }
}
}
