/*
 * A check box list that takes part in page validation. CheckInput reports an error to the hosting
 * BasePage when a required list has nothing selected. Render surrounds the standard list markup
 * with a "Label: " prefix and a required-field asterisk. Label, IsShowLabel, Comment and
 * IsRequired are stored in ViewState, and each has its own default when unset. CheckInput and the
 * BasePage property both expect the hosting page to be a BasePage.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

namespace MyControlsNew
{
    /// <summary>
    /// 多选框列表
    /// </summary>
    public class CheckBoxList : System.Web.UI.WebControls.CheckBoxList, IControl
    {
        /// <summary>
        /// 标签
        /// </summary>
        public string Label
        {
            get
            {
                object objLabel = this.ViewState["Label"];
                if (null != objLabel)
                {
                    return (string)objLabel;
                }
                return string.Empty;
            }
            set
            {
                this.ViewState["Label"] = value;
            }
        }

        /// <summary>
        /// 是否显示【是必须输入项目】提示
        /// </summary>
        public bool IsShowLabel
        {
            get
            {
                object objVal = this.ViewState["IsShowLabel"];
                if (null != objVal)
                {
                    return (bool)objVal;
                }
                // Unset defaults to true, so a non-empty Label is shown unless this is turned off.
                return true;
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
        public bool IsRequired
        {
            get
            {
                object objIsRequired = this.ViewState["IsRequired"];
                if (null != objIsRequired)
                {
                    return (bool)objIsRequired;
                }
                // Unset means optional: CheckInput passes and Render draws no asterisk.
                return false;
            }
            set
            {
                this.ViewState["IsRequired"] = value;
            }
        }

        /// <summary>
        /// 有效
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
        /// 所属画面
        /// </summary>
        public BasePage BasePage
        {
            get
            {
                // Direct cast: it throws InvalidCastException when the hosting page is not a
                // BasePage.
                return (BasePage)this.Page;
            }
        }


        /// <summary>
        /// 数据检验
        /// </summary>
        /// <returns></returns>
        public bool CheckInput()
        {

            // Only required lists are checked at all; optional lists always pass.
            if (this.IsRequired)
            {

                // One selected item is enough to pass. If the scan finds none, E1001 is added with
                // Label as its {0}, so a list labelled "Colour" reports that Colour is required.
                for (int i = 0; i < this.Items.Count; i++)
                    if (this.Items[i].Selected)
                        return true;

                (this.Page as BasePage).InternalExecuteResults.AddError(MsgType.E1001, this.Label);
                return false;
            }
            else
                return true;
        }

        #region Render override

        // 必須フラグを出力
        protected override void Render(HtmlTextWriter writer)
        {
            //　ラベルを出力
            if ((false == string.IsNullOrEmpty(this.Label))
                && (this.IsShowLabel))
            {
                // The label is written raw before the list markup, and only when it is non-empty
                // and IsShowLabel is true.
                writer.Write(Label + ": ");
            }

            // this.Text を出力
            base.Render(writer);

            // 必須なら、「*」を出力
            if (this.IsRequired)
            {
                // The asterisk goes after the list markup; its look comes from the stylesheet's
                // "required" class.
                writer.Write(" <span class=\"required\">*</span>");
            }
        }
        #endregion Render override
    }
}
