/*
 * Static helpers that convert device data between ASCII bytes, hex-digit text, numbers and binary
 * digit strings; each method works on its own and shares only the static ASCII encoding.
 */
using System;
using System.Text;

namespace WatchBPOffice.Decode
{
    public abstract class FormatTransfer
    {
        private static System.Text.Encoding ascii = System.Text.Encoding.ASCII;

        internal static string ByteToString(byte[] byteAry)
        {
            string text = ascii.GetString(byteAry);

            // Two NUL bytes decode to one NUL character; any other text must parse as hex, or
            // Convert.ToInt32 throws.
            if (text == "\0\0")
            {
                text = "\0";
                return text;
            }
            else
            {
                // The text is read as a hex code point, e.g. bytes "41" give 0x41 and so "A".
                int num = Convert.ToInt32(text, 16);

                string character = Char.ConvertFromUtf32(num);

                return character;
            }


        }

        internal static byte[] StringToByte(string str)
        {
            //用ascii[]中1byte的內容來描述0-9,a-z,A-Z,若要變成16進位,則會為00 31 00 32 .....
            //以利改寫可參考  http://msdn.microsoft.com/zh-tw/library/calx6ky3.aspx

            byte[] byteAry = ascii.GetBytes(str);

            // Each input character fills two slots, so input is limited to 10 characters; unused
            // slots stay zero.
            byte[] resultByte = new byte[20];

            for (int i = 0, index = 0; i < byteAry.Length; i++, index++)
            {
                // E.g. "1" is byte 0x31, formatted as "31", then stored as the bytes for '3' and
                // '1'.
                string uni = string.Format("{0:X2}", byteAry[i]);

                resultByte[index] = Convert.ToByte(uni[0]);
                resultByte[++index] = Convert.ToByte(uni[1]);
            }

            return resultByte;
        }

        internal static string To8bit(string a)
        {
            string _8bit = string.Empty;
            //2進位的長度

            if (a.Length != 8)
            {
                // Left-pads with zeros, e.g. "101" becomes "00000101"; strings of 8 or more
                // characters are returned unchanged.
                for (int i = a.Length; i < 8; i++)
                {
                    _8bit += "0";
                }
                _8bit += a;
            }
            else
                _8bit = a;

            return _8bit;
        }

        internal static string ByteToBinary(byte value)
        {
            return Convert.ToString(value, 2);
        }

        internal static string HexToBinary(string data)
        {
            int a = Convert.ToInt32(data, 16);

            // Values above 255 make Convert.ToByte throw; the result has no leading zeros, e.g.
            // "0A" gives "1010".
            byte value = Convert.ToByte(a);

            string binary = Convert.ToString(value, 2);

            return binary;

        }

        /// <summary>
        /// ASC
        /// </summary>
        public static string HexToASC(byte[] rawData, int size)
        {
            byte[] bArr = new byte[size];
            Array.Copy(rawData, bArr, size);

            return ascii.GetString(bArr);
        }

        internal static string HexToASC(byte[] rawData, int startIndex, int endIndex)
        {
            // endIndex is exclusive: bytes from startIndex up to endIndex minus one are read.
            byte[] b = new byte[endIndex - startIndex];
            Array.Copy(rawData, startIndex, b, 0, endIndex - startIndex);

            return ascii.GetString(b);
        }

        internal static string HexToASCComb(byte[] rawData, int startIndex, int endIndex)
        {
            // Only the two bytes at startIndex and endIndex are read, not the span between; "Er"
            // passes through, otherwise e.g. "7" and "8" give hex 78, returned as "120".
            string result = ascii.GetString(new byte[] { rawData[startIndex], rawData[endIndex] });

            if (result == "Er")
            {
                return result;
            }
            else
            {
                string strResult = Convert.ToInt32(result, 16).ToString();
                return strResult;
            }
           
        }
    }
}
