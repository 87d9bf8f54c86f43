<%@ Page Language="C#" Inherits="MyControlsNew.BasePage" %>
<%@ Register TagPrefix="my" Namespace="MyControlsNew" Assembly="MyControlsNew" %>
<%@ Import Namespace="System.Data" %>
<%@ Import Namespace="DataProvider" %>
<%@ Import Namespace="MyControlsNew" %>
<script runat="server">
    protected override MessagePanel MessagesPanel
    {
        get { return msg; }
    }

    private DbDataProvider Db
    {
        get { return (DbDataProvider)_dataProvider; }
    }

    protected override void OnInit(EventArgs e)
    {
        string file = Server.MapPath("~/App_Data/example.db");
        _dataProvider = new DbDataProvider(new Mono.Data.Sqlite.SqliteConnection("Data Source=" + file));
        Db.CreateCommand("CREATE TABLE IF NOT EXISTS Entry (Name TEXT, Birthday TEXT, City TEXT, Sex TEXT, Hobby TEXT, Tag TEXT, Note TEXT)").ExecuteNonQuery();
        base.OnInit(e);
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            city.DataSource = new string[] { "北京", "上海", "东京" };
            city.DataBind();
        }
    }

    protected void Save_Click(object sender, EventArgs e)
    {
        IDbCommand insert = Db.CreateCommand("INSERT INTO Entry VALUES (@name, @birthday, @city, @sex, @hobby, @tag, @note)");
        AddParameter(insert, "@name", name.Text);
        AddParameter(insert, "@birthday", birthday.Text);
        AddParameter(insert, "@city", city.SelectedValue);
        AddParameter(insert, "@sex", sex.SelectedValue);
        AddParameter(insert, "@hobby", hobby.SelectedValue);
        AddParameter(insert, "@tag", tag.SelectedValue);
        AddParameter(insert, "@note", note.Text);
        insert.ExecuteNonQuery();

        IDbCommand count = Db.CreateCommand("SELECT COUNT(*) FROM Entry WHERE Name = @name");
        AddParameter(count, "@name", name.Text);
        if (Convert.ToInt32(count.ExecuteScalar()) > 1)
        {
            ExecuteResults.AddError(MsgType.E1021, name.Text);
        }
        else
        {
            ExecuteResults.AddInfo(MsgType.E1108);
        }
    }

    protected void Pager_PageIndexChanging(object sender, MyControlsNew.PageEventArgs e)
    {
        pager.PageIndex = e.NewPageIndex;
    }

    protected override void OnPreRender(EventArgs e)
    {
        pager.ItemCount = Convert.ToInt32(Db.CreateCommand("SELECT COUNT(*) FROM Entry").ExecuteScalar());
        IDbCommand select = Db.CreateCommand("SELECT Name FROM Entry ORDER BY rowid LIMIT @size OFFSET @offset");
        AddParameter(select, "@size", pager.PageSize);
        AddParameter(select, "@offset", pager.PageIndex * pager.PageSize);
        names.Items.Clear();
        using (IDataReader reader = select.ExecuteReader())
        {
            while (reader.Read())
            {
                names.Items.Add(reader.GetString(0));
            }
        }
        base.OnPreRender(e);
    }

    private static void AddParameter(IDbCommand command, string name, object value)
    {
        IDbDataParameter parameter = command.CreateParameter();
        parameter.ParameterName = name;
        parameter.Value = value;
        command.Parameters.Add(parameter);
    }
</script>
<!DOCTYPE html>
<html>
<head>
    <meta charset="utf-8" />
    <title>MyControlsNew</title>
    <style>
        .required { color: red; }
        .error { color: red; }
        .message { color: green; }
        .disable { color: gray; }
    </style>
    <script>
        function scrollToMessage(id) { document.getElementById(id).scrollIntoView(); }
        function redirectTo_(url) { location.href = url; }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <my:MessagePanel ID="msg" runat="server" />
        <my:TextBoxNormal ID="name" runat="server" Label="Name" IsShowLabel="true" IsRequired="true" ValidDataType="EngNum" MaxLength="20" />
        <my:TextBoxDateTime ID="birthday" runat="server" Label="Birthday" IsShowLabel="true" />
        <p><my:DropDownList ID="city" runat="server" Label="City" IsShowLabel="true" IsRequired="true" /></p>
        <my:RadioButtonList ID="sex" runat="server" Label="Sex" RepeatDirection="Horizontal">
            <asp:ListItem Value="M">男</asp:ListItem>
            <asp:ListItem Value="F">女</asp:ListItem>
        </my:RadioButtonList>
        <my:CheckBoxList ID="hobby" runat="server" Label="Hobby" RepeatDirection="Horizontal">
            <asp:ListItem>Music</asp:ListItem>
            <asp:ListItem>Sports</asp:ListItem>
        </my:CheckBoxList>
        <my:ListBox ID="tag" runat="server" Label="Tag" IsShowLabel="true">
            <asp:ListItem>A</asp:ListItem>
            <asp:ListItem>B</asp:ListItem>
        </my:ListBox>
        <my:TextArea ID="note" runat="server" Label="Note" IsShowLabel="true" MaxLength="200" />
        <my:ButtonNormal ID="save" runat="server" Text="Save" WithTransaction="true" OnClick="Save_Click" />
        <my:ButtonRedirect ID="reload" runat="server" Text="Reload" Url="Default.aspx" />
        <asp:BulletedList ID="names" runat="server" EnableViewState="false" />
        <my:Pager ID="pager" runat="server" OnPageIndexChanging="Pager_PageIndexChanging" />
    </form>
</body>
</html>
