/*
 * An image button whose click runs inside the page's validation and transaction flow. OnClick
 * first asks the BasePage to check all inputs; on failure it raises ClickError and no Click
 * handler runs. On success it optionally starts a transaction and raises Click. Any exception from
 * a handler becomes an E1107 result on the page. The transaction is then committed or rolled back
 * based on the page's recorded results, and ClickComplete is raised last. A handler can therefore
 * block the commit simply by adding an error to InternalExecuteResults.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using DataProvider;

namespace MyControlsNew
{
    /// <summary>
    /// 图片按钮，像LinkButton一样受理成功/失败事件
    /// </summary>
    public class ImageButtonNormal : ImageButtonBase
    {
        /// <summary>
        /// 构造
        /// </summary>
        public ImageButtonNormal()
            : base()
        {
            // Replaces the "text" class set by ImageButtonBase, whose constructor has already run.
            this.CssClass = "btn";
        }


        #region 事件定义
        /// <summary>
        /// 点击完成事件
        /// </summary>
        private static readonly object EventClickComplete = new object();
        /// <summary>
        /// 点击完成事件
        /// </summary>
        public event ImageClickEventHandler ClickComplete
        {
            add
            {
                this.Events.AddHandler(EventClickComplete, value);
            }
            remove
            {
                this.Events.RemoveHandler(EventClickComplete, value);
            }
        }
        /// <summary>
        /// 处理事件完成事件
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnClickComplete(ImageClickEventArgs e)
        {
            ImageClickEventHandler handler = (ImageClickEventHandler)this.Events[EventClickComplete];
            // Nothing happens when there are no subscribers.
            if (null != handler)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// 检查异常发生事件
        /// </summary>
        private static readonly object EventClickError = new object();
        /// <summary>
        /// 检查异常发生事件
        /// </summary>
        public event ImageClickEventHandler ClickError
        {
            add
            {
                this.Events.AddHandler(EventClickError, value);
            }
            remove
            {
                this.Events.RemoveHandler(EventClickError, value);
            }
        }
        /// <summary>
        /// 检查异常时
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnClickError(ImageClickEventArgs e)
        {
            ImageClickEventHandler handler = (ImageClickEventHandler)this.Events[EventClickError];
            if (null != handler)
            {
                handler(this, e);
            }
        }
        #endregion
        
        #region 属性
        /// <summary>
        /// 事务标记
        /// </summary>
        public bool WithTransaction
        {
            get
            {
                object objWithTransaction = this.ViewState["WithTransaction"];
                if (null != objWithTransaction)
                {
                    return (bool)objWithTransaction;
                }
                // Unset means no transaction, so Click handlers run without StartTransaction and
                // nothing is committed or rolled back.
                return false;
            }
            set
            {
                this.ViewState["WithTransaction"] = value;
            }
        }
        #endregion


        #region 受理事件
        /// <summary>
        /// 受理点击处理
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClick(ImageClickEventArgs e)
        {
            // Page-wide validation runs before any Click handler. On failure no transaction is
            // opened and ClickComplete is not raised.
            bool isCheckSucceed = this.BasePage.Check();
            if (!isCheckSucceed)
            {
                this.OnClickError(e);
            }
            else
            {
                if (this.WithTransaction)
                {
                    // Started before the try block so that the finally block always pairs it with
                    // exactly one commit or rollback.
                    this.BasePage.StartTransaction();
                }

                try
                {
                    // Execute BaseClass Function
                    base.OnClick(e);
                }
                catch (System.Threading.ThreadAbortException exAbort)
                {
                    // A Response.Redirect inside a handler aborts the thread, and that is rethrown
                    // here as a CodingException. The finally block still runs before the new
                    // exception leaves, settling the transaction from the results recorded so far.
                    throw new CodingException(
                        string.Format("{0}异常。更新数据结束之后，禁止使用Response.Redirect方法跳转页面", exAbort.Message), CodingExceptionType.Wrong);
                }
                catch (Exception exMain)
                {
                    // 清理所有消息
                    this.BasePage.InternalExecuteResults.Clear();

                    // Only one level is unwrapped. For example, a wrapper around a database
                    // exception reports the database exception, and any deeper nesting appears
                    // only inside its ToString text.
                    if (exMain.InnerException != null)
                    {
                        exMain = exMain.InnerException;
                    }

                    // Earlier messages were just cleared, so this E1107 entry replaces them; its
                    // {0} receives the full exception text.
                    this.BasePage.InternalExecuteResults.AddException(MsgType.E1107, exMain.ToString());
                }
                finally
                {
                    if (this.WithTransaction)
                    {
                        // The decision comes from the page's results, not from whether an
                        // exception was caught, so an error a handler adds without throwing also
                        // causes a rollback.
                        if (this.BasePage.InternalExecuteResults.HasError || this.BasePage.InternalExecuteResults.HasException)
                        {
                            this.BasePage.RollbackTransaction();
                        }
                        else
                        {
                            this.BasePage.SubmitTransaction();
                        }
                    }

                    // Raised on every path that passed validation, whether the click succeeded or
                    // failed, after the transaction is settled.
                    this.OnClickComplete(e);
                }
            }
        }
        #endregion
        
    }
}
