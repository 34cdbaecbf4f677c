/*
 * Wraps one club loan record: the amount at offset 0, the end date at 12, the start date at 20 and
 * the lender kind as one byte at 24. The amount is converted between game currency and the
 * currency in use on every read and write. Club.Loans builds these objects from the club's loan
 * pointer list.
 */
using ZalsaTia.Converters;
using System;

namespace ZalsaTia.GameObjects
{
    internal class ClubDebt : BaseObject
    {
        public ClubDebt(int memoryAddress) : base(memoryAddress)
        {
        }

        public int Amount
        {
            get
            {
                return CurrencyConverter.ConvertToUsedCurrency(ProcessMemory.ReadInt32(this.MemoryAddress), false);
            }

            set
            {
                ProcessMemory.WriteInt32(CurrencyConverter.ConvertToGameCurrency(value, false), this.MemoryAddress);
            }
        }

        public MoneyLoanedFrom LoanedFrom
        {
            get
            {
                return (MoneyLoanedFrom)ProcessMemory.ReadByte(this.MemoryAddress + 24);
            }

            set
            {
                ProcessMemory.WriteByte((byte)value, this.MemoryAddress + 24);
            }
        }

        /// <summary>
        /// Both dates are virtual, so a subclass can read them from other offsets. In this layout
        /// the end date comes before the start date.
        /// </summary>
        public virtual DateTime EndDate
        {
            get
            {
                return ProcessMemory.ReadDate(this.MemoryAddress + 12);
            }

            set
            {
                ProcessMemory.WriteDate(value, this.MemoryAddress + 12);
            }
        }

        public virtual DateTime StartDate
        {
            get
            {
                return ProcessMemory.ReadDate(this.MemoryAddress + 20);
            }

            set
            {
                ProcessMemory.WriteDate(value, this.MemoryAddress + 20);
            }
        }
    }
}
