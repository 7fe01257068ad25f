/*
 * Delegate signature for handlers of message events carrying MsgEventArgs.
 */
namespace WatchBPOffice
{
    public delegate void MsgEventHandler(object sender, MsgEventArgs args);
}
