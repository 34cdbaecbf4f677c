/*
 * Wraps one clause record in the game process's memory and reads or writes its fields at offsets
 * from MemoryAddress, using ProcessMemory and the layout values in MemoryLayout. Nothing is cached
 * in the object, so every property read goes back to live memory. The Type getter classifies a
 * record by comparing its first word with three clause ids stored in MemoryLayout. While any of
 * those ids is still -1, it guesses the kind of clause from the record's contents and stores the
 * id it finds. Club and Value read Type first and then pick one of two offsets, so reading them
 * can set those shared ids as a side effect.
 */
using System;
using ZalsaTia.Converters;

namespace ZalsaTia.GameObjects
{
		/// <summary>
		/// Each instance is a view onto a single record located at MemoryAddress, which BaseObject
		/// holds.
		/// </summary>
		internal class PlayerClause : BaseObject
		{
				public PlayerClause(Int32 memoryAddress)
						: base(memoryAddress)
				{
				}

				/// <summary>
				/// This is the same word at offset 0 that the Type getter compares with the stored
				/// clause ids.
				/// </summary>
				public Int32 ClauseId
				{
						get { return ProcessMemory.ReadInt32(MemoryAddress + 0x0); }
				}

				public ClauseType Type
				{
						get
						{
								// Any id that has already been learned is matched directly here,
								// before any guessing, so a known id never goes through the checks
								// below again.
								Int32 actualType = ProcessMemory.ReadInt32(MemoryAddress + 0x0);

								if (actualType == MemoryLayout.Index01)
								{
										return ClauseType.AppearenceMoney;
								}
								if (actualType == MemoryLayout.Index02)
								{
										return ClauseType.PlayerBuyBack;
								}
								if (actualType == MemoryLayout.Index03)
								{
										return ClauseType.SellOnClause;
								}

								//Since one of these 3 bonus types hasn't been found, suppose the current is one of those
								if (MemoryLayout.Index01 == -1 || MemoryLayout.Index02 == -1 || MemoryLayout.Index03 == -1)
								{
										//Check for an appearance clause
										if (MemoryLayout.Index01 == -1 && AppearenceType != AppearenceType.Unknown && NeededValue > 0 && ActualValue >= 0)
										{
												// From here on, every record whose first word equals
												// this id is classified at the first comparison
												// above. For example, a record with appearance byte
												// 2, NeededValue 10 and ActualValue 3 fixes Index01
												// to its own ClauseId.
												MemoryLayout.Index01 = ClauseId;

												// The source is told that clause ids were learned
												// only if it implements IChangeTracker; any other
												// source is left alone.
												if (GameSession2.GetInstance().GetSource() is IChangeTracker)
														((IChangeTracker) GameSession2.GetInstance().GetSource()).RecordLoadClauses(true);

												return ClauseType.AppearenceMoney;
										}

										//Check for a sell-on clause
										if (MemoryLayout.Index03 == -1 && (Percentage > 0 && Percentage <= 100))
										{
												MemoryLayout.Index03 = ClauseId;

												if (GameSession2.GetInstance().GetSource() is IChangeTracker)
														((IChangeTracker) GameSession2.GetInstance().GetSource()).RecordLoadClauses(true);

												return ClauseType.SellOnClause;
										}

										//Check for a buyback clause - the clause club has to be your own club
										if (MemoryLayout.Index02 == -1)
										{
												// The club pointer at Setting08 is compared with
												// DataLoader.Clubs[0], which this code treats as the
												// user's own club.
												Club clauseClub = new Club(ProcessMemory.ReadInt32(MemoryAddress + MemoryLayout.Setting08));
												Club YourClub = DataLoader.Clubs[0];

												// The first word stored at each club's address is
												// compared, not the two addresses themselves, so two
												// different wrappers of the same club still match.
												int a = ProcessMemory.ReadInt32(clauseClub.MemoryAddress);
												int b = ProcessMemory.ReadInt32(YourClub.MemoryAddress);

												if (a == b)
												{
														MemoryLayout.Index02 = ClauseId;

														if (GameSession2.GetInstance().GetSource() is IChangeTracker)
																((IChangeTracker) GameSession2.GetInstance().GetSource()).RecordLoadClauses(true);

														return ClauseType.PlayerBuyBack;
												}
												else
														return ClauseType.Unknown;
										}

										// This line is reached when the buyback id is already
										// known and neither the appearance check nor the sell-on
										// check matched.
										return ClauseType.Unknown;
								}
								else
										return ClauseType.Unknown;
						}
				}

				public Int32 PlayerUID
				{
						// The setter writes the raw value, so it changes which player the clause
						// belongs to without checking that such a player exists.
						get { return ProcessMemory.ReadInt32(MemoryAddress + MemoryLayout.Setting01); }
						set { ProcessMemory.WriteInt32(value, MemoryAddress + MemoryLayout.Setting01); }
				}

