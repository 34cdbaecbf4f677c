namespace ZalsaTia.GameObjects
{
    /// <summary>
    /// Agreement
    /// </summary>
    class Agreement : BaseObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Agreement"/> class.
        /// </summary>
        public Agreement(int memoryAddress)
            : base(memoryAddress)
        { }

        /// <summary>
        /// Gets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        public int ID
        {
            get
            {
                // The ID is read at FirstLimit and the name at SecondLimit. ToString returns Name
                // as read, without the empty-string substitution that the club Name applies.
                return ProcessMemory.ReadInt32(MemoryAddress + Limits.FirstLimit);
            }
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The Name.</value>
        public string Name
        {
            get
            {
                return ProcessMemory.ReadString(MemoryAddress + Limits.SecondLimit, null);
            }
        }
        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents this instance.</returns>
        public override string ToString()
        {
            return Name;
        }
    }
}
