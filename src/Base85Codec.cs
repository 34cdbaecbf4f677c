/*
 * Decodes Ascii85 text into bytes. Each group of five characters from '!' to 'u' is a base-85
 * number that WriteTuple writes as four big-endian bytes, 'z' stands for four zero bytes, and a
 * short final group is padded and then cut short. Invalid input throws.
 */
using System;
using System.IO;

internal static class Base85Codec
{
    #region "Variáveis Globais"
    /// <summary>
    /// Place values 85^4 down to 85^0 for the five digits of a group.
    /// </summary>
    private static readonly uint[] powers = new uint[]
    {
      52200625U,
      614125U,
      7225U,
      85U,
      1U
    };
    #endregion

    #region "Métodos"
    public static byte[] Decode(string s)
    {
        if (s == null)
            throw new Exception();

        int count = 0;
        uint tuple = 0;
        // Initial capacity only; five characters give at most four bytes.
        MemoryStream memoryStream = new MemoryStream(s.Length * 4 / 5);

        try
        {
            foreach (char ch in s)
            {
                // 'z' is special only between groups; inside a group it fails the range check
                // below and throws.
                if ((int)ch == 122 && count == 0)
                {
                    WriteTuple((Stream)memoryStream, 0U, 0);
                }
                else
                {
                    if ((int)ch < 33 || (int)ch > 117)
                        throw new Exception();

                    // checked makes a group worth more than uint.MaxValue throw an
                    // OverflowException.
                    tuple = checked(tuple + (uint)((long)powers[count] * ((int)ch - 33)));
                    ++count;

                    if (count == 5)
                    {
                        WriteTuple((Stream)memoryStream, tuple, 0);
                        count = 0;
                        tuple = 0U;
                    }
                }
            }

            // A single trailing character cannot encode even one byte.
            if (count == 1)
                throw new Exception();

            if (count > 1)
            {
                // Missing digits are padded with 84 ('u'), then one byte is dropped per missing
                // character: a final group of 3 characters gives bytesNotToWrite = 2, so two bytes
                // are written.
                for (int index = count; index < 5; ++index)
                    tuple = checked(tuple + 84U * powers[index]);

                WriteTuple((Stream)memoryStream, tuple, 5 - count);
            }
            return memoryStream.ToArray();
        }
        finally
        {
            memoryStream.Dispose();
        }
    }

    /// <summary>
    /// Writes value most significant byte first and stops early when bytesNotToWrite is 1 to 3.
    /// </summary>
    private static void WriteTuple(Stream stream, uint value, int bytesNotToWrite)
    {
        stream.WriteByte((byte)(value >> 24));
        if (bytesNotToWrite == 3)
            return;

        stream.WriteByte((byte)(value >> 16));
        if (bytesNotToWrite == 2)
            return;

        stream.WriteByte((byte)(value >> 8));
        if (bytesNotToWrite == 1)
            return;

        stream.WriteByte((byte)value);
    }
    #endregion
}
