/*
 * A catalogue of validation and result messages. Each message is a pair of fields. The public
 * field holds the code passed to InternalExecuteResults.AddError or AddException. The internal
 * field, named exactly like that code value, holds the text template, and its {n} placeholders are
 * filled in order from the arguments given with the code.
 */
using DataProvider;

namespace MyControlsNew
{
    /// <summary>
    /// 验证、异常编号
    /// </summary>
    public class MsgType
    {
        /* Error 编号 */
        public static string E1001 = "E_1001";
        /// <summary>
        /// {0} receives a field label; CheckBoxList and TextBoxBase pass their Label here when
        /// required input is empty.
        /// </summary>
        internal static string E_1001 = "{0}是必须输入项";

        public static string E1002 = "E_1002";
        /// <summary>
        /// Takes three arguments: the label, the exact length and the kind of value.
        /// </summary>
        internal static string E_1002 = "{0}的输入错误。其格式必须是{1}位的{2}";

        public static string E1003 = "E_1003";
        internal static string E_1003 = "{0}的输入错误。其格式必须是小于{1}位的{2}";

        public static string E1004 = "E_1004";
        /// <summary>
        /// Takes four arguments: the label, the lower length, the upper length and the kind of
        /// value.
        /// </summary>
        internal static string E_1004 = "{0}的输入错误。其格式必须是大于{1}位且小于{2}位的{3}";

        public static string E1005 = "E_1005";
        /// <summary>
        /// TextBoxNormal uses this generic code, with only Label, for the Url, Mail, ChineseChars,
        /// phone, mobile, postal-code and Custom checks.
        /// </summary>
        internal static string E_1005 = "{0}的输入错误";

        public static string E1006 = "E_1006";
        /// <summary>
        /// TextBoxBase passes Label and MaxLength, for example Name and 20. The limit is compared
        /// with the UTF-8 byte count of the text, not its character count.
        /// </summary>
        internal static string E_1006 = "{0}超过了允许输入的最大长度（{1}位）";

        public static string E1007 = "E_1007";
        internal static string E_1007 = "{0}不能大于{1}";

        public static string E1010 = "E_1010";
        /// <summary>
        /// E1010 to E1018 are chosen by TextBoxNormal according to ValidDataType, and each receives
        /// only Label as {0}.
        /// </summary>
        internal static string E_1010 = "{0}必须为整数";

        public static string E1011 = "E_1011";
        internal static string E_1011 = "{0}必须为大于0的整数";

        public static string E1012 = "E_1012";
        internal static string E_1012 = "{0}必须为不小于0的整数";

        public static string E1013 = "E_1013";
        internal static string E_1013 = "{0}必须为数字";

        public static string E1014 = "E_1014";
        internal static string E_1014 = "{0}必须为大于0的数字";

        public static string E1015 = "E_1015";
        internal static string E_1015 = "{0}必须为不小于0的数字";

        public static string E1016 = "E_1016";
        internal static string E_1016 = "{0}只能输入英文字符";

        public static string E1017 = "E_1017";
        internal static string E_1017 = "{0}只能输入英文字符和数字";

        public static string E1018 = "E_1018";
        internal static string E_1018 = "{0}只能输入英文字符、数字和下划线";

        public static string E1020 = "E_1020";
        internal static string E_1020 = "请输入合法的字符串";

        public static string E1021 = "E_1021";
        internal static string E_1021 = "{0}已存在";

        public static string E1101 = "E_1101";
        internal static string E_1101 = "增加{0}失败";

        public static string E1102 = "E_1102";
        internal static string E_1102 = "更新{0}失败";

        public static string E1103 = "E_1103";
        internal static string E_1103 = "删除{0}失败";

        public static string E1104 = "E_1104";
        internal static string E_1104 = "操作异常";

        public static string E1106 = "E_1106";
        internal static string E_1106 = "其他用户正在排他占用数据表，暂时无法更新。点击\"OK\"再次尝试，点击\"取消\"稍后再试";

        public static string E1107 = "E_1107";
        /// <summary>
        /// The Normal buttons use this code for exceptions thrown by Click handlers; {0} receives
        /// the exception's full text.
        /// </summary>
        internal static string E_1107 = "操作异常。异常信息为：{0}";

        public static string E1108 = "E_1108";
        internal static string E_1108 = "操作成功";

        public static string E1109 = "E_1109";
        internal static string E_1109 = "操作失败";

        public static string E1201 = "E_1201";
        internal static string E_1201 = "用户名或密码错误";

        public static string E1202 = "E_1202";
        internal static string E_1202 = "此用户不能登录，请与系统管理员联系";

        public static string E1203 = "E_1203";
        internal static string E_1203 = "对不起，您没有权限访问本页面";

        public static string E1301 = "E_1301";
        internal static string E_1301 = "地区 {0} 不存在，请确认";

        public static string E1302 = "E_1302";
        internal static string E_1302 = "操作失败，请检查数据";

        public static string E1303 = "E_1303";
        internal static string E_1303 = "EXCEL 导入成功";

        public static string E1304 = "E_1304";
        internal static string E_1304 = "结算扣率必须输入";

        public static string E1305 = "E_1305";
        internal static string E_1305 = "商品 {0} 的库存属性为空,审核失败!";

        public static string E1306 = "E_1306";
        internal static string E_1306 = "商品 {0} 的商品分类为空,审核失败!";

        public static string E1307 = "E_1307";
        internal static string E_1307 = "商品 {0} 的销售部门为空,审核失败!";

        public static string E1308 = "E_1308";
        internal static string E_1308 = "商品编码 {0} 有误";

        public static string E1309 = "E_1309";
        internal static string E_1309 = "商品库存属性 {0} 已存在";

        public static string E1401 = "E_1401";
        internal static string E_1401 = "请选择结款方式";

        public static string E2001 = "E_2001";
        /// <summary>
        /// A pass-through template: the whole message is supplied as its single argument.
        /// </summary>
        internal static string E_2001 = "{0}";
    }
}
