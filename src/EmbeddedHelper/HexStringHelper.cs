/*
 * Byte-sequence helpers print each byte as unpadded uppercase hex followed by a space, alongside
 * two exception types that carry no message.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace EmbeddedHelper
{
    public class NotConnectedException : Exception
    {
    }

    public class UnknownRequestException : Exception
    {
    }

    public static class Extensions
    {
        public static string HexString(this IEnumerable<byte> value)
        {
            var strbuilder = new StringBuilder();
            foreach (var v in value)
            {
                // A byte of 10 gives "0xA " and 255 gives "0xFF ", so a non-empty result ends in a
                // space and an empty sequence gives "".
                strbuilder.AppendFormat("0x{0:X} ", v);
            }
            return strbuilder.ToString();
        }

        public static void WriteLine(this IEnumerable<byte> value)
        {
            foreach (var v in value)
            {
                Console.Write("0x{0:X} ", v);
            }
            Console.WriteLine();
        }
    }
}
