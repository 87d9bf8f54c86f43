/*
 * An abstract text box that takes part in page validation and draws its own decoration. CheckInput
 * runs the shared checks in a fixed order, required first and then UTF-8 length. Only after both
 * pass does it call the virtual CheckDetail hook that subclasses override, and failures are
 * reported to the hosting BasePage. Render wraps the input in a div that carries CssClass, with an
 * optional label div before the input and a required-field asterisk after it. Label, CssClass,
 * IsShowLabel, Comment and IsRequired are stored in ViewState.
 */
using System;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using DataProvider;

namespace MyControlsNew
{
    /// <summary>
    /// 文本框
    /// 非基础数据子文本框都继承自该类
    /// </summary>
    public abstract class TextBoxBase : TextBox, MyControlsNew.IControl
    {
        /// <summary>
        /// 标签
        /// </summary>
        public string Label
        {
            get
            {
                object objVal = this.ViewState["Label"];
                if (null != objVal)
                {
                    return (string)objVal;
                }
                return string.Empty;
            }
            set
            {
                this.ViewState["Label"] = value;
            }
        }

        /// <summary>
        /// ここで使用するCSSクラス名
        /// </summary>
        public string CssClass
        {
            get
            {
                // This property hides WebControl.CssClass instead of overriding it. It names the
                // wrapper div in Render, while the inner input keeps the base class. Code that
                // holds a TextBox or WebControl reference reaches the base property instead.
                object objCssClass = this.ViewState["CssClass"];
                if (null != objCssClass)
                {
                    return (string)objCssClass;
                }
                return string.Empty;
            }
            set
            {
                this.ViewState["CssClass"] = value;
            }
        }

        /// <summary>
        /// 是否显示必输项目验证标签
        /// </summary>
        [System.ComponentModel.DefaultValue(false)]
        public bool IsShowLabel
        {
            get
            {
                object objVal = this.ViewState["IsShowLabel"];
                if (null != objVal)
                {
                    return (bool)objVal;
                }
                // Unlike CheckBoxList, the label stays hidden unless this is enabled.
                return false;
            }
            set
            {
                this.ViewState["IsShowLabel"] = value;
            }
        }

        /// <summary>
        /// 批注
        /// </summary>
        public string Comment
        {
            get
            {
                object objComment = this.ViewState["Comment"];
                if (null != objComment)
                {
                    return (string)objComment;
                }
                return string.Empty;
            }
            set
            {
                this.ViewState["Comment"] = value;
            }
        }

        /// <summary>
        /// 必須フラグ
        /// </summary>
        [System.ComponentModel.DefaultValue(false)]
        public bool IsRequired
        {
            get
            {
                object objIsRequired = this.ViewState["IsRequired"];
                if (null != objIsRequired)
                {
                    return (bool)objIsRequired;
                }
                return false;
            }
            set
            {
                this.ViewState["IsRequired"] = value;
            }
        }

        /// <summary>
        /// 有効
        /// </summary>
        public override bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                base.Enabled = value;
            }
        }

        /// <summary>
        /// 构造
        /// </summary>
        public TextBoxBase()
            : base()
        {
            // This resolves to the hiding property above, so "text" goes on the wrapper div rather
            // than on the input.
            this.CssClass = "text";
        }

        /// <summary>
        /// 检查输入数据是否有效
        /// 基础类来完成;子类来实现
        /// </summary>
        /// <returns></returns>
        public bool CheckInput()
        {

            //检查该字符串是否为空或者为null
            if (string.IsNullOrEmpty(this.Text))
            {
                // Empty text ends the check here. Required fields fail with E1001; optional ones
                // pass without the length or CheckDetail checks, so subclasses never validate
                // empty text.
                if (this.IsRequired)
                {
                    (this.Page as BasePage).InternalExecuteResults.AddError(MsgType.E1001, this.Label);
                    return false;
                }
                else
                {
                    return true;
                }
            }
        
            //检查文本框中字节是否大于极限长度
            if (this.MaxLength > 0)
            {
                // Counts UTF-8 bytes, not characters. With MaxLength 8, "abcdefgh" (8 bytes)
                // passes, but three CJK characters (3 bytes each, 9 in all) fail.
                byte[] bytes = System.Text.Encoding.UTF8.GetBytes(this.Text);
                if (bytes.Length > (this.MaxLength))
                {
                    (this.Page as BasePage).InternalExecuteResults.AddError(MsgType.E1006, this.Label, this.MaxLength);
                    return false;
                }
            }

            //此处进行派生控件的验证
            return CheckDetail();
        }

        /// <summary>
        /// 派生类检查方法
        /// </summary>
        /// <returns></returns>
        protected internal virtual bool CheckDetail()
        {
            // The default accepts everything; TextBoxNormal overrides it with pattern checks.
            return true;
        }

        /// <summary>
        /// 获取当前控件所在页面
        /// </summary>
        public BasePage BasePage
        {
            get
            {
                return (BasePage)this.Page;
            }
        }


        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
        }


        protected override void Render(HtmlTextWriter writer)
        {
            // Uses this class's hiding CssClass, which is "text" unless changed through a
            // TextBoxBase-typed reference.
            writer.Write("<div class=\"" + this.CssClass + "\">");

            if (false == string.IsNullOrEmpty(this.Label)
                && this.IsShowLabel)
            {
                writer.Write("<div class=\"divLabel\">");
                writer.Write(this.Label + ": ");
                writer.Write("</div>");
            }
            // The standard input markup sits between the optional label div and the asterisk, all
            // inside the wrapper div.
            base.Render(writer);

            if (this.IsRequired)
            {
                writer.Write(" <span class=\"required\">*</span>");
            }
            writer.Write("</div>");
        }
    }
}
