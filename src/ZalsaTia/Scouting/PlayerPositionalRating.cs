/*
 * Carries a player's actual and potential ratings, each with its best specific position. Both
 * ratings start at -1 until assigned, and their getters round to two decimals.
 */
using ZalsaTia.GameObjects;
using System;

namespace ZalsaTia.Scouting
{
    public class PlayerPositionalRating
    {
        double actualRating;
        double potentialRating;

        public PlayerPositionalRating()
        {
            this.actualRating = -1;
            this.potentialRating = -1;
        }

        public double ActualRating
        {
            get
            {
                // The full value is kept and rounding happens only on read. For example, a stored
                // 7.456 reads back as 7.46, and Math.Round's default sends exact midpoints to the
                // even digit.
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
        public EnumPlayerPositions ActualBestPos { get; set; }
        public EnumPlayerPositions PotentialBestPos { get; set; }
    }
}