				public Player Player
				{
						get
						{
								Int32 uid = PlayerUID;
								// The value is null when the player list has not been loaded or
								// when no loaded player has this ID.
								return DataLoader.Players == null ? null : DataLoader.Players.Find(p => p.ID == uid);
						}
				}

				public Club Club
				{
						get
						{
								// Appearance and tribunal clauses keep their club pointer at
								// Setting02, and every other type keeps it at Setting08. A record
								// whose type is Unknown therefore uses Setting08.
								switch (Type)
								{
										case ClauseType.AppearenceMoney:
										case ClauseType.TribunalCase:
												return new Club(ProcessMemory.ReadInt32(MemoryAddress + MemoryLayout.Setting02));
										default:
												return new Club(ProcessMemory.ReadInt32(MemoryAddress + MemoryLayout.Setting08));
								}
						}
						set
						{
								switch (Type)
								{
										case ClauseType.AppearenceMoney:
										case ClauseType.TribunalCase:
												// The stored value is the club wrapper's memory
												// address, so the clause points at the same record
												// that the given Club wraps.
												ProcessMemory.WriteInt32(value.MemoryAddress, MemoryAddress + MemoryLayout.Setting02);
												break;
										default:
												ProcessMemory.WriteInt32(value.MemoryAddress, MemoryAddress + MemoryLayout.Setting08);
												break;
								}
						}
				}

				public Int32 Value
				{
						get
						{
								// The same type split as Club applies here: Setting03 is used for
								// appearance and tribunal clauses, Setting09 otherwise. The raw
								// game amount is converted to the currency in use.
								switch (Type)
								{
										case ClauseType.AppearenceMoney:
										case ClauseType.TribunalCase:
												return CurrencyConverter.ConvertToUsedCurrency(ProcessMemory.ReadInt32(MemoryAddress + MemoryLayout.Setting03), false);
										default:
												return CurrencyConverter.ConvertToUsedCurrency(ProcessMemory.ReadInt32(MemoryAddress + MemoryLayout.Setting09), false);
								}
						}
						set
						{
								switch (Type)
								{
										case ClauseType.AppearenceMoney:
										case ClauseType.TribunalCase:
												// The value is converted back to game currency
												// before it is written, reversing the conversion the
												// getter applies.
												ProcessMemory.WriteInt32(CurrencyConverter.ConvertToGameCurrency(value, false), MemoryAddress + MemoryLayout.Setting03);
												break;
										default:
												ProcessMemory.WriteInt32(CurrencyConverter.ConvertToGameCurrency(value, false), MemoryAddress + MemoryLayout.Setting09);
												break;
								}
						}
				}

				/// <summary>
				/// This signed byte is also read by the appearance check in Type, which accepts it
				/// only when it is above 0.
				/// </summary>
				public SByte NeededValue
				{
						get { return (ProcessMemory.ReadSByte(MemoryAddress + MemoryLayout.Setting04)); }
						set { ProcessMemory.WriteSByte(value, MemoryAddress + MemoryLayout.Setting04); }
				}

				public SByte ActualValue
				{
						// The appearance check in Type accepts this value only when it is 0 or
						// more.
						get { return (ProcessMemory.ReadSByte(MemoryAddress + MemoryLayout.Setting05)); }
						set { ProcessMemory.WriteSByte(value, MemoryAddress + MemoryLayout.Setting05); }
				}

				public AppearenceType AppearenceType
				{
						get
						{
								// Raw bytes 0 to 3 map to the four known kinds, and every other
								// byte maps to Unknown. The appearance check in Type relies on
								// this mapping.
								switch (ProcessMemory.ReadByte(MemoryAddress + MemoryLayout.Setting06))
								{
										case 0:
												return AppearenceType.AfterLeagueAppearences;
										case 1:
												return AppearenceType.International;
										case 2:
												return AppearenceType.PerLeagueAppearence;
										case 3:
												return AppearenceType.MinimumLeagueGoals;
										default:
												return AppearenceType.Unknown;
								}
						}
						set
						{
								// Unknown matches none of the branches below, so assigning it
								// leaves memory unchanged.
								if (value == AppearenceType.AfterLeagueAppearences)
										ProcessMemory.WriteSByte(0, MemoryAddress + MemoryLayout.Setting06);
								else if (value == AppearenceType.International)
										ProcessMemory.WriteSByte(1, MemoryAddress + MemoryLayout.Setting06);
								else if (value == AppearenceType.PerLeagueAppearence)
										ProcessMemory.WriteSByte(2, MemoryAddress + MemoryLayout.Setting06);
								else if (value == AppearenceType.MinimumLeagueGoals)
										ProcessMemory.WriteSByte(3, MemoryAddress + MemoryLayout.Setting06);
						}
				}

