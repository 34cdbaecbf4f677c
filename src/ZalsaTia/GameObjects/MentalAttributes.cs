/*
 * Maps mental attributes to signed bytes in another process's memory, each at its own CodeTable
 * offset. Each getter passes the raw byte through AttributesConverter.getGameUsedAttributeValue,
 * and each setter converts with setToGameAttributeValue before writing. The value a caller sees is
 * therefore the converted form, not the stored byte. Nothing is cached, so every access is a fresh
 * read or write, and writing one attribute leaves the other bytes untouched.
 */
using ZalsaTia.Converters;
using System;
using System.Windows;

namespace ZalsaTia.GameObjects
{
    class MentalAttributes : BaseObject
    {
        public MentalAttributes(int memoryAddress) : base(memoryAddress) { }

        public SByte Aggression
        {
            // A value written and then read back matches only as far as the two converter methods
            // invert each other.
            get { return AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(this.MemoryAddress + CodeTable.CodeByte03)); }
            set { ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), this.MemoryAddress + CodeTable.CodeByte03); }
        }

        public SByte Anticipation
        {
            get { return AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(this.MemoryAddress + CodeTable.CodeByte05)); }
            set { ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), this.MemoryAddress + CodeTable.CodeByte05); }
        }

        public SByte Bravery
        {
            get { return AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(this.MemoryAddress + CodeTable.CodeByte07)); }
            set { ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), this.MemoryAddress + CodeTable.CodeByte07); }
        }

        public SByte Composure
        {
            // Composure and Concentration sit at neighbouring CodeTable entries; each property
            // touches only its own byte.
            get { return AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(this.MemoryAddress + CodeTable.CodeByte10)); }
            set { ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), this.MemoryAddress + CodeTable.CodeByte10); }
        }

        public SByte Concentration
        {
            get { return AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(this.MemoryAddress + CodeTable.CodeByte11)); }
            set { ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), this.MemoryAddress + CodeTable.CodeByte11); }
        }

        public SByte Creativity
        {
            get { return AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(this.MemoryAddress + CodeTable.CodeByte14)); }
            set { ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), this.MemoryAddress + CodeTable.CodeByte14); }
        }

        public SByte Decisions
        {
            get { return AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(this.MemoryAddress + CodeTable.CodeByte16)); }
            set { ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), this.MemoryAddress + CodeTable.CodeByte16); }
        }

        public SByte Determination
        {
            // Determination follows the same conversion pair as every other property here.
            get { return AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(this.MemoryAddress + CodeTable.CodeByte17)); }
            set { ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), this.MemoryAddress + CodeTable.CodeByte17); }
        }

        public SByte Flair
        {
            get { return AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(this.MemoryAddress + CodeTable.CodeByte23)); }
            set { ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), this.MemoryAddress + CodeTable.CodeByte23); }
        }

        public SByte Influence
        {
            get { return AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(this.MemoryAddress + CodeTable.CodeByte28)); }
            set { ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), this.MemoryAddress + CodeTable.CodeByte28); }
        }

        public SByte OffTheBall
        {
            get { return AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(this.MemoryAddress + CodeTable.CodeByte37)); }
            set { ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), this.MemoryAddress + CodeTable.CodeByte37); }
        }

        public SByte Positioning
        {
            get { return AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(this.MemoryAddress + CodeTable.CodeByte42)); }
            set { ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), this.MemoryAddress + CodeTable.CodeByte42); }
        }

        public SByte Teamwork
        {
            get { return AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(this.MemoryAddress + CodeTable.CodeByte49)); }
            set { ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), this.MemoryAddress + CodeTable.CodeByte49); }
        }

        public SByte Workrate
        {
            // Workrate uses the last CodeTable entry that this class references.
            get { return AttributesConverter.getGameUsedAttributeValue(ProcessMemory.ReadSByte(this.MemoryAddress + CodeTable.CodeByte54)); }
            set { ProcessMemory.WriteSByte(AttributesConverter.setToGameAttributeValue(value), this.MemoryAddress + CodeTable.CodeByte54); }
        }
    }
}
