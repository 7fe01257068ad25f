namespace WatchBPOffice.VallerixHid
{
    internal delegate void DataRecievedEventHandler(object sender, DataRecievedEventArgs args);
}
