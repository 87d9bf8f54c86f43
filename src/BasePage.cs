/*
 * Provides a base for Web Forms pages and the controls and message types they use. A request's
 * outcome is collected in one ExecuteResultCollection per page: controls add errors during
 * validation, button handlers add info or exceptions, and page error handling adds exceptions.
 * ButtonNormal validates the page before running its Click handlers, optionally wraps them in a
 * data-provider transaction, and commits or rolls back depending on the recorded flags. At
 * PreRender the page sends the request to the error page on an exception, or shows the results in
 * a panel or a browser alert, plus any pending warning dialog. MessageUtil resolves message codes
 * to text by reflection over MsgType and writes daily log files.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.Caching;
using DataProvider;

namespace MyControlsNew
{

    /// <summary>
    /// Subclasses override the virtual properties in the region below to choose where and how
    /// collected results are shown and to add page-level checks through CheckAll.
    /// </summary>
    public abstract class BasePage : System.Web.UI.Page
	{
        #region 内部变量
        /// <summary>
        /// Created lazily by ExecuteResults or InternalExecuteResults; the Has* properties test it
        /// for null so that reading them never allocates a collection.
        /// </summary>
        private ExecuteResultCollection _executeResults;

        public IRuntimeContext _runtimeContext;
        public IDataProvider _dataProvider;
        /// <summary>
        /// Stays null unless ShowDialog is called during the request; BindShowDialogMessage emits a
        /// script only when it is set.
        /// </summary>
        private ShowDialogParams _showDialogParams;
        private string _pageName;
        #endregion          

        #region 外部设置
        public string PageName
        {
            set { _pageName = value; }
        }
        #endregion

        #region 性能统计

        private DateTime _processStartTime;
        private string _processTime;
        private int _queriesCnt;

        /// <summary>
        /// Holds the elapsed milliseconds between OnInit and OnPreRender, as a string.
        /// </summary>
        private string ProcessTime
        {
            get { return _processTime; }
            set { _processTime = value; }
        }


        #endregion

        #region 需要子类重写的属性或方法
        protected virtual bool IsPublicPages
        {
            get { return true; }
        }

        /// <summary>
        /// Returning null (the default) turns off panel display even when IsShowMessages is true.
        /// </summary>
        protected virtual MessagePanel MessagesPanel
        {
            get { return null; }
        }

        protected virtual bool IsShowMessages
        {
            get { return true; }
        }

        /// <summary>
        /// Independent of the panel setting: when both are on and results exist, the results appear
        /// in the panel and in a browser alert.
        /// </summary>
        protected virtual bool IsAlertMessages
        {
            get { return false; }
        }

        private bool _isNewDataProvider = false;
        public virtual bool IsNewDataProvider
        {
            get { return _isNewDataProvider; }
            set { _isNewDataProvider = value; }
        }
        #endregion

		public BasePage()
		{
            _runtimeContext = new RuntimeContext(this);
            _showDialogParams = null;
		}

        public IRuntimeContext RuntimeContext
        {
            get { return _runtimeContext; }
        }

        #region 检查相关

        /// <summary>
        /// Shares the same lazily created collection as InternalExecuteResults, so results added
        /// through either are seen by the other and by the Has* properties.
        /// </summary>
        public ExecuteResultCollection ExecuteResults
        {
            get
            {
                if (_executeResults == null)
                {
                    _executeResults = new ExecuteResultCollection();
                }
                return _executeResults;
            }
        }

        internal ExecuteResultCollection InternalExecuteResults
        {
            get
            {
                if (_executeResults == null)
                {
                    _executeResults = new ExecuteResultCollection();
                }
                return _executeResults;
            }
        }

        /// <summary>
        /// Checks count without creating the collection, so it is false both when nothing was
        /// recorded and when the collection is empty.
        /// </summary>
        protected bool HasExecuteResults
        {
            get
            {
                return _executeResults != null && _executeResults.Count > 0;
            }
        }

        /// <summary>
        /// Reads the collection's HasError flag, which is set on insert and reset only by Clear,
        /// not by removing items.
        /// </summary>
        protected bool HasError
        {
            get
            {
                return _executeResults != null && _executeResults.HasError;
            }
        }

        protected bool HasException
        {
            get
            {
                return _executeResults != null && _executeResults.HasException;
            }
        }

        #endregion


        #region  内部使用

        private int QueriesCnt
        {
            get { return _queriesCnt; }
            set { _queriesCnt = value; }
        }

        #endregion


        #region 自动刷新

        protected bool AutoRefresh
        {
            get
            {
                // A missing entry or any non-bool value in ViewState yields false, so the property
                // defaults to off until set and then survives postbacks.
                object o = ViewState["AutoRefresh"];

                if (o is bool)
                {
                    return (bool)o;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                ViewState["AutoRefresh"] = value;
            }
        }

        #endregion



        #region 与数据库相关

        /// <summary>
        /// The three transaction helpers do nothing when _dataProvider is null, so ButtonNormal can
        /// call them with WithTransaction on even on pages without a provider.
        /// </summary>
        internal void StartTransaction()
        {
            if (_dataProvider != null)
            {
                _dataProvider.BeginTransaction();
            }
        }


        internal void RollbackTransaction()
        {
            if (_dataProvider != null)
            {
                _dataProvider.AbortTransaction();
            }
        }


        internal void SubmitTransaction()
        {
            if (_dataProvider != null)
            {
                _dataProvider.CommitTransaction();
            }
        }

        #endregion

        #region 验证用户输入 - CheckInput
        /// <summary>
        /// Runs control-level checks first and stops there if any control reported an error, so
        /// page-level CheckAll logic can rely on individual inputs already being valid. The result
        /// comes from HasError, not from CheckAll's return value, so an override reports failure by
        /// adding errors to the results. Errors recorded earlier in the request also make this
        /// return false, because nothing is cleared here.
        /// </summary>
        internal bool Check()
        {
            PreCheckAll(this.Controls);
            if (HasError)
            {
                return false;
            }

            CheckAll();
            return !HasError;
        }

        /// <summary>
        /// Walks the control tree depth first; a control that implements IControl is checked but
        /// its own children are not visited, while any other control is descended into.
        /// </summary>
        private void PreCheckAll(ControlCollection controls)
        {
            foreach (Control control in controls)
            {
                if (control is IControl)
                {
                    ((IControl)control).CheckInput();
                }
                else if (control.Controls != null)
                {
                    PreCheckAll(control.Controls);
                }
            }
        }

        protected virtual bool CheckAll()
        {
            return true;
        }
        
        #endregion

        #region 页面加载 - Load
        /// <summary>
        /// Only defers to the base; subclasses hook their load logic here or through the usual Load
        /// event.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            
        }

        #endregion
     
        #region 显示询问对话框 - ShowDialog

        /// <summary>
        /// Formats the message now through MessageUtil, but the dialog script is only emitted at
        /// PreRender; a later call in the same request replaces the earlier parameters.
        /// </summary>
        internal void ShowDialog(string btnId, string errorId, params object[] args)
        {
            _showDialogParams = new ShowDialogParams();
            _showDialogParams.ButtonId = btnId;
            _showDialogParams.Message = MessageUtil.GetMessage(errorId, args);
        }

        #endregion

        #region 绑定或者显示消息 - PreRender
        /// <summary>
        /// Elapsed time is measured from the start recorded in OnInit; for example, a quarter of a
        /// second gives ProcessTime "250". Message binding runs after base.OnPreRender so that
        /// results added by child controls' PreRender handlers are included.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            // 数据查询时间
            TimeSpan tsProcess = DateTime.Now - this._processStartTime;
            ProcessTime = ((long)tsProcess.TotalMilliseconds).ToString();
            base.OnPreRender(e);
            this.BindMessages();
            this.BindShowDialogMessage();
        }

        /// <summary>
        /// Chooses between three outputs from the same collection: an exception sends the request
        /// to the error page, otherwise the results are listed in the panel and/or raised as an
        /// alert.
        /// </summary>
        private void BindMessages()
        {
            // 如果有异常则跳转到错误页
            if (HasException && !Request.Path.Contains(Constants.URL_ERROR))
            {
                // The path test keeps the error page from transferring to itself. When the
                // application is at the site root, ApplicationPath "/" becomes "" to avoid a
                // doubled slash; under "/app" the target is "/app" followed by URL_ERROR.
                Server.Transfer(String.Format("{0}{1}", (Request.ApplicationPath == "/" ? "" : Request.ApplicationPath), Constants.URL_ERROR));
            }

            // 绑定消息
            if (IsShowMessages && MessagesPanel != null)
            {
                // This return leaves the whole method, which also skips the alert branch; that
                // branch would find the same empty collection anyway.
                if (_executeResults == null || _executeResults.Count == 0)
                    return;

                // Asks the client to scroll to the panel; the fixed key means the script is
                // registered only once per page type even if this runs twice, as it can after
                // Page_Error.
                this.Page.ClientScript.RegisterStartupScript(
                    this.GetType(),
                    "ScrollToMessage",
                    string.Format("scrollToMessage('{0}');", MessagesPanel.ClientID),
                    true);

                // Each result becomes one list item in the "[ code ] - message" form produced by
                // ExecuteResult.ToString.
                StringBuilder sb = new StringBuilder();

                sb.Append("<ul>");
                foreach (ExecuteResult result in _executeResults)
                {
                    sb.Append("<li>");
                    sb.Append(result.ToString());
                    sb.Append("</li>");
                }
                sb.Append("</ul>");

                // 绑定消息
                if (HasError)
                {
                    MessagesPanel.ShowError(sb.ToString());
                }
                else
                {
                    MessagesPanel.ShowMessage(sb.ToString());
                }

                sb.Length = 0;
                sb = null;                
            }

            // 绑定消息
            if (IsAlertMessages)
            {
                if (_executeResults == null || _executeResults.Count == 0)
                    return;

                // Each result is escaped for a JavaScript string, and results are joined by the
                // four characters backslash-r-backslash-n, which the browser reads as a line break
                // inside the quoted alert text; two results A and B give alert('A\r\nB').
                StringBuilder sb = new StringBuilder();

                int i = 0;
                foreach (ExecuteResult result in _executeResults)
                {
                    if (i > 0)
                        sb.Append(@"\r\n");
                    sb.Append(HttpUtility.JavaScriptStringEncode(result.ToString()));
                    i++;
                }

                this.Page.ClientScript.RegisterStartupScript(
                    this.GetType(),
                    "AlertMessage",
                    string.Format("alert('{0}');", sb.ToString()),
                    true);

                sb.Length = 0;
                sb = null;
            }
        }

        #endregion

        #region 绑定消息和控制对话框显示顺序 - PreRender

        /// <summary>
        /// Both values are escaped for JavaScript before being placed inside the single-quoted
        /// arguments of the client-side showWarning function.
        /// </summary>
        private void BindShowDialogMessage()
        {
            if (_showDialogParams == null)
                return;

            this.Page.ClientScript.RegisterStartupScript(
                this.GetType(),
                "showWarning",
                string.Format("showWarning('{0}', '{1}');",
                    HttpUtility.JavaScriptStringEncode(_showDialogParams.Message),
                    HttpUtility.JavaScriptStringEncode(_showDialogParams.ButtonId)),
                true);
        }
        #endregion

        #region 初始化和异常处理
        /// <summary>
        /// Records the start time before base initialization so the ProcessTime measured at
        /// PreRender covers the whole of init, load and event handling.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            _processStartTime = DateTime.Now;
            base.OnInit(e);
        }

        protected override void OnError(EventArgs e)
        {
            base.OnError(e);
        }

        /// <summary>
        /// Records the unhandled exception text under E1107, writes it to the error log under the
        /// application root, and adds E1104 with an empty argument. Clearing the error stops
        /// ASP.NET's own error screen, and BindMessages then sees HasException and transfers to the
        /// error page, unless the failing request is already that page.
        /// </summary>
        protected void Page_Error(object sender, EventArgs e)
        {
            // 当发生异常的时候，获取异常信息
            Exception ex = Server.GetLastError();
            InternalExecuteResults.AddException(MsgType.E1107, ex.ToString());

            // 写事件日志
            MessageUtil.WriteErrorLog(Request, Server.MapPath("~"), ex);
            InternalExecuteResults.AddException(MsgType.E1104, "");

            // 避免.NET错误弹出画面显示
            Server.ClearError();
            BindMessages();
        }
        #endregion

        /// <summary>
        /// Releases the data provider after the page's own disposal; a page without a provider
        /// skips it.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            if (_dataProvider != null)
            {
                _dataProvider.DisposeObject();
            }
        }

    } // BasePage

    #region BaseControl

    /// <summary>
    /// A list box that stores its label, comment and required flag in ViewState so they survive
    /// postbacks, and takes part in BasePage.Check through IControl.
    /// </summary>
    public class ListBox : System.Web.UI.WebControls.ListBox, IControl
    {        
        public ListBox()
        {
            this.CssClass = "listbox";
        }

        public string Label
        {
            get
            {
                // A null entry means the label was never set and reads as an empty string; Comment
                // and IsRequired below follow the same pattern with their own defaults.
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

        public bool IsShowLabel
        {
            get
            {
                object o = ViewState["IsShowLabel"];
                if (o != null)
                {
                    return (bool)o;
                }
                return false;
            }
            set
            {
                ViewState["IsShowLabel"] = value;
            }
        }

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

        public BasePage BasePage
        {
            get { return (BasePage)this.Page; }
        }

        #region IControl 成员

        /// <summary>
        /// A required list passes as soon as any item is selected; with none selected it records
        /// error E1001 formatted with the Label text and fails. A list that is not required always
        /// passes, even with no selection.
        /// </summary>
        public bool CheckInput()
        {
            if (IsRequired)
            {
                for (int i = 0; i < this.Items.Count; i++)
                {
                    if (this.Items[i].Selected)
                    {
                        return true;
                    }
                }

                (this.Page as BasePage).InternalExecuteResults.AddError(MsgType.E1001, this.Label);
                return false;
            }

            return true;
        }

        #endregion

        #region 描画内容 - Render
        protected override void Render(HtmlTextWriter writer)
        {
            // The label text is written only when it is non-empty and IsShowLabel is true; for
            // example Label "City" with IsShowLabel false writes nothing before the list.
            if (!(string.IsNullOrEmpty(Label) || !IsShowLabel))
            {
                // 输入项目的名称
                writer.Write(Label + ": ");
            }

            base.Render(writer);

            // The required marker is written after the list whether or not the label was shown.
            if (IsRequired)
            {
                writer.Write(" <span class=\"required\">*</span>");
            }
        }

        #endregion
    }

    public class TextArea : MyControlsNew.TextBoxBase
    {
        public TextArea()
        {
            // Switches the inherited text box into multi-line mode at construction.
            TextMode = System.Web.UI.WebControls.TextBoxMode.MultiLine;
        }
    }
    #endregion


    /// <summary>
    /// 自动跳转的信息
    /// </summary>
    public class AutoRedirectTo
    {
        #region 内部变量
        private string _url;
        private string _name;
        #endregion

        #region
        /// <summary>
        /// Url and Name are read-only and set once by the constructor; ExecuteResult creates this
        /// only for Info results.
        /// </summary>
        public string Url
        {
            get { return _url; }
        }

        public string Name
        {
            get { return _name; }
        }
        #endregion

        #region
        public AutoRedirectTo(string url, string name)
        {
            _url = url;
            _name = name;
        }
        #endregion

    }

    public class ShowDialogParams
    {
        private string _message;
        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }
        private string _buttonId;
        public string ButtonId
        {
            get { return _buttonId; }
            set { _buttonId = value; }
        }
        public ShowDialogParams()
        {
        }
    }

    /// <summary>
    /// Message text lives in fields of MsgType and is read through a single shared instance created
    /// on first use.
    /// </summary>
    public class MessageUtil
    {
        #region 内部变量

        private static MsgType _messages;
        #endregion


        #region 属性

        /// <summary>
        /// Created on first access and then reused by every later GetMessage call in the
        /// application domain.
        /// </summary>
        private static MsgType Message
        {
            get
            {
                if (_messages == null)
                    _messages = new MsgType();

                return _messages;
            }
        }
        #endregion


        /// <summary>
        /// 根据值获取消息
        /// </summary>
        /// <param name="resultCode">消息值</param>
        /// <param name="args">参数</param>
        /// <returns>消息</returns>    
        public static string GetMessage(string resultCode, params object[] args)
        {
            // An empty or null code yields an empty message without touching MsgType.
            string strResult = string.Empty;
            if (string.IsNullOrEmpty(resultCode)) return strResult;

            Type type = typeof(MsgType);
            // The code is the name of a non-public field, static or instance, on MsgType; its
            // value's ToString becomes a composite format string filled with args, so "{0}" in the
            // stored text takes the first argument.
            FieldInfo fieldInfo = type.GetField(resultCode, BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance);
            strResult = fieldInfo.GetValue(Message).ToString();
            // 格式化结果
            strResult = string.Format(strResult, args);
            return strResult;
        }

        /// <summary>
        /// 将信息写入日志
        /// </summary>
        /// <param name="line">待写入的信息</param>
        /// <param name="path">日志文件的存储路径</param>
        public static void WriteLogFile(string line, string path)
        {

            // Each entry starts with a timestamp line and a separator, using the "<br>" breaks of
            // the message header.
            string message = string.Empty;
            message += "发生时间:" + DateTime.Now.ToString() + "<br>";
            message += @"--------------------------------------<br>";
            StreamWriter sw = null;
            try
            {
                string year = DateTime.Now.Year.ToString();
                string month = DateTime.Now.Month.ToString();
                string day = DateTime.Now.Day.ToString() + ".txt";

                // Logs are grouped under year and month folders with one file per day, named by
                // the unpadded day number plus ".txt"; the folders are created on first write.
                path += "/" + year + "/" + month;

                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                FileInfo fi = new FileInfo(path + @"/" + day);

                // Opens in append mode, so repeated calls on the same day add to the same file;
                // the finally block closes the writer even if a write throws.
                sw = new StreamWriter(fi.FullName, true);

                sw.WriteLine(message);
                sw.WriteLine(line);
                sw.WriteLine(@"--------------------------------------------------------------------------------------");
            }
            finally
            {
                if (sw != null) sw.Close();
            }
        }

        /// <summary>
        /// 写错误日志
        /// </summary>
        public static void WriteErrorLog(HttpRequest request, string path, Exception e)
        {
            // 得到当前的绝对路径
            string dir_errorLog = path;

            // 得到错误日志文件夹的名称
            string year = DateTime.Now.Year.ToString();
            string month = DateTime.Now.Month.ToString();
            string day = DateTime.Now.Day.ToString() + ".log";

            // Error logs go under an Error folder below the given root, split by year and month,
            // with one "Error <day>.log" file per day.
            dir_errorLog += "/Error/" + year + "/" + month;

            // 如果文件夹不存在,创建文件夹
            if (!Directory.Exists(dir_errorLog))
            {
                // Folder creation sits outside the try, so a failure here reaches the caller;
                // failures while opening or writing the file are swallowed by the empty catch.
                Directory.CreateDirectory(dir_errorLog);
            }

            // 得到文件日志绝对路径及文件名
            FileInfo fi = new FileInfo(dir_errorLog + "/Error " + day);

            StreamWriter streamWriter = null;
            try
            {

                // 在该文件中写入错误描述和跳转路径
                streamWriter = new StreamWriter(fi.FullName, true, Encoding.Default, 1024);

                // Each line gets a trailing "\r" before WriteLine adds its own line ending.
                streamWriter.WriteLine("用户IP:" + request.UserHostAddress + "\r");
                streamWriter.WriteLine("发生时间:" + DateTime.Now.ToString() + "\r");
                streamWriter.WriteLine("发生异常页: " + request.Url.ToString() + "\r");
                streamWriter.WriteLine("异常信息: " + e.ToString() + "\r");
                streamWriter.WriteLine(@"--------------------------------------------------------------------------------------");
            }
            catch (Exception) { }
            finally
            {
                if (streamWriter != null) streamWriter.Close();
            }
        }       
    }

    /// <summary>
    /// 消息处理的类
    /// </summary>
    public class ExecuteResult
    {
        #region 内部变量
        private ExecuteResultType   _type;
        private string              _resultCode;
        private string              _message;
        private AutoRedirectTo      _autoRedirectTo;
        #endregion

        #region 只读属性（对内部变量赋值）
        public ExecuteResultType Type
        {
            get { return _type; }
        }

        public string ResultCode
        {
            get { return _resultCode; }
        }

        public string Message
        {
            get { return _message; }
        }

        public AutoRedirectTo AutoRedirectTo
        {
            get { return _autoRedirectTo; }
        }
        #endregion

        #region 构造方法
        /// <summary>
        /// The message is resolved from the code and arguments at construction, so later changes to
        /// MsgType have no effect on an existing result.
        /// </summary>
        public ExecuteResult(ExecuteResultType type, string resultCode, params object[] args)
        {
            _type = type;
            _resultCode = resultCode;
            _message = MessageUtil.GetMessage(resultCode, args);
        }

        /// <summary>
        /// The base constructor runs first, so the message lookup happens before these checks. A
        /// redirect target needs a non-empty url and name and is accepted only on Info results; an
        /// Error or Exception with a url throws ArgumentException.
        /// </summary>
        public ExecuteResult(string url, string name, ExecuteResultType type, string resultCode, params object[] args)
            : this(type, resultCode, args)
        {
            // errors
            if (string.IsNullOrEmpty(url))
            {
                throw new ArgumentNullException("自动跳转的地址不能为空");
            }
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("自动跳转的名称不能为空");
            }
            if (ExecuteResultType.Info != type)
            {
                throw new ArgumentException("只有设置正常消息时才能设置自动跳转");
            }

            _autoRedirectTo = new AutoRedirectTo(url, name);
        }
        #endregion

        #region ToString重载
        public override string ToString()
        {
            return string.Format("[ {0} ] - {1}", this._resultCode, this._message);
        }
        #endregion

        #region 重写Equals方法
        /// <summary>
        /// Two results are equal when type, code and formatted message all match; the redirect
        /// target is not compared, so two Info results that differ only in redirect count as the
        /// same.
        /// </summary>
        public override bool Equals(object obj)
        {
            bool result = false;
            ExecuteResult item = obj as ExecuteResult;
            if (this.Type == item.Type
                && this.ResultCode == item.ResultCode
                && this.Message == item.Message)
                result = true;

            return result;
        }
        #endregion
    }
    /// <summary>
    /// 错误信息集
    /// 
    /// 如果出现异常，则会跳转到相应的错误页面中
    ///     
    /// *** 当确定要发生某种结果时使用 ***
    /// </summary>
    public class ExecuteResultCollection : System.Collections.CollectionBase
    {
        #region 内部变量

        private bool _hasError;
        private bool _hasException;
        private AutoRedirectTo _autoRedirectTo;
        #endregion

        #region 外部属性
        public bool HasError
        {
            get { return _hasError; }
        }

        public bool HasException
        {
            get { return _hasException; }
        }

        public AutoRedirectTo AutoRedirectTo
        {
            get { return _autoRedirectTo; }
        }
        #endregion

        /// <summary>
        /// 消息处理类实例
        /// </summary>
        public ExecuteResultCollection()
        {
            _hasError = false;
            _hasException = false;
        }

        #region  IList接口

        #region 写方法

        /// <summary>
        /// 当集合里面有相同消息的时候,抛弃之
        /// </summary>
        /// <param name="result">新类</param>
        /// <returns>ExecuteResult</returns>
        public int Add(ExecuteResult result)
        {
            // Scans every stored item, so adding is linear in the collection size.
            bool bCheck = false;

            foreach (object obj in List)
            {
                if (result.Equals(obj))
                    bCheck = true;
            }

            // A duplicate is dropped and -1 is returned instead of an index, so callers can tell a
            // skipped add from a stored one.
            if (!bCheck)
                return List.Add(result);

            return -1;
        }

        public int AddError(string resultCode, params object[] args)
        {
            return Add(new ExecuteResult(ExecuteResultType.Error, resultCode, args));
        }

        public int AddInfo(string url, string name, string msgId, params object[] args)
        {
            return Add(new ExecuteResult(url, name, ExecuteResultType.Info, msgId, args));
        }

        public int AddInfo(string msgId, params object[] args)
        {
            return Add(new ExecuteResult(ExecuteResultType.Info, msgId, args));
        }

        public int AddException(string resultCode, params object[] args)
        {
            return Add(new ExecuteResult(ExecuteResultType.Exception, resultCode, args));
        }
        #endregion

        #region 读写方法

        /// <summary>
        /// Resets the flags and redirect as well as the items, since OnInsertComplete only ever
        /// sets them and they are never recomputed from the list.
        /// </summary>
        public void Clear()
        {
            base.Clear();
            _autoRedirectTo = null;
            _hasError = false;
            _hasException = false;
        }

        /// <summary>
        /// Flags follow a precedence: once an exception is recorded nothing else changes them, and
        /// once an error is recorded only an exception can. For example, adding an Error and then
        /// an Info with a redirect leaves AutoRedirectTo null, while an Info with a redirect added
        /// first keeps it. Duplicates rejected by Add never reach this method.
        /// </summary>
        protected override void OnInsertComplete(int index, Object value)
        {
            ExecuteResult val = (ExecuteResult)value;

            if (_hasException || (_hasError && val.Type != ExecuteResultType.Exception))
            {
                return;
            }

            switch (val.Type)
            {
                case ExecuteResultType.Error:
                    this._hasError = true;
                    break;
                case ExecuteResultType.Exception:
                    this._hasException = true;
                    break;
                case ExecuteResultType.Info:
                    // When several Info results carry redirects, the most recently inserted one
                    // wins.
                    if (val.AutoRedirectTo != null)
                    {
                        _autoRedirectTo = val.AutoRedirectTo;
                    }
                    break;
            }
        }
        #endregion
        #endregion
    }

    // 删除时发生的异常，无法删除
    public class DeleteException : ApplicationException
    {
        public DeleteException(string message)
            : base(message)
        {

        }

        #region 重载ToString
        /// <summary>
        /// Returns only the message text, so displays show no type name or stack trace.
        /// </summary>
        public override string ToString()
        {
            return this.Message;
        }
        #endregion

    }

    /// <summary>
    /// 编码时发生的异常
    /// 
    ///     此异常一般是代码编写的错误，自行捕获处理并收集错误信息显示在错误页上
    /// 
    /// </summary>
    public class CodingException : ApplicationException
    {
        private CodingExceptionType _type;

        public CodingException(string message, CodingExceptionType type)
            : base(message)
        {
            _type = type;
        }

        public CodingException(string msg)
            : this(msg, CodingExceptionType.Forget)
        {

        }


        #region 重载ToString
        /// <summary>
        /// Builds an HTML fragment with &lt;br/&gt; breaks, carrying the message, a description of
        /// the category and the stack trace.
        /// </summary>
        public override string ToString()
        {
            return string.Format("发生了编码异常。详细信息如下：<br/>异常信息 - {0}<br/>异常类型 - {1}<br/>发生场所 - {2}<br/>",
                this.Message,
                GetCodingExceptionType(_type),
                this.StackTrace);
        }

        private string GetCodingExceptionType(CodingExceptionType t)
        {
            switch (t)
            {
                case CodingExceptionType.Forget:
                    return "忘记编写相关的代码";
                case CodingExceptionType.Missing:
                    return "缺少对当前情况的处理代码";
                case CodingExceptionType.Wrong:
                    return "代码编写错误(拼写错误等)";
                default:
                    // An unlisted category shows a non-breaking space so the HTML line is not left
                    // empty.
                    return "&nbsp;";
            }
        }
        #endregion
    }

    /// <summary>
    /// Buttons act as IControl so BasePage.Check can walk past them, but they never fail validation
    /// and never show a required marker.
    /// </summary>
    public abstract class ButtonBase : System.Web.UI.WebControls.Button, IControl
    {
        /// <summary>
        /// The label is the button's caption itself, so setting either changes both.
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
        /// Always reports true and ignores assignments, so markup may set it without effect.
        /// </summary>
        [DefaultValue(true)]
        public bool IsShowLabel
        {
            get
            {
                return true;
            }
            set
            {
                // do nothing
            }
        }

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
        /// Hidden from the property grid and fixed at false; assignments are ignored.
        /// </summary>
        [Browsable(false)]
        [DefaultValue(false)]
        public bool IsRequired
        {
            get
            {
                return false;
            }
            set
            {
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

        public ButtonBase()
        {
            this.CssClass = "text";
        }

        #region IControl 成员

        public bool CheckInput()
        {
            return true;
        }

        #endregion

        public BasePage BasePage
        {
            get { return (BasePage)this.Page; }
        }
    }

    public class ButtonNormal : ButtonBase
    {
        /// <summary>
        /// These objects serve only as keys into the control's Events list, one per event, and are
        /// shared by all instances.
        /// </summary>
        private static readonly object EventClickComplete = new Object();
        private static readonly object EventClickError = new Object();

        public event EventHandler ClickComplete
        {
            add { Events.AddHandler(EventClickComplete, value); }
            remove { Events.RemoveHandler(EventClickComplete, value); }
        }

        public event EventHandler ClickError
        {
            add { Events.AddHandler(EventClickError, value); }
            remove { Events.RemoveHandler(EventClickError, value); }
        }

        public ButtonNormal()
        {
            this.CssClass = "btn";
        }

        /// <summary>
        /// Stored in ViewState and false when unset, so a transaction is used only when the page
        /// asks for it.
        /// </summary>
        public bool WithTransaction
        {
            get
            {
                object o = ViewState["WithTransaction"];
                if (o != null)
                {
                    return (bool)o;
                }
                return false;
            }
            set
            {
                ViewState["WithTransaction"] = value;
            }
        }

        /// <summary>
        /// Validation runs before any Click handler; if it fails, ClickError is raised and neither
        /// the Click handlers nor ClickComplete run.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            bool bChk = this.BasePage.Check();

            if (!bChk)
            {
                OnClickError(e);
                return;
            }

            if (WithTransaction)
            {
                this.BasePage.StartTransaction();
            }

            try
            {
                base.OnClick(e);
            }
            catch (System.Threading.ThreadAbortException ex)
            {
                // A ThreadAbortException here comes from ending the response inside a Click
                // handler, for example through Response.Redirect, and is reported as a
                // CodingException of type Wrong.
                throw new CodingException(
                    string.Format("{0}异常。更新数据结束之后，禁止使用Response.Redirect方法跳转页面", ex.Message),
                    CodingExceptionType.Wrong);
            }
            catch (Exception ex)
            {
                // One level of InnerException is unwrapped so the recorded text points at the
                // underlying failure rather than a wrapper.
                if (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                }
                // Clearing first removes any errors or infos recorded earlier in the request, so
                // the page shows only this exception and HasException drives the transfer to the
                // error page.
                this.BasePage.InternalExecuteResults.Clear();
                this.BasePage.InternalExecuteResults.AddException(MsgType.E1107, ex.ToString());
            }
            finally
            {
                if (WithTransaction)
                {
                    // Errors added by the Click handlers count as failure just like exceptions, so
                    // a handler can force a rollback by recording an error without throwing.
                    if (this.BasePage.InternalExecuteResults.HasError || this.BasePage.InternalExecuteResults.HasException)
                    {
                        this.BasePage.RollbackTransaction();
                    }
                    else
                    {
                        this.BasePage.SubmitTransaction();
                    }
                }

                // Runs on every path once validation has passed, after the transaction has been
                // settled, including when the handler threw.
                OnClickComplete(e);
            }
        }

        protected virtual void OnClickComplete(EventArgs e)
        {
            // Reads the handler list from Events at the time of raising, so handlers added or
            // removed up to this moment are respected; with none attached nothing happens.
            EventHandler eventHandler = (EventHandler)Events[EventClickComplete];
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
        }

        protected virtual void OnClickError(EventArgs e)
        {
            EventHandler eventHandler = (EventHandler)Events[EventClickError];
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
        }
    }
}
