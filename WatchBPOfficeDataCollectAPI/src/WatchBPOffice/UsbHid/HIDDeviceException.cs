/*
 * Exception for HID failures; two factories format its message, one adding the last Win32 error
 * code.
 */
namespace WatchBPOffice.UsbHid
{
    using System;
    using System.Runtime.InteropServices;

    internal class HIDDeviceException : ApplicationException
    {
        public HIDDeviceException(string strMessage): base(strMessage)
           {
           }
           public static HIDDeviceException GenerateWithWinError(string strMessage)
           {
                // The code prints as eight uppercase hex digits, so an error of 5 reads
                // WinEr:00000005.
                return new HIDDeviceException(String.Format("Msg:{0} WinEr:{1:X8}", strMessage, Marshal.GetLastWin32Error()));
           }
           public static HIDDeviceException GenerateError(string strMessage)
           {
                return new HIDDeviceException(String.Format("Msg:{0}", strMessage));
           }
    }
}
