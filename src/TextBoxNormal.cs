/*
 * A text box whose pattern check is chosen by ValidDataType. After the base CheckInput passes the
 * required and length checks, CheckDetail asks GetValidRegex for a regular expression and message
 * code that match the type. If Text does not match, it reports that code with Label to the page.
 * Custom applies the page-supplied ValidExpressionCustom, and Never, the value when unset, skips
 * the pattern check entirely.
 */
using System;
using System.ComponentModel;
using System.Web.UI;

using System.Text.RegularExpressions;

namespace MyControlsNew
{
    /// <summary>
    /// 文本框。非基础数据子文本框都继承自该类
    /// </summary>
    [ToolboxData("<{0}:TextBoxNormal runat=server></{0}:TextBoxNormal>"), DefaultProperty("Text")]
    public class TextBoxNormal : TextBoxBase
    {
        #region 属性
        /// <summary>
        /// 自定义正则式
        /// </summary>
        [DefaultValue("IntPostive"),
        Description("自定义正则式"),
        Category("Data"),
        Bindable(true),
        Browsable(true)]
        public string ValidExpressionCustom
        {
            get
            {
                // Read only when ValidDataType is Custom.
                return this.ViewState["ValidExpressionCustom"] == null ? "" : (string)this.ViewState["ValidExpressionCustom"];
            }
            set
            {
                this.ViewState["ValidExpressionCustom"] = value;
            }
        }
        /// <summary>
        /// 验证数据类型
        /// </summary>
        [DefaultValue("IntPostive"),
        Description("验证数据类型，默认为不验证"),
        Category("Data"),
        Bindable(true),
        Browsable(true)]
        public ValidDataType ValidDataType
        {
            get
            {
                // Unset reads as Never, so a plain TextBoxNormal performs no pattern check.
                return (this.ViewState["ValidDataType"] == null) ? ValidDataType.Never : (ValidDataType)(this.ViewState["ValidDataType"]);
            }
            set
            {
                this.ViewState["ValidDataType"] = value;
            }
        }

        /// <summary>
        /// 验证说明编号
        /// </summary>
        [DefaultValue("IntPostive"),
        Description("验证说明编号"),
        Category("Data"),
        Bindable(true),
        Browsable(true)]
        public string ResultCode
        {
            get
            {
                // Each non-Never case in GetValidRegex assigns this before it is read, so a value
                // set in markup is replaced whenever validation runs. The assigned code is also
                // saved in ViewState.
                return this.ViewState["ResultCode"] == null ? "" : (string)this.ViewState["ResultCode"];
            }
            set
            {
                this.ViewState["ResultCode"] = value;
            }
        }



        #endregion
        /// <summary>
        /// 检查具体项目有效性
        /// 非基础数据控件继承该类
        /// </summary>
        /// <returns></returns>
        protected internal override bool CheckDetail()
        {
            if (this.ValidDataType != ValidDataType.Never)
            {
                //验证不通过时
                if (!Regex.IsMatch(this.Text, GetValidRegex()))
                {
                    // GetValidRegex is evaluated as the IsMatch argument before this line, so
                    // ResultCode already holds the code for the current type.
                    this.BasePage.InternalExecuteResults.AddError(this.ResultCode, this.Label);
                    return false;
                }
            }
            return true;
        }

        protected override void CreateChildControls()
        {
            base.CreateChildControls();

        }

        protected override void RenderContents(HtmlTextWriter output)
        {
        }
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

        }

        #region private method  

        /// <summary>
        /// 通过正则式获得输入是否有效
        /// </summary>
        /// <returns></returns>
        private string GetValidRegex()
        {
            string regText = "@.*";

            switch (ValidDataType)
            {
                case ValidDataType.Never:
                    break;
                case ValidDataType.Int:
                    ResultCode = MsgType.E1010;
                    // An optional leading minus: "-12" and "0" pass, but "1.0" fails.
                    regText = @"^(-)?(\d+)$";
                    break;
                case ValidDataType.IntPostive:
                    ResultCode = MsgType.E1011;
                    // No leading zero is allowed: "10" passes, while "0" and "012" fail.
                    regText = @"^([1-9]{1}\d*)$";
                    break;
                case ValidDataType.IntZeroPostive:
                    ResultCode = MsgType.E1012;
                    regText = @"^(\d+)$";
                    break;
                case ValidDataType.Float:
                    ResultCode = MsgType.E1013;
                    // "-3.5" passes, but "3." and ".5" fail, because a dot needs digits on both
                    // sides.
                    regText = @"^(-)?(\d+)(((\.)(\d)+))?$";
                    break;
                case ValidDataType.FloatPostive:
                    ResultCode = MsgType.E1014;
                    regText = @"^(\d+)(((\.)(\d)+))?$";
                    break;
                case ValidDataType.FloatZeroPostive:
                    ResultCode = MsgType.E1015;
                    // The same pattern as FloatPostive, so both accept "0"; only the message code
                    // differs.
                    regText = @"^(\d+)(((\.)(\d)+))?$";
                    break;
                case ValidDataType.Url:
                    ResultCode = MsgType.E1005;
                    // Anchored only at the start, so anything after a matching host is accepted;
                    // for example "example.com/any path" passes.
                    regText = @"^((http|https|ftp)\:\/\/)?([a-zA-Z0-9]+\.)?([a-zA-Z0-9]+\.[a-zA-Z0-9]+)+";
                    break;
                case ValidDataType.Mail:
                    ResultCode = MsgType.E1005;
                    regText = @"^\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*$";
                    break;
                case ValidDataType.ChineseChars:
                    ResultCode = MsgType.E1005;
                    regText = @"^[\u4e00-\u9fa5]+$";
                    break;
                case ValidDataType.EnglishChars:
                    ResultCode = MsgType.E1016;
                    // "*" would also match empty text, but CheckInput returns before CheckDetail
                    // whenever Text is empty.
                    regText = @"^[a-zA-Z]*$";
                    break;
                case ValidDataType.EngNum:
                    ResultCode = MsgType.E1017;
                    regText = @"^[a-zA-Z0-9]*$";
                    break;
                case ValidDataType.EngNumUnerline:
                    ResultCode = MsgType.E1018;
                    regText = @"^[a-zA-Z0-9_]*$";
                    break;
                case ValidDataType.PhoneNumber:
                    ResultCode = MsgType.E1005;
                    // Example: "010-12345678" matches as area code 010, a dash and eight digits;
                    // an extension of up to five digits may follow.
                    regText = @"^(86)?(-)?(0\d{2,3})?(-)?(\d{7,8})(-)?(\d{1,5})?$";
                    break;
                case ValidDataType.MobileNumber:
                    ResultCode = MsgType.E1005;
                    // Eleven digits with fixed leading digits, for example 13 followed by nine
                    // digits.
                    regText = @"(^189\d{8}$)|(^13\d{9}$)|(^15\d{9}$)|(^180\d{8}$)";
                    break;
                case ValidDataType.PostalCode:
                    ResultCode = MsgType.E1005;
                    regText = @"^\d{6}$";
                    break;
                case ValidDataType.Custom:
                    ResultCode = MsgType.E1005;
                    // The page-supplied pattern is used as written, so it must include its own
                    // anchors to match the whole text.
                    regText = this.ValidExpressionCustom;
                    break;
            }
            return regText;
        }

        #endregion private method
        
    }
}
