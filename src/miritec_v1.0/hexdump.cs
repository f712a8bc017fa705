/*
 * Turns a byte array into hex-dump text: each row holds an eight-digit hex offset, the row's bytes
 * as hex pairs with an extra gap after every eighth, then the same bytes as characters. Column
 * positions are computed once, one char buffer is rewritten per row and appended to a
 * StringBuilder, and each row ends with Environment.NewLine.
 */
using System;
using System.Text;

namespace miritec
{
    class hexdump
    {
        /// 以十六进制格式输出
        ///         
        /// 源字节数组
        /// 每行显示的字节数
        /// 十六进制格式化后的字符串
        public static string HexDump(byte[] bytes, int bytesPerLine = 16)
        {
            if (bytes == null) return "<null>";
            int bytesLength = bytes.Length;

            char[] HexChars = "0123456789ABCDEF".ToCharArray();            //用来获取字符的

            int firstHexColumn =
                  8                   // 8位的偏移量
                + 3;                  // 三个空格

            // With the default 16 bytes per line this is 11 + 48 + 1 + 2 = 62.
            int firstCharColumn = firstHexColumn
                + bytesPerLine * 3       // - 每行字节数 * 每个字节要用两字符来表示 + 每个字符后带一个空格        
                + (bytesPerLine - 1) / 8 // - 每8个字符，中间会多一个空格，减1表示第一个不需要空格
                + 2;                  // - 和下面的字符打印相隔两个字符

            int lineLength = firstCharColumn
                + bytesPerLine           // - 右则打印的字符          
                + Environment.NewLine.Length; // - 换行符            

            char[] line = (new String(' ', lineLength - Environment.NewLine.Length) + Environment.NewLine).ToCharArray();
            // Rounds up: 17 bytes at 16 per line gives (17 + 15) / 16 = 2 rows; a bytesPerLine of
            // zero throws DivideByZeroException here.
            int expectedLines = (bytesLength + bytesPerLine - 1) / bytesPerLine;
            StringBuilder result = new StringBuilder(expectedLines * lineLength);

            for (int i = 0; i < bytesLength; i += bytesPerLine)
            {
                line[0] = HexChars[(i >> 28) & 0xF];
                line[1] = HexChars[(i >> 24) & 0xF];
                line[2] = HexChars[(i >> 20) & 0xF];
                line[3] = HexChars[(i >> 16) & 0xF];
                line[4] = HexChars[(i >> 12) & 0xF];
                line[5] = HexChars[(i >> 8) & 0xF];
                line[6] = HexChars[(i >> 4) & 0xF];
                line[7] = HexChars[(i >> 0) & 0xF];

                int hexColumn = firstHexColumn;//每一行的标记
                int charColumn = firstCharColumn;

                for (int j = 0; j < bytesPerLine; j++)
                {
                    if (j > 0 && (j & 7) == 0) hexColumn++;
                    // Past the data's end the slots are blanked, because the reused buffer still
                    // holds the previous row; this pads a short last row.
                    if (i + j >= bytesLength)
                    {
                        line[hexColumn] = ' ';
                        line[hexColumn + 1] = ' ';
                        line[charColumn] = ' ';
                    }
                    else
                    {
                        byte b = bytes[i + j];
                        line[hexColumn] = HexChars[(b >> 4) & 0xF];
                        line[hexColumn + 1] = HexChars[b & 0xF];
                        // Bytes below 32 show as a middle dot; others are cast straight to char,
                        // so 0x41 shows as 'A'.
                        line[charColumn] = b < 32 ? '·' : (char)b;
                    }
                    hexColumn += 3;
                    charColumn++;
                }
                result.Append(line);
            }
            return result.ToString();
        }
    }
}
