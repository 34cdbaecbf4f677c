namespace ZalsaTia.GameObjects
{
    /// <summary>
    /// Holds only its address; no fields are read.
    /// </summary>
    internal class TreatedAsUEInfo : BaseObject
    {
        public TreatedAsUEInfo(int memoryAddress) : base(memoryAddress)
        {
        }
    }
}
