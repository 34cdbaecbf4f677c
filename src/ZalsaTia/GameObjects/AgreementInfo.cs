namespace ZalsaTia.GameObjects
{
    /// <summary>
    /// AgreementInfo
    /// </summary>
    class AgreementInfo : BaseObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AgreementInfo"/> class.
        /// </summary>
        public AgreementInfo(int memoryAddress)
            : base(memoryAddress)
        { }

        public Agreement Agreement
        {
            get
            {
                // The first 4 bytes of this object hold the agreement's address. The setter needs
                // a non-null agreement.
                return new Agreement(ProcessMemory.ReadInt32(this.MemoryAddress));
            }
            set 
            {
                ProcessMemory.WriteInt32(value.MemoryAddress, MemoryAddress);
            }
        }
    }
}
