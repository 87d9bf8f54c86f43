/*
 * Radio button list that adds a form label, a required flag and a comment, all kept in ViewState.
 * Rendering writes the label before the list and a required marker after it, and CheckInput
 * reports error E1001 through the hosting BasePage when a required list has nothing selected.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

namespace MyControlsNew
{
    /// <summary>
    /// 列表框。
    /// </summary>
    public class RadioButtonList : System.Web.UI.WebControls.RadioButtonList, IControl
    {
        /// <summary>
        /// 表单项标签。
        /// </summary>
        public string Label
        {
            get
            {
                // An unset label reads as an empty string, which suppresses the rendered prefix.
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
                // Defaults to true here, whereas the drop-down list defaults to false.
                object o = ViewState["IsShowLabel"];
                if (o != null)
                {
                    return (bool)o;
                }
                return true;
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
        /// Casts the hosting page directly, so a page of another type makes this throw.
        /// </summary>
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
            // Only required lists are checked; any one selected item passes, and a list that is
            // not required always passes.
            if (IsRequired)
            {
                for (int i = 0; i < Items.Count; i++)
                {
                    if (Items[i].Selected)
                    {
                        return true;
                    }
                }
                (Page as BasePage).InternalExecuteResults.AddError(MsgType.E1001, Label);
                return false;
            }

            return true;
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // The label prefix appears only when it is non-empty and IsShowLabel is true; for
            // example, Label Gender writes "Gender: " before the items.
            if (!string.IsNullOrEmpty(Label) && IsShowLabel)
            {
                writer.Write(Label + ": ");
            }

            base.Render(writer);

            // The required marker is written after the list markup, whether or not the label is
            // shown.
            if (IsRequired)
            {
                writer.Write(" <span class=\"required\">*</span>");
            }
        }
    }
}
