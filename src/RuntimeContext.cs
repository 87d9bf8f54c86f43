using DataProvider;

namespace MyControlsNew
{
    /// <summary>
    /// RuntimeContext 的摘要说明
    /// </summary>
    class RuntimeContext : IRuntimeContext
    {
        /// <summary>
        /// 显示的BasePage对象
        /// </summary>
        private BasePage _page;

        /// <summary>
        /// 不参照情况下创建
        /// </summary>
        public RuntimeContext()
        {
        }

        /// <summary>
        /// 参照情况下创建的构造方法
        /// </summary>
        /// <param name="page">所属页面</param>
        public RuntimeContext(BasePage page)
        {
            this._page = page;
        }

        /// <summary>
        /// 所属页面
        /// </summary>
        public BasePage Page
        {
            set
            {
                this._page = value;
            }
        }
    }
}
