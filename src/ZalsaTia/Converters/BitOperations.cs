using System;

namespace ZalsaTia.Converters
{
    #region asmLibrary



    /// <summary>
    /// Extension helpers that mirror single x86 instructions. Each result is cut to the width of
    /// its first operand.
    /// </summary>
    static class BitOperations
    {

        internal static UInt32 xor(this UInt32 a, UInt32 b)
        {
            return a ^ b;//xor eax, ebx
        }
        internal static UInt16 xor(this UInt16 a, UInt32 b)
        {
            return (UInt16)(a ^ b);//xor ax, bx
        }
        internal static byte xor(this byte a, UInt32 b)
        {
            return (byte)(a ^ b);//xor al, bl
        }
        internal static UInt32 not(this UInt32 a)
        {
            return ~a;//NOT eax
        }
        internal static UInt16 not(this UInt16 a)
        {
            return (UInt16)~a;//NOT ax
        }
        internal static byte not(this byte a)
        {

            return (byte)~a;//NOT al
        }
        /// <summary>
        /// A negative b is reinterpreted as unsigned, so -1 keeps every bit of a.
        /// </summary>
        internal static UInt32 and(this UInt32 a, Int32 b)
        {
            return (UInt32)((UInt64)a & (UInt32)b);//and eax,ebx
        }


        internal static UInt16 and(this UInt16 a, Int32 b)
        {
            return (UInt16)(a & b);//and ax, bx
        }

        internal static byte and(this byte a, Int32 b)
        {
            return (byte)(a & b);//and al,b
        }



        /// <summary>
        /// For example, rol(0x8001, 1) gives 0x0003. With bits 0 the value comes back unchanged,
        /// because original &gt;&gt; 16 is 0.
        /// </summary>
        internal static UInt16 rol(this UInt16 original, UInt16 bits)
        {

            // shl ax where <ax> are the 16 bits of <original>
            // shr ax, 16-<bits>
            // or ax, <ax>
            return (UInt16)((original << bits) |
                (original >> (16 - bits)));
        }

        /// <summary>
        /// C# takes 32-bit shift counts modulo 32, so with bits 0 or 32 the original is returned.
        /// </summary>
        internal static UInt32 rol(this UInt32 original, Int32 bits)
        {
            var result = (original << bits) |
                (original >> (32 - bits));//rol v,bit 


            return result;
        }

        internal static UInt32 ror(this UInt32 original, Int32 bits)
        {
            var result = (original >> bits) |
                (original << (32 - bits));//ror v,bits
            return result;
        }






        internal static UInt16 ror(this UInt16 original, Int32 bits)
        {
            UInt16 result = (UInt16)((original >> bits) |
                (original << (16 - bits)));
            return result;
        }
    }
    #endregion
}
