/*
 * Internal delegate signature for handlers of USB HID data-send events.
 */
namespace WatchBPOffice.UsbHid
{
    internal delegate void DataSendEventHandler(object sender, DataSendEventArgs args);
}
