namespace ZalsaTia.GameObjects
{
    /// <summary>
    /// Holds only an address and reads nothing from memory.
    /// </summary>
    internal class Wind : BaseObject
    {
        public Wind(int memoryAddress) : base(memoryAddress)
        {
        }
    }
}
