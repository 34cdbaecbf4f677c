/*
 * Wraps a game memory address as a BaseObject and adds no members of its own.
 */
namespace ZalsaTia.GameObjects
{
    internal class Schedule : BaseObject
    {
        public Schedule(int memoryAddress) : base(memoryAddress)
        {
        }
    }
}
