/*
 * Wraps a single-precision float at the given address in the game's memory as a read/write
 * coefficient.
 */
namespace ZalsaTia.GameObjects
{
    using System;
    using ZalsaTia;

    class EuroCoefficient : BaseObject
    {
        public EuroCoefficient(Int32 memoryAddress) : base(memoryAddress) { }
        public Single Coefficient { get { return ProcessMemory.ReadSingle(MemoryAddress); } set { ProcessMemory.WriteSingle(value, MemoryAddress); } }
    }
}
