/*
 * A link button base that satisfies IControl without joining input validation. IsShowLabel always
 * reads true, IsRequired always reads false, and CheckInput always succeeds. Label is another name
 * for the link's Text, Comment is kept in ViewState, and BasePage returns the hosting page cast to
 * BasePage.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using DataProvider;
using System.ComponentModel;

namespace MyControlsNew
{
    /// <summary>
    /// 链接按钮基类
    /// </summary>
    public class LinkButtonBase : LinkButton, MyControlsNew.IControl
    {
        /// <summary>
        /// 标签
        /// </summary>
        public string Label
        {
            get
            {
                return this.Text;
            }
            set
            {
                this.Text = value;
            }
        }
       
        /// <summary>
        /// 是否显示【是必须输入项目】提示
        /// </summary>
        [DefaultValue(true)]
        public bool IsShowLabel
        {
            get
            {
               // The setter below ignores its value, so this property cannot be switched off.
               return  true;
              
            }
            set
            {
               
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
        [Browsable(false),DefaultValue(false)]
        public bool IsRequired
        {
            get
            {
                // Fixed at false, so page-wide validation never reports this link as a missing
                // required field.
                return  false;
                
            }
            set
            {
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
        /// コンストラクター
        /// </summary>
        public LinkButtonBase()
            : base()
        {
            // Subclasses run their own constructors after this one and can replace the class, as
            // LinkButtonNormal does with "btn".
            this.CssClass = "text";
        }

        /// <summary>
        /// 数据检验
        /// </summary>
        /// <returns></returns>
        public bool CheckInput()
        {
            return true;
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

    }
}
