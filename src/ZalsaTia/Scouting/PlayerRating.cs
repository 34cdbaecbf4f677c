/*
 * Holds actual and potential ratings like PlayerPositionalRating, but pairs them with best general
 * positions, plus an integer PlayerMemoryAddress. Ratings start at -1 and read back rounded to two
 * decimals. The constructor leaves the positions and the address alone, so they hold their zero
 * defaults until set.
 */
using ZalsaTia.GameObjects;
using System;

namespace ZalsaTia.Scouting
{
    public class PlayerRating
    {
        double actualRating;
        double potentialRating;
        EnumPlayerGeneralPositions _ActualBestPos;
        EnumPlayerGeneralPositions _PotentialBestPos;
        int _PlayerMemoryAddress;

        public PlayerRating()
        {
            this.actualRating = -1;
            this.potentialRating = -1;
        }

        /// <summary>
        /// A plain pass-through with no checks, reading 0 until assigned.
        /// </summary>
        public int PlayerMemoryAddress
        {
            get
            {
                return _PlayerMemoryAddress;
            }
            set
            {
                _PlayerMemoryAddress = value;
            }
        }

        public double ActualRating
        {
            get
            {
                // The unset -1 reads back unchanged, while 3.14159 reads as 3.14.
                return Math.Round(actualRating, 2);
            }
            set
            {
                this.actualRating = value;
            }
        }
        public double PotentialRating
        {
            get
            {
                return Math.Round(potentialRating, 2);
            }
            set
            {
                this.potentialRating = value;
            }
        }
        /// <summary>
        /// Until set, this holds the enum's zero value, not a marker of being unset.
        /// </summary>
        public EnumPlayerGeneralPositions ActualBestPos
        {
            get
            {
                return _ActualBestPos;
            }
            set
            {
                _ActualBestPos = value;
            }
        }
        public EnumPlayerGeneralPositions PotentialBestPos
        {
            get
            {
                return _PotentialBestPos;
            }
            set
            {
                _PotentialBestPos = value;
            }
        }
    }
}
