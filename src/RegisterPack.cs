/*
 * Value type with three 32-bit words and three smaller fields laid out in declaration order. Its
 * methods read or replace each word whole, or replace only its low 8 or 16 bits and leave the
 * upper bits alone.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential)]
internal struct RegisterPack
{
    #region Campos/Atributos
    private uint word0; //4 bytes
    private uint word1; //4bytes
    private uint word2; //4bytes
    /// <summary>
    /// With default packing, one padding byte follows this field, so extraShort0 starts at offset
    /// 14.
    /// </summary>
    private System.Byte extraByte; //1byte
    private System.UInt16 extraShort0; //2bytes
    private System.UInt16 extraShort1; //2bytes
    #endregion

    #region Métodos Get/Set
    #region word0
    internal uint GetWord0()
    {
        return this.word0;
    }
    /// <summary>
    /// As a struct, a copy of RegisterPack is changed by these setters, and the value it was copied
    /// from is left as it was.
    /// </summary>
    internal void SetWord0(uint value)
    {
        this.word0 = value;
    }
    #endregion

    #region word1
    internal uint GetWord1()
    {
        return this.word1;
    }
    internal void SetWord1(uint value)
    {
        this.word1 = value;
    }
    #endregion

    #region word2
    internal uint GetWord2()
    {
        return this.word2;
    }
    internal void SetWord2(uint value)
    {
        this.word2 = value;
    }
    #endregion

    #region word2 - byte baixo
    internal System.Byte GetWord2LowByte()
    {
        // The cast keeps only the lowest 8 bits of word2.
        return (System.Byte)GetWord2();
    }
    internal void SetWord2LowByte(System.Byte value)
    {
        // Clears the low byte by subtracting it, then adds value, which cannot carry into the
        // higher bits: word2 0x12345678 with value 0xAB becomes 0x12345600, then 0x123456AB.
        SetWord2(GetWord2() - (GetWord2() & 0x000000FF));
        SetWord2(GetWord2() + value);
    }
    #endregion

    #region word1 - 16 bits baixos
    internal System.UInt16 GetWord1LowUShort()
    {
        return (System.UInt16)GetWord1();
    }
    internal void SetWord1LowUShort(System.UInt16 value)
    {
        // Same clear-then-add step on the low 16 bits of word1: 0xAAAA1234 with value 0x00FF gives
        // 0xAAAA00FF.
        SetWord1(GetWord1() - (GetWord1() & 0x0000FFFF));
        SetWord1(GetWord1() + value);
    }
    #endregion

    #region word0 - 16 bits baixos
    internal System.UInt16 GetWord0LowUShort()
    {
        return (System.UInt16)GetWord0();
    }
    internal void SetWord0LowUShort(System.UInt16 value)
    {
        SetWord0(GetWord0() - (GetWord0() & 0x0000FFFF));
        SetWord0(GetWord0() + value);
    }
    #endregion
    #endregion
}