				public SByte Percentage
				{
						// The sell-on check in Type treats values from 1 to 100 as a valid
						// percentage.
						get { return (ProcessMemory.ReadSByte(MemoryAddress + MemoryLayout.Setting07)); }
						set { ProcessMemory.WriteSByte(value, MemoryAddress + MemoryLayout.Setting07); }
				}

				public string PRINT_DEBUG()
				{
						// Type is read once into a local here, so any classification side effect
						// happens a single time for the whole string.
						ClauseType type = Type;
						Player player = this.Player;

						// The short form is used only when the player resolves and the type is
						// appearance or tribunal. Every other case falls through to the full dump
						// below.
						if (player != null)
						{
								switch (type)
								{
										case ClauseType.AppearenceMoney:
												return player + StringResolver.ResolveString(982713884) + this.Club.Name + StringResolver.ResolveString(982713899) + this.Value +
													 StringResolver.ResolveString(982713916) + NeededValue + StringResolver.ResolveString(982713942) + ActualValue;
										case ClauseType.TribunalCase:
												return player + StringResolver.ResolveString(982713884) + this.Club.Name + StringResolver.ResolveString(982713899) + this.Value +
													 StringResolver.ResolveString(982713963) + Percentage;
								}
						}

						// Both club offsets and both value offsets are read regardless of the
						// type, so the dump also shows the slots that the current type does not
						// use.
						Club CA = new Club(ProcessMemory.ReadInt32(MemoryAddress + MemoryLayout.Setting02));
						Club CB = new Club(ProcessMemory.ReadInt32(MemoryAddress + MemoryLayout.Setting08));

						Int32 VA = CurrencyConverter.ConvertToUsedCurrency(ProcessMemory.ReadInt32(MemoryAddress + MemoryLayout.Setting03), false);
						Int32 VB = CurrencyConverter.ConvertToUsedCurrency(ProcessMemory.ReadInt32(MemoryAddress + MemoryLayout.Setting09), false);

						return StringResolver.ResolveString(982713985) + this.ClauseId.ToString(StringResolver.ResolveString(982729158)) + StringResolver.ResolveString(982713997) + type.ToString() + StringResolver.ResolveString(982732689) + this.PlayerUID +
							 StringResolver.ResolveString(982714012) + CA.Name + StringResolver.ResolveString(982714029) + CB.Name + StringResolver.ResolveString(982714046) + VA +
							 StringResolver.ResolveString(982714064) + VB + StringResolver.ResolveString(982714082) + Percentage + StringResolver.ResolveString(982714102) + NeededValue + StringResolver.ResolveString(982714123) + ActualValue +
							 StringResolver.ResolveString(982714144) + this.AppearenceType;
				}

				public override string ToString()
				{
						// Unlike PRINT_DEBUG, this does not require the player to resolve. A null
						// Player concatenates as empty text.
						switch (Type)
						{
								case ClauseType.AppearenceMoney:
										return this.Player + StringResolver.ResolveString(982713884) + this.Club.Name + StringResolver.ResolveString(982713899) + this.Value +
											 StringResolver.ResolveString(982713916) + NeededValue + StringResolver.ResolveString(982713942) + ActualValue;
								case ClauseType.TribunalCase:
										return this.Player + StringResolver.ResolveString(982713884) + this.Club.Name + StringResolver.ResolveString(982713899) + this.Value +
											 StringResolver.ResolveString(982713963) + Percentage;
								default:
										// Both offset pairs are shown for unclassified records
										// because the type does not yet say which pair holds the
										// real data.
										Club CA = new Club(ProcessMemory.ReadInt32(MemoryAddress + MemoryLayout.Setting02));
										Club CB = new Club(ProcessMemory.ReadInt32(MemoryAddress + MemoryLayout.Setting08));

										Int32 V = CurrencyConverter.ConvertToUsedCurrency(ProcessMemory.ReadInt32(MemoryAddress + MemoryLayout.Setting03), false);
										Int32 V1 = CurrencyConverter.ConvertToUsedCurrency(ProcessMemory.ReadInt32(MemoryAddress + MemoryLayout.Setting09), false);

										return StringResolver.ResolveString(982714168) + this.ClauseId.ToString(StringResolver.ResolveString(982729158)) + StringResolver.ResolveString(982732697) +
										this.Player + StringResolver.ResolveString(982714181) + CA.Name + StringResolver.ResolveString(982714199) + CB.Name + StringResolver.ResolveString(982714217) + V + StringResolver.ResolveString(982714237) + V1 + StringResolver.ResolveString(982713963) + Percentage + StringResolver.ResolveString(982714257) + NeededValue + StringResolver.ResolveString(982714280) + ActualValue +
										       StringResolver.ResolveString(982714303) + this.AppearenceType;
						}
				}
		}
}
