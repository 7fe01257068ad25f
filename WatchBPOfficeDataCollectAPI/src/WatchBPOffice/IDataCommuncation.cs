/*
 * Drivers implement this to check raw bytes, returning a string plus Data.
 */
using WatchBPOffice.Decode;

namespace WatchBPOffice
{
    public interface IDataCommuncation
    {
        /// <summary>
        ///  driver實作 偵測data的長度（依各家不同格式而定）
        /// </summary>
        string CheckDataSize(byte[] rawData, out Data data);
    }
}
