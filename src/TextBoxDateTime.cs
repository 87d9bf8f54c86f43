/*
 * Date text box that keeps its date in ViewState as Value, with DateTime.MinValue meaning no date.
 * Assigning Text parses it loosely with the culture's rules and keeps the raw string too; reading
 * Text formats a set date as yyyy-MM-dd. CheckDetail enforces that exact format, stores the parsed
 * date on success and otherwise records error E1005 under the box's Label.
 */
using System;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web;
using System.Web.UI.WebControls.WebParts;
using System.Globalization;

namespace MyControlsNew
{
    /// <summary>
    /// 日期型文本框。
    /// </summary>
    public class TextBoxDateTime : TextBoxBase
    {
        public DateTime Value
        {
            get
            {
                object o = ViewState["Value"];
                if (o != null)
                {
                    return (DateTime)o;
                }
                return DateTime.MinValue;
            }
            set
            {
                ViewState["Value"] = value;
            }
        }

        public override string Text
        {
            get
            {
                // An unparsable entry leaves Value at MinValue, so the raw text is echoed back as
                // typed.
                return Value.Equals(DateTime.MinValue) ? base.Text : Value.ToString("yyyy-MM-dd");
            }
            set
            {
                DateTime dt;
                if (DateTime.TryParse(value, out dt))
                {
                    Value = dt;
                }
                else
                {
                    Value = DateTime.MinValue;
                }

                base.Text = value;
            }
        }


        protected internal override bool CheckDetail()
        {
            DateTime temp;
            bool isValid = DateTime.TryParseExact(Text, "yyyy-MM-dd", CultureInfo.CurrentCulture, DateTimeStyles.None, out temp);
            if (isValid)
            {
                Value = temp;
            }
            else
            {
                BasePage.InternalExecuteResults.AddError(MsgType.E1005, Label);
            }

            return isValid;
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
        }



    }
}
