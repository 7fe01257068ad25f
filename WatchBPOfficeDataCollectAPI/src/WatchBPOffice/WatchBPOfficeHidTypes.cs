/*
 * Holds the exception type and the event-argument classes that carry either a decoded Data record
 * or a message string, each paired with its raw frame bytes.
 */
using System;
using System.Security.Cryptography;
using System.Windows.Forms;
using WatchBPOffice;
using WatchBPOffice.Decode;

namespace WatchBPOffice
{
    class NotValidKeyException : Exception
    {
        public NotValidKeyException(string message)
            : base(message) { }
    }

    #region Delegate宣告區
    public class FullDataEventArgs : EventArgs
    {
        /// <summary>
        /// Set only in the constructor, and the array reference is stored as given, so later
        /// changes to that array are visible here.
        /// </summary>
        public byte[] rawData { get; private set; }
        public Data data { get; private set; }

        public FullDataEventArgs(Data data, byte[] rawData)
        {
            this.rawData = rawData;
            this.data = data;
        }
    }

    public class MsgEventArgs : EventArgs
    {
        public string Msg { get; private set; }
        public byte[] rawData { get; private set; }

        public MsgEventArgs(string Msg, byte[] rawData)
        {
            this.Msg = Msg;
            this.rawData = rawData;
        }
    }




    #endregion
}
