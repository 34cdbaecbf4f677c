/*
 * Wraps a contract clause record with a fixed layout: a 32-bit Flag at offset 0, a 32-bit Value at
 * 4, a type byte at 8 and a count byte at 9. How Value is read depends on Type: the listed clause
 * types go through CurrencyConverter in both directions, and every other type reads and writes the
 * raw integer.
 */
using ZalsaTia.Converters;
using System;

namespace ZalsaTia.GameObjects
{
	internal class Clausule : BaseObject
	{
		public Clausule(int memoryAddress) : base(memoryAddress)
		{

		}

		public ClausuleType Type
		{
			get
			{
                return (ClausuleType)ProcessMemory.ReadByte(this.MemoryAddress + 8);
			}

			set
			{
                ProcessMemory.WriteByte((byte)value, this.MemoryAddress + 8);
            }
		}

		public int Flag
        {
            get
            {
                return ProcessMemory.ReadInt32(this.MemoryAddress);
            }

			set
			{
                ProcessMemory.WriteInt32(value, this.MemoryAddress);
            }
		}
		
		public int Value
		{
			get
			{
				// Type is read from memory on every access, so changing Type changes how Value is
				// converted. When editing both, set Type first so the value is stored in the right
				// form.
				switch(this.Type)
				{
					// These nine types are converted between game currency and the currency in
					// use. Any other type, including a value missing from the enum, falls to the
					// raw default branch.
					case ClausuleType.MinimumFeeRelease:
					case ClausuleType.NonPromotionRelease:
					case ClausuleType.RelegationRelease:
					case ClausuleType.SeasonalLandmarkGoalBonus:
					case ClausuleType.MinimumFeeRelease_ForgeinClubs:
					case ClausuleType.SellOnFeeProfitPercentage:
					case ClausuleType.WageAfterReachingClubCareerLeagueGames:
					case ClausuleType.MinimumFeeRelease_HigherDivisionClubs:
					case ClausuleType.WageAfterReachingIntApps:
					{
                        return CurrencyConverter.ConvertToUsedCurrency(ProcessMemory.ReadInt32(this.MemoryAddress + 4), false);
					}
					default:
					{
                        return ProcessMemory.ReadInt32(this.MemoryAddress + 4);
					}
				}
			}
			
			set
			{
				switch(this.Type)
				{
					case ClausuleType.MinimumFeeRelease:
					case ClausuleType.NonPromotionRelease:
					case ClausuleType.RelegationRelease:
					case ClausuleType.SeasonalLandmarkGoalBonus:
					case ClausuleType.MinimumFeeRelease_ForgeinClubs:
					case ClausuleType.SellOnFeeProfitPercentage:
					case ClausuleType.WageAfterReachingClubCareerLeagueGames:
					case ClausuleType.MinimumFeeRelease_HigherDivisionClubs:
					case ClausuleType.WageAfterReachingIntApps:
					{
						ProcessMemory.WriteInt32(CurrencyConverter.ConvertToGameCurrency(value, false), this.MemoryAddress + 4);
						break;
					}
					default:
					{
						ProcessMemory.WriteInt32(value, this.MemoryAddress + 4);
						break;
					}
				}
			}
		}
		
		/// <summary>
		/// A single unsigned byte, so counts are limited to 0–255.
		/// </summary>
		public byte NumberOfGoalsOrGames
		{
			get
			{
                return ProcessMemory.ReadByte(this.MemoryAddress + 9);
			}

			set
			{
                ProcessMemory.WriteByte(value, this.MemoryAddress + 9);
			}
		}
	}
}
