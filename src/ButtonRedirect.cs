/*
 * A button that never posts back. At pre-render it writes an onclick handler that passes Url to
 * the client function redirectTo_ and then returns false, so the browser runs the script instead
 * of submitting the form. Url, AppendQuotationMark and the cached LastUrl are kept in ViewState,
 * so they survive postbacks.
 */
using System;
using System.Web.UI.WebControls;
using System.Web;

namespace MyControlsNew
{
    /// <summary>
    /// 跳转按钮，可切换引号参数
    /// </summary>
    public class ButtonRedirect : Button
    {
        /// <summary>
        /// 构造
        /// </summary>
        public ButtonRedirect()
            : base()
        {
            // Sets the default style class in the constructor, so a page can still replace it
            // afterwards.
            this.CssClass = "btn";
        }

        /// <summary>
        /// url参数
        /// </summary>
        public string Url
        {
            get
            {
                string url = this.ViewState["Url"] as string;
                // An unset Url reads as empty, and OnPreRender treats empty as "no redirect".
                return (url == null) ? string.Empty : url;
            }
            set
            {
                this.ViewState["Url"] = value;
            }
        }

        /// <summary>
        /// 引号参切换
        /// </summary>
        public bool AppendQuotationMark
        {
            get
            {
                object obj = this.ViewState["AppendQuotationMark"];
                if (obj != null)
                {
                    return (bool)obj;
                }
                // Unset means quoted: Url is written as a script string literal unless this is set
                // to false.
                return true;
            }
            set
            {
                this.ViewState["AppendQuotationMark"] = value;
            }
        }

        /// <summary>
        ///返回上一页的Url
        /// </summary>
        public string LastUrl
        {
            get
            {
                string url = this.ViewState["LastUrl"] as string;
                Uri referrer = this.Page.Request.UrlReferrer;
                // The cache is refreshed whenever the request has a referrer that differs from the
                // cached value. Without a referrer, the old cached value is kept, and null is
                // returned if nothing was ever cached.
                if (referrer != null && (string.IsNullOrEmpty(url) || !url.Equals(referrer.AbsoluteUri)))
                {
                    url = referrer.AbsoluteUri;
                    this.ViewState["LastUrl"] = url;
                }
                return url;
            }
        }

        /// <summary>
        /// 预显示
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPreRender(EventArgs e)
        {
            string script = string.Empty;
            string quotationMark = this.AppendQuotationMark ? "'" : string.Empty;
            if (!string.IsNullOrEmpty(this.Url))
            {
                // Example: with Url a.aspx, the script is redirectTo_('a.aspx');. With
                // AppendQuotationMark false it is redirectTo_(a.aspx);, so Url is then inserted as
                // raw script.
                script = string.Format("redirectTo_({0}{1}{2});", quotationMark, this.Url, quotationMark);
            }
            // "return false;" is appended even when Url is empty, so a click is cancelled either
            // way.
            this.Attributes.Add(
                "onclick"
                , script
                + "return false;");

            base.OnPreRender(e);
        }
    }
}
