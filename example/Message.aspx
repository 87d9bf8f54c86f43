<%@ Page Language="C#" %>
<%@ Import Namespace="MyControlsNew" %>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        BasePage from = Context.Handler as BasePage;
        if (from != null)
        {
            results.DataSource = from.ExecuteResults;
            results.DataBind();
        }
    }
</script>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>Message</title></head>
<body>
    <asp:BulletedList ID="results" runat="server" />
</body>
</html>
