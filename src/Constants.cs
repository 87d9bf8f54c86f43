/*
 * Supplies a fixed page size of 10 and the site-relative paths of three login pages and a message
 * page; the paths are static fields rather than constants, so any code can reassign them.
 */
using System.Web;

namespace MyControlsNew
{
    /// <summary>
    /// 系统参数约定类。
    /// </summary>
    public class Constants
    {
        /// <summary>
        /// 每页显示记录数。
        /// </summary>
        public static int PageSize
        {
            // Pager falls back to this when its own PageSize is unset or not positive.
            get { return 10; }
        }

        /// <summary>
        /// 会员未登录时跳转的页面。
        /// </summary>
        public static string URL_USR_LOGIN = "/MemberLogOn.aspx";

        /// <summary>
        /// 未登录时跳转的页面。
        /// </summary>
        public static string URL_SOLSAREX_USR_LOGIN = "/LoginAndRegister.aspx";

        /// <summary>
        /// 后台管理登陆地址。
        /// </summary>
        public static string URL_MANAGE_USR_LOGIN = "/Login.aspx";

        /// <summary>
        /// 错误信息页面。
        /// </summary>
        public static string URL_ERROR = "/Message.aspx";


    }
}
