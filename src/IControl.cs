using System.Web.UI;

namespace MyControlsNew
{
    /// <summary>
    /// 控件接口。
    /// </summary>
    public interface IControl
    {
        /// <summary>
        /// 标签。
        /// </summary>
        string Label { get; set; }

        /// <summary>
        /// 备注。
        /// </summary>
        string Comment { get; set; }

        /// <summary>
        /// 必填。
        /// </summary>
        bool IsRequired { get; set; }

        /// <summary>
        /// 是否可用。
        /// </summary>
        bool Enabled { get; set; }

        /// <summary>
        /// 所在页面。
        /// </summary>
        BasePage BasePage { get; }

        /// <summary>
        /// 验证输入。
        /// </summary>
        /// <returns>验证是否通过。</returns>
        bool CheckInput();
    }
}
