/*
 * Reads and writes one 32-bit money value at offsetByte1 past a Finances record's address. Each
 * read converts the stored number through ConvertToUsedCurrency, and each write converts back
 * through ConvertToGameCurrency, so callers only ever see the converted amount.
 */
using ZalsaTia.Converters;

namespace ZalsaTia.GameObjects
{
    internal class FinanceValueAccessor
    {
        private Finances finances;

        public FinanceValueAccessor(Finances finances)
        {
            this.finances = finances;
        }

        public int ReadUsedCurrency()
        {
            return CurrencyConverter.ConvertToUsedCurrency(ProcessMemory.ReadInt32(finances.MemoryAddress + OffsetTable2.offsetByte1), false);
        }

        public void WriteCurrency(int value)
        {
            ProcessMemory.WriteInt32(CurrencyConverter.ConvertToGameCurrency(value, false), finances.MemoryAddress + OffsetTable2.offsetByte1);
        }
    }
}
