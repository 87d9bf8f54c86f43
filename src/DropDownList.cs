/*
 * Drop-down list with the same label, comment and required-flag extras as the radio list, plus an
 * optional placeholder item. DataBind inserts the placeholder, with an empty value, at the top
 * after the base binding. CheckInput shifts the selected index by one to discount the placeholder,
 * so choosing it counts as no selection. Errors go to the hosting BasePage as E1001, and Render
 * wraps the list with the optional label and required marker.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

namespace MyControlsNew
{
    /// <summary>
    /// 列表框。
    /// </summary>
    public class DropDownList : System.Web.UI.WebControls.DropDownList, IControl
    {
        /// <summary>
        /// Placeholder text with an empty value, so selecting it posts an empty string.
        /// </summary>
        private const string BLANK_OPTION = "<请选择...>";

        /// <summary>
        /// 表单项标签。
        /// </summary>
        public string Label
        {
            get
            {
                object o = ViewState["Label"];
                if (o != null)
                {
                    return (string)o;
                }
                return string.Empty;
            }
            set
            {
                ViewState["Label"] = value;
            }
        }

        /// <summary>
        /// 是否显示标签。
        /// </summary>
        public bool IsShowLabel
        {
            get
            {
                object o = ViewState["IsShowLabel"];
                if (o != null)
                {
                    return (bool)o;
                }
                return false;  //默认为false
            }
            set
            {
                ViewState["IsShowLabel"] = value;
            }
        }

        /// <summary>
        /// 备注。
        /// </summary>
        public string Comment
        {
            get
            {
                object o = ViewState["Comment"];
                if (o != null)
                {
                    return (string)o;
                }
                return string.Empty;
            }
            set
            {
                ViewState["Comment"] = value;
            }
        }

        /// <summary>
        /// 是否必填。
        /// </summary>
        public bool IsRequired
        {
            get
            {
                object o = ViewState["IsRequired"];
                if (o != null)
                {
                    return (bool)o;
                }
                return false;
            }
            set
            {
                ViewState["IsRequired"] = value;
            }
        }

        /// <summary>
        /// 是否自动生成空白选项。默认为 true。
        /// </summary>
        public bool AutoGenerateBlankOption
        {
            get
            {
                object o = ViewState["AutoGenerateBlankOption"];
                if (o != null)
                {
                    return (bool)o;
                }
                // The placeholder is added unless this is explicitly turned off.
                return true;
            }
            set
            {
                ViewState["AutoGenerateBlankOption"] = value;
            }
        }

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

        public override void DataBind()
        {
            // The base binding runs first so the placeholder lands ahead of the bound items.
            base.DataBind();

            // 添加空白选项
            if (AutoGenerateBlankOption && Page != null)
            {
                // Only DataBind inserts this item, so items added in code without binding get no
                // placeholder.
                ListItem blankOption = new ListItem(BLANK_OPTION, string.Empty);
                Items.Insert(0, blankOption);
            }
        }
        public BasePage BasePage
        {
            get
            {
                return (BasePage)Page;
            }
        }

        /// <summary>
        /// 提交时时验证必填。
        /// </summary>
        public bool CheckInput()
        {
            // With the placeholder, index 0 becomes -1 and counts as empty, while the first real
            // item, index 1, becomes 0 and passes.
            int index = SelectedIndex;
            if (AutoGenerateBlankOption && Items.Count > 0 && Items[0].Text == BLANK_OPTION)
            {
                index--;
            }
            // Without the placeholder, -1 arises only when nothing can be selected; a non-empty
            // drop-down reports its first item as selected, so it passes.
            if (index == -1)
            {
                if (IsRequired)
                {
                    (Page as BasePage).InternalExecuteResults.AddError(MsgType.E1001, Label);
                    return false;
                }
                else
                {
                    return true;
                }
            }

            return true;
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // Because IsShowLabel defaults to false here, the label is written only when a page
            // turns it on.
            if (!string.IsNullOrEmpty(Label) && IsShowLabel)
            {
                writer.Write(Label + ": ");
            }

            base.Render(writer);

            if (IsRequired)
            {
                writer.Write(" <span class=\"required\">*</span>");
            }
        }
    }
}
