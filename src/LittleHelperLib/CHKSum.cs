/*
 * Sums bytes into a 16-bit checksum that wraps on overflow, and each position from the data length
 * up to size adds 0xFF, e.g. [1, 2] with size 4 gives 513.
 */
using System;
using System.Linq;

namespace LittleHelperLib
{
    class ChkSum
    {
        internal static ushort CalcChkSum(byte[] data, UInt32 size = 0)
        {
            if (size == 0)
            {
                size = (UInt32)data.Count();
            }
            ushort chkSum = 0;

            foreach (var b in data)
                chkSum += b;
            for (int i = data.Count(); i < size; i++)
                chkSum += 0xff;

            return chkSum;
        }
    }
}
