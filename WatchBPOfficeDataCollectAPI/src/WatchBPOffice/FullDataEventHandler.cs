namespace WatchBPOffice
{
    /// <summary>
    /// 接收完整BP量測數據
    /// </summary>
    public delegate void FullDataEventHandler(object sender, FullDataEventArgs args);
}
