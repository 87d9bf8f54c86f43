/*
 * Static helpers that walk a control tree depth-first to reset or disable input controls in bulk,
 * for example every field inside a panel. Each helper recurses into any child that has children of
 * its own and acts only on leaf controls. A container is therefore never changed itself, only its
 * descendants.
 */
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
namespace MyControlsNew
{
    public class ControlStatus
    {
        /// <summary>
        /// 清空子控件中的信息
        /// </summary>
        /// <param name="control"></param>
        public static void ClearText(Control control)
        {
            foreach (Control con in control.Controls)
            {
                // Any control with children is descended into and then skipped. A GridView that
                // has rows is never cleared directly, only the controls inside its cells.
                if (con.Controls.Count > 0)
                {
                    ClearText(con);
                    continue;
                }
                if (con is TextBox)
                    ((TextBox)con).Text = string.Empty;
                if (con is HiddenField)
                    ((HiddenField)con).Value = string.Empty;
                // This selects the first item rather than clearing the selection, so each list
                // ends up showing its first entry.
                if (con is DropDownList)
                    ((DropDownList)con).SelectedIndex = 0;
            }
        }
        /// <summary>
        /// 清空子控件中的信息
        /// </summary>
        /// <param name="con"></param>
        public static void ClearInputText(Control con)
        {          
            // A narrower variant: only TextBox leaves are emptied, including subclasses such as
            // TextBoxBase. Hidden fields and lists keep their values.
            foreach (Control c in con.Controls)
            {
                if (c.Controls.Count > 0)
                    ClearInputText(c);
                else if (c is TextBox)
                {
                    ((TextBox)c).Text = "";
                }
            }
        }

        /// <summary>
        /// 子控件中状态的变化
        /// </summary>
        /// <param name="con"></param>
        public static void SetStatusFalse(Control con )
        {            
            foreach (Control c in con.Controls)
            {
                // Containers recurse, and the else-if chain lets each leaf match at most one
                // branch, in this order. RadioButton derives from CheckBox, so the CheckBox branch
                // catches it. HTML controls are switched through Disabled, web controls through
                // Enabled.
                if (c.Controls.Count > 0)             
                    SetStatusFalse(c);
                
                else if (c is Button)
                {
                    ((Button)c).Enabled = false;
                }
                else if (c is TextBox)
                {
                    ((TextBox)c).Enabled = false;
                }
                else if (c is HtmlInputControl)
                {
                    ((HtmlInputControl)c).Disabled = true;
                }
                else if (c is DropDownList)
                {
                    ((DropDownList)c).Enabled = false;              
                }
                else if (c is CheckBox)
                {
                    ((CheckBox)c).Enabled = false;
                }
                else if (c is GridView)
                {
                    ((GridView)c).Enabled = false;
                }
                else if (c is RadioButtonList)
                {
                    ((RadioButtonList)c).Enabled = false;              
                }
                else if (c is HtmlImage)
                {
                    ((HtmlImage)c).Disabled = true;
                }
                else if (c is HtmlButton)
                {
                    ((HtmlButton)c).Disabled = true;
                }
                else if (c is LinkButton)
                {
                    ((LinkButton)c).Enabled = false;
                }

            }
        }
    }
}
