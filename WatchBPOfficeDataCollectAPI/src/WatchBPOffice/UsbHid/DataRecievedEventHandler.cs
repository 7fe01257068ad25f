/*
 * Internal delegate signature for handlers of USB HID data-received events.
 */
namespace WatchBPOffice.UsbHid
{
    internal delegate void DataRecievedEventHandler(object sender, DataRecievedEventArgs args);
}
