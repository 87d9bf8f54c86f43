namespace MyControlsNew
{
    /// <summary>
    /// 页码改变时处理委托。
    /// </summary>
    public delegate void PageEventHandler(object sender, PageEventArgs e);
}
