namespace WatchBPOffice.VallerixHid
{
    internal delegate void DataSendEventHandler(object sender, DataSendEventArgs args);
}
