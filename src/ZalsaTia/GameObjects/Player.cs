/*
 * Exposes one player record held in another process's memory as typed properties, each reading or
 * writing fixed offsets from MemoryAddress through ProcessMemory on every access instead of
 * keeping copies. Nested data such as contracts, injuries, bans, relations, lived-in countries and
 * interested clubs is reached by following stored pointers to arrays of 4-byte addresses or
 * 12-byte relation records. Their counts come from ProcessMemory.GetRecordCount, and a count that
 * looks too large gives null or an empty list instead of a walk through memory. Higher-level
 * members such as Number, MakeHomeGrown and RegisterToUEFA combine these readers and rewrite
 * relation records in place. Apart from the PlayerValuer helper, only the transfer flag and the
 * scouting rating are cached on the instance. Export methods write the player to semicolon text or
 * XML by reflection over the attribute groups, and ImportFromXML walks such a file to write values
 * back into memory.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;
using ZalsaTia.Converters;
using ZalsaTia.Scouting;
using System.IO;

namespace ZalsaTia.GameObjects
{
	/// <summary>
	/// Players sort by DisplayedName through both CompareTo overloads, and ToString returns the
	/// same name.
	/// </summary>
	[Serializable()]
	class Player: Person, IComparable<Player>
	{
		#region --Private vars--

		/// <summary>
		/// _isTransfer holds the cached answer of isTransfering, and _isTransferLido marks that it
		/// has been computed. Neither is ever reset, so a transfer that starts or ends after the
		/// first read is not seen by this instance.
		/// </summary>
		bool _isTransfer;
		bool _isTransferLido = false;
		/// <summary>
		/// Valuer created in the constructor for this player; CA, PA and AskValue all delegate to
		/// it.
		/// </summary>
		PlayerValuer tmp = null;
		/// <summary>
		/// _Rating and lastRatingCalculation together cache the PlayerRating result and the in-game
		/// date it was computed on; PlayerRating decides when to refresh them.
		/// </summary>
		public PlayerRating _Rating = null;
		DateTime lastRatingCalculation;

		#endregion --Private vars--

		#region --Constructors--

		/// <summary>
		/// The base Person is built on the person part at memoryAddress + TableOffset23, then
		/// MemoryAddress is set back to memoryAddress so every offset in this class is relative to
		/// the player record start. tmp is created after that reset, so the valuer receives an
		/// instance whose address already points at the player record.
		/// </summary>
		public Player(int memoryAddress) : base(memoryAddress + OffsetTable4.TableOffset23)
		{
			this.MemoryAddress = memoryAddress;
			tmp = new PlayerValuer(this);
		}

		#endregion --Constructors--

		#region -- Properties --
		#region - Generic -

		[ShowInGUI(false), System.ComponentModel.ReadOnly(true)]
		public virtual int TeamAddress
		{
			get
			{
				// Pointer to the player's current team. Number, DaysInCountry and other members
				// treat 0 or a negative value as no team through their > 0 checks.
				return ProcessMemory.ReadInt32(MemoryAddress + OffsetTable4.TableOffset29);
			}
			set
			{
				ProcessMemory.WriteInt32(value, MemoryAddress + OffsetTable4.TableOffset29);
			}
		}

		[ShowInGUI(false), System.ComponentModel.ReadOnly(true)]
		public virtual int NationalTeamAddress
		{
			get
			{
				// The national team pointer sits 4 bytes before the club team pointer.
				return ProcessMemory.ReadInt32(MemoryAddress + OffsetTable4.TableOffset29 - 4);
			}
			set
			{
				ProcessMemory.WriteInt32(value, MemoryAddress + OffsetTable4.TableOffset29 - 4);
			}
		}

		public Team NationalTeam
		{
			get
			{
				int PlayerNationalTeamAddress = this.NationalTeamAddress;
				// Only a positive address becomes a Team; 0 or any negative value reads as no
				// national team.
				if (PlayerNationalTeamAddress > 0)
				{
					return new Team(PlayerNationalTeamAddress);
				}
				return null;
			}
			set
			{
				// Assigning null clears the link by writing 0 instead of leaving the old pointer
				// in place.
				int newNTAddress = 0;
				if (value != null)
				{
					newNTAddress = value.MemoryAddress;
				}
				this.NationalTeamAddress = newNTAddress;
			}
		}

		[ShowInGUI(false)]
		public virtual string Information
		{
			get { return string.Empty; }
			set
			{ ;}
		}

		public virtual bool IsPlayer
		{
			get
			{
				// Player ID
				int pid = ProcessMemory.ReadInt32(MemoryAddress + OffsetTable4.TableOffset23);

				// The expected ID comes from the session's in-game date subject. -1 there means no
				// filter, so any record counts as a player; otherwise the ID stored at the person
				// part must match it.
				int fmpid = GameSession2.GetInstance().GetSource().GetInGameDateSubject().FMPlayerID;

				// no ID provided, or it matches
				if (fmpid == -1 || pid == fmpid)
				{
					return true;
				}
				return false;
			}
		}

		[ShowInGUI(false), System.ComponentModel.ReadOnly(true)]
		public Int32 getInformationValue
		{
			get
			{
				// Builds a code by adding a fixed weight for each state that applies: 10 for a
				// contract with non-zero happiness, 20 transferring, 30 retiring, 40 banned and 50
				// injured. A banned and injured player with no other state gives 40 + 50 = 90.
				Int32 i = 0;
				if (this.HasContract && this.Contract != null)
				{
					if (this.Contract.Happiness != 0)
						i += 10;
				}
				if (isTransfering) { i += 20; }
				if (IsRetiring) { i += 30; }
				if (IsBanned) { i += 40; }
				if (IsInjured) { i += 50; }
				return i;
			}
		}
		#endregion - Generic -

		#region - Injuries -

		int InjuryAddress
		{
			get
			{
				// Pointer to the block that holds the injury array at its start and the ban array
				// at TableOffset04 inside it.
				return ProcessMemory.ReadInt32(MemoryAddress + OffsetTable4.TableOffset02);
			}
		}

		[ShowInGUI(false)]
		public virtual int NumberOfInjuries
		{
			get
			{
				// A non-positive block pointer means zero injuries. The setter changes the stored
				// length through SetRecordPointer with the same 4-byte record size and does
				// nothing when the block is missing.
				if (InjuryAddress > 0)
				{
					int num_addr = InjuryAddress;

					int value = ProcessMemory.GetRecordCount(num_addr, 4);
					return value;
				}
				return 0;
			}
			set
			{
				if (InjuryAddress > 0)
				{
					ProcessMemory.SetRecordPointer(InjuryAddress, value, 4);
				}
			}
		}

		public virtual bool IsInjured
		{
			get
			{
				if (NumberOfInjuries > 0)
					return true;

				return false;
			}
			set
			{
				// Only false has an effect: it truncates the injury list to zero entries, while
				// assigning true leaves memory unchanged.
				if (!value)
					NumberOfInjuries = 0;
			}
		}

		[ShowInGUI(false)]
		public virtual List<PlayerInjury> PlayerInjuries
		{
			get
			{
				int NoI = NumberOfInjuries;
				// Returns null instead of an empty list when there are no injuries, so callers
				// must check for null.
				if (NoI == 0)
					return null;

				List<PlayerInjury> l = new List<PlayerInjury>(NoI);
				// The first word of the injury block points to an array of 4-byte injury record
				// addresses; entry i is at injuriesPointer + 4 * i.
				int injuriesPointer = ProcessMemory.ReadInt32(InjuryAddress);
				for (int i = 0; i < NoI; i++)
				{
					PlayerInjury injury = new PlayerInjury(ProcessMemory.ReadInt32(injuriesPointer + (0x04 * i)));
					l.Add(injury);
				}
				return l;
			}
		}

		[InternationalizedName("Injury")]
		public virtual PlayerInjury PlayerInjury
		{
			get
			{
				if (IsInjured)
				{
					List<PlayerInjury> l = PlayerInjuries;
					// Only the first injury in the array is exposed here.
					if (l != null && l.Count > 0)
						return l[0];
					return null;
				}
				else
					return null;
			}
		}

		[ShowInGUI(false)]
		public virtual int NumberOfBans
		{
			get
			{
				if (InjuryAddress > 0)
				{
					// Bans use the same count and pointer layout as injuries, but at TableOffset04
					// inside the injury block.
					int num_addr = InjuryAddress + OffsetTable4.TableOffset04;

					int value = ProcessMemory.GetRecordCount(num_addr, 4);
					return value;
				}
				return 0;
			}
			set
			{
				if (InjuryAddress > 0)
				{
					ProcessMemory.SetRecordPointer(InjuryAddress + OffsetTable4.TableOffset04, value, 4);
				}
			}
		}

		public virtual bool IsBanned
		{
			get
			{
				if (NumberOfBans > 0)
					return true;

				return false;
			}
			set
			{
				// As with IsInjured, only false has an effect, clearing the ban list to zero
				// entries.
				if (!value)
					NumberOfBans = 0;
			}
		}

		#endregion - Injuries -

		#region - Conditions -

		public virtual string Nationalities
		{
			get
			{
				// Joins names with " - " between them and no leading separator: a primary nation A
				// plus one other nationality B gives "A - B", and an empty list gives an empty
				// string.
				List<Nation> nations = NationalitiesList;
				string value = string.Empty;
				int i = 0;

				foreach (Nation n in nations)
				{
					if (i == 0)
						value += n.Name;
					else
						value += " - " + n.Name;
					i++;
				}
				return value;
			}
		}

		public virtual Int16 CA
		{
			get
			{
				// Current ability is read and written through the PlayerValuer, not a direct
				// offset; PA below does the same for potential ability.
				return tmp.ReadAttributeA();
			}
			set
			{
				tmp.WriteAttributeA(value);
			}
		}

		public virtual Int16 PA
		{
			get
			{
				return tmp.ReadAttributeB();
			}
			set
			{
				tmp.WriteAttributeB(value);
			}
		}

		public virtual int Value
		{
			get
			{
				// Memory stores the value in game currency. The getter converts it to the currency
				// in use, and the setter converts the assigned value back before writing.
				int value = ProcessMemory.ReadInt32(MemoryAddress + OffsetTable4.TableOffset05);
				return CurrencyConverter.ConvertToUsedCurrency(value, false);
			}
			set
			{
				int val = CurrencyConverter.ConvertToGameCurrency(value, false);
				ProcessMemory.WriteInt32(val, MemoryAddress + OffsetTable4.TableOffset05);
			}
		}

		public virtual int AskValue
		{
			get
			{
				// AskValue is an estimate computed by the valuer, not a stored field; assignments
				// are discarded.
				return tmp.EstimateTransferValue();
			}
			set
			{ }
		}

		[ShowInGUI(false)]
		public virtual DateTime JoinedClubDate
		{
			get
			{
				return ProcessMemory.ReadDate(MemoryAddress + OffsetTable4.TableOffset34);
			}
			set
			{
				ProcessMemory.WriteDate(value, MemoryAddress + OffsetTable4.TableOffset34);
			}
		}

		public virtual Int16 Fitness
		{
			get
			{
				return ProcessMemory.ReadInt16(MemoryAddress + OffsetTable4.TableOffset08);
			}
			set
			{
				ProcessMemory.WriteInt16(value, MemoryAddress + OffsetTable4.TableOffset08);
			}
		}

		public virtual Int16 Condition
		{
			get
			{
				return ProcessMemory.ReadInt16(MemoryAddress + OffsetTable4.TableOffset07);
			}
			set
			{
				ProcessMemory.WriteInt16(value, MemoryAddress + OffsetTable4.TableOffset07);
			}
		}

		public Int16 GameCondition
		{
			get
			{
				// Weights condition at 0.86 and fitness at 0.14, then divides by 100 and rounds.
				// Condition 9000 and Fitness 5000 give (7740 + 700) / 100 = 84.4, returned as 84.
				Int16 v = (Int16)Math.Round((((double)this.Condition * 0.86) + ((double)this.Fitness * 0.14)) / 100);
				return v;
			}
		}

		public virtual Int16 Jadeness
		{
			get
			{ return ProcessMemory.ReadInt16(MemoryAddress + OffsetTable4.TableOffset09); }
			set
			{
              ProcessMemory.WriteInt16(value, MemoryAddress + OffsetTable4.TableOffset09);
			}
		}

		public virtual byte Height
		{
			get { return ProcessMemory.ReadByte(MemoryAddress + OffsetTable4.TableOffset18); }
			set
			{
				ProcessMemory.WriteByte(value, MemoryAddress + OffsetTable4.TableOffset18);
			}
		}

		public virtual byte Weight
		{
			get { return ProcessMemory.ReadByte(MemoryAddress + OffsetTable4.TableOffset17); }
			set
			{
				ProcessMemory.WriteByte(value, MemoryAddress + OffsetTable4.TableOffset17);
			}
		}

		public virtual byte Morale
		{
			get { return ProcessMemory.ReadByte(MemoryAddress + OffsetTable4.TableOffset20); }
			set
			{
				ProcessMemory.WriteByte(value, MemoryAddress + OffsetTable4.TableOffset20);
			}
		}

		public virtual Int16 WorldReputation
		{
			get
			{
				return ProcessMemory.ReadInt16(MemoryAddress + OffsetTable4.TableOffset12);
			}
			set
			{
				ProcessMemory.WriteInt16(value, MemoryAddress + OffsetTable4.TableOffset12);
			}
		}

		public virtual Int16 CurrentReputation
		{
			get
			{
				return ProcessMemory.ReadInt16(MemoryAddress + OffsetTable4.TableOffset11);
			}
			set
			{
				ProcessMemory.WriteInt16(value, MemoryAddress + OffsetTable4.TableOffset11);
			}
		}

		public virtual Int16 HomeReputation
		{
			get
			{
				return ProcessMemory.ReadInt16(MemoryAddress + OffsetTable4.TableOffset10);
			}
			set
			{
				ProcessMemory.WriteInt16(value, MemoryAddress + OffsetTable4.TableOffset10);
			}
		}
		#endregion - Conditions -

		#region - Contract -

		public List<Contract> Contracts
		{
			get
			{
				int i;
				// Staff records keep the contract array at another offset, so every contract
				// accessor, and SwapContracts, switches to ShortOffsetTable.Offset27 for
				// PlayerStaff.
				int base_group = OffsetTable4.TableOffset30;
				if (this is PlayerStaff)
				{
					base_group = ShortOffsetTable.Offset27;
				}
				List<Contract> cs = new List<Contract>();
				int nc = this.NumberOfContracts;
				// A count of 5 or more gives an empty list instead of reading that many pointers.
				if (nc < 5)
				{
					// The slot holds a pointer to an array of 4-byte contract addresses; entry i
					// sits at cAddrs + 4 * i.
					int cAddrs = ProcessMemory.ReadInt32(MemoryAddress + base_group);
					for (i = 0; i < nc; i++)
					{
						cs.Add(new Contract(ProcessMemory.ReadInt32(cAddrs + (0x04 * i))));
					}
				}
				return cs;
			}
		}

		[ShowInGUI(false)]
		public int ContractAddress
		{
			get
			{
				int base_group = OffsetTable4.TableOffset30;
				if (this is PlayerStaff)
				{
					base_group = ShortOffsetTable.Offset27;
				}
				return ProcessMemory.ReadInt32(MemoryAddress + base_group);
			}
			set
			{
				int base_group = OffsetTable4.TableOffset30;
				if (this is PlayerStaff)
				{
					base_group = ShortOffsetTable.Offset27;
				}
				ProcessMemory.WriteInt32(value, MemoryAddress + base_group);
			}
		}

		[ShowInGUI(false)]
		public virtual bool HasFutureContract
		{
			get
			{
				// A future contract counts only when one was found and it does not report IsNull.
				if (this.FutureContract != null && !this.FutureContract.IsNull)
				{
					return true;
				}
				return false;
			}
		}

		[ShowInGUI(false)]
		public virtual bool HasContract
		{
			get
			{
				if (this.Contract != null && !this.Contract.IsNull)
				{
					return true;
				}
				return false;
			}
		}

		[ShowInGUI(false)]
		public virtual bool HasLoanContract
		{
			get
			{
				// Needs at least two contracts, so a player with a single contract is never
				// reported as on loan, even when that contract's class type is a loan.
				if (NumberOfContracts > 1 && this.LoanContract != null && !this.LoanContract.IsNull)
				{
					return true;
				}
				return false;
			}
		}

		public virtual Contract Contract
		{
			get
			{
				List<Contract> cs = Contracts;
				// With no contracts this returns a Contract on address -1 instead of null;
				// HasContract detects it through IsNull.
				if (cs == null || cs.Count == 0)
				{
					return new Contract(-1);
				}

				return cs[0];
			}
		}

		[InternationalizedName("LoanContract")]
		public virtual Contract LoanContract
		{
			get
			{
				// Searches by class type, not by position in the array. Like Contract, it returns
				// a Contract on address -1 when nothing matches.
				Contract c = Contracts.Find(p => p.ContractClassType == ClassType.LoanContract);
				if (c == null || c.IsNull)
					return new Contract(-1);

				return c;
			}
		}

		[ShowInGUI(false)]
		public byte NumberOfContracts
		{
			get
			{
				int base_group = OffsetTable4.TableOffset30;
				if (this is PlayerStaff)
				{
					base_group = ShortOffsetTable.Offset27;
				}
				// Counts 4-byte entries in the same array that Contracts walks; the byte cast
				// keeps only the low 8 bits of that count.
				return (byte)(ProcessMemory.GetRecordCount(MemoryAddress + base_group, 4));
			}
			set
			{
				int base_group = OffsetTable4.TableOffset30;
				if (this is PlayerStaff)
				{
					base_group = ShortOffsetTable.Offset27;
				}
				ProcessMemory.SetRecordPointer(MemoryAddress + base_group, value, 4);
			}
		}

		#endregion - Contract -

		#region - Transfer -

		public Transfer Transfer
		{
			get
			{
				// Builds a new Transfer on the person part's address on each access.
				return new Transfer(this.PersonMemoryAddress);
			}
		}

		public Boolean isTransfering
		{
			get
			{
				// Evaluated once per instance. The first call decides the answer and sets
				// _isTransferLido, and later calls return the stored answer.
				if (!_isTransferLido)
				{
					_isTransferLido = true;
					if (this.Transfer != null && this.Transfer.Date != null && this.Transfer.Details != null)
					{
						_isTransfer = true;
					}
					else
					{
						_isTransfer = false;
					}
				}
				return _isTransfer;
			}
		}

		#endregion - Transfer -

		#region - Future Contract Options -

		[System.ComponentModel.ReadOnly(true), ShowInGUI(false)]
		public int FutureContractAddress
		{
			get
			{
				// Three consecutive pointer slots start at TableOffset31. The getter reads the
				// second slot, while the setter writes the same value into all three.
				return ProcessMemory.ReadInt32(MemoryAddress + OffsetTable4.TableOffset31 + 4);
			}
			set
			{
				ProcessMemory.WriteInt32(value, MemoryAddress + OffsetTable4.TableOffset31);
				ProcessMemory.WriteInt32(value, MemoryAddress + OffsetTable4.TableOffset31 + 4);
				ProcessMemory.WriteInt32(value, MemoryAddress + OffsetTable4.TableOffset31 + (4 * 2));
			}
		}

		[ShowInGUI(false)]
		public byte FutureTransferStatus
		{
			get
			{
				// The status byte is the first byte of the fourth slot, the same word that
				// ContractOffer reads as its entry count.
				return ProcessMemory.ReadByte(MemoryAddress + OffsetTable4.TableOffset31 + (4 * 3));
			}
			set
			{
				ProcessMemory.WriteByte(value, MemoryAddress + OffsetTable4.TableOffset31 + (4 * 3));
			}
		}

		[ShowInGUI(false)]
		public Contract FutureContract
		{
			get
			{
				// Tries the three slots in order and uses the first positive one. That pointer is
				// dereferenced twice before the final word becomes the Contract address. Returns
				// null when all three slots are zero or negative.
				int addrs = ProcessMemory.ReadInt32(MemoryAddress + OffsetTable4.TableOffset31);
				if (addrs > 0)
				{
					addrs = ProcessMemory.ReadInt32(addrs);
					return new Contract(ProcessMemory.ReadInt32(addrs));
				}
				addrs = ProcessMemory.ReadInt32(MemoryAddress + OffsetTable4.TableOffset31 + 4);
				if (addrs > 0)
				{
					addrs = ProcessMemory.ReadInt32(addrs);
					return new Contract(ProcessMemory.ReadInt32(addrs));
				}
				addrs = ProcessMemory.ReadInt32(MemoryAddress + OffsetTable4.TableOffset31 + (4 * 2));
				if (addrs > 0)
				{
					addrs = ProcessMemory.ReadInt32(addrs);
					return new Contract(ProcessMemory.ReadInt32(addrs));
				}
				return null;
			}

		}

		public List<Contract> ContractOffer
		{
			get
			{
				int addrs = ProcessMemory.ReadInt32(MemoryAddress + OffsetTable4.TableOffset31);

				// The count is the fourth word after TableOffset31, and only 1 to 99 entries are
				// accepted. Any other count returns null, not an empty list.
				int addrsCount = ProcessMemory.ReadInt32(MemoryAddress + OffsetTable4.TableOffset31 + (0x4 * 3));
				List<Contract> cs = null;
				if (addrsCount > 0 && addrsCount < 100)
				{
					cs = new List<Contract>();
					Contract c;
					for (int i = 0; i < addrsCount; i++)
					{
						// Each entry points to a record whose second word is a contract address.
						// If that contract's PersonPointer names another person, the entry's first
						// word is followed one level and the same test is repeated. Contracts that
						// still belong to someone else are dropped.
						int idCnt = ProcessMemory.ReadInt32(addrs + 4 * i);
						c = new Contract(ProcessMemory.ReadInt32(idCnt + 4));

						if (c.PersonPointer == PersonMemoryAddress)
						{
							cs.Add(c);
						}
						else
						{
							idCnt = ProcessMemory.ReadInt32(idCnt);
							c = new Contract(ProcessMemory.ReadInt32(idCnt + 4));

							if (c.PersonPointer == PersonMemoryAddress)
							{
								cs.Add(c);
							}
						}
					}
				}
				return cs;
			}
		}

		#endregion - Future Contract Options -

		#region - Relations -

		[ShowInGUI(false)]
		int RelationsAddress
		{
			get
			{
				// Relations are reached through two pointers: the field at TableOffset28 points to
				// a location whose first word is the start of the 12-byte relation records.
				int pointerR = ProcessMemory.ReadInt32(MemoryAddress + OffsetTable4.TableOffset28);
				return ProcessMemory.ReadInt32(pointerR);
			}
		}

		[ShowInGUI(false)]
		public virtual byte RelationsTotal
		{
			get
			{
				int pointerR = ProcessMemory.ReadInt32(MemoryAddress + OffsetTable4.TableOffset28);
				// Counts 12-byte relation records from the same TableOffset28 pointer; the byte
				// cast keeps only the low 8 bits.
				return (byte)(ProcessMemory.GetRecordCount(pointerR, 12));
			}
			set
			{
				int pointerR = ProcessMemory.ReadInt32(MemoryAddress + OffsetTable4.TableOffset28);
				// The assigned value is not used. The setter stores the current count plus one,
				// which is why RelationsTotal++ in AddNewRelation grows the list by exactly one
				// record.
				ProcessMemory.SetRecordPointer(pointerR, RelationsTotal + 1, 12);
			}
		}

		[ShowInGUI(false)]
		public virtual byte MaxRelations
		{
			get
			{
				int pointerR = ProcessMemory.ReadInt32(MemoryAddress + OffsetTable4.TableOffset28);
				// Capacity of the relation storage, counted by GetCountFromBounds with the same
				// 12-byte record size. AddNewRelation appends only while RelationsTotal is below
				// it.
				return (byte)ProcessMemory.GetCountFromBounds(pointerR, 12);
			}
		}

		public virtual List<Relation> Relations
		{
			get
			{
				int totalRelations = this.RelationsTotal;

				// A count of 100 or more gives null instead of a list. NationalitiesList, Number
				// and the relation-editing methods all check for that.
				if (totalRelations < 100)
				{
					int startAddress = this.RelationsAddress;
					List<Relation> list = new List<Relation>();

					for (int i = 0; i < totalRelations; i++)
					{
						// Each Relation is created on the address of record i, startAddress + 12 *
						// i. Every access to Relations builds a new list from memory.
						list.Add(new Relation(startAddress + (i * 0x0C)));
					}
					return list;
				}

				return null;
			}
		}
		#endregion - Relations -

		#region - Ratings -

		public PlayerRating PlayerRating
		{
			get
			{
				// On first access the rating is computed from a PlayerStatic snapshot by
				// Scout.GetBestRatings, and the current in-game date is recorded.
				if( this._Rating == null )
				{
					PlayerStatic ps = new PlayerStatic(this);
					this.lastRatingCalculation = GameSession2.GetGameDate();
					this._Rating = Scout.GetBestRatings(ref ps);
					ps = null;
					return this._Rating;
				}

				DateTime df;

				// The gap since the last calculation becomes a DateTime counted from 1 January of
				// year 1, so its Month grows with the gap. A 100-day gap gives 11 April, month 4,
				// and forces a fresh calculation; a 60-day gap gives 2 March and the cached rating
				// is returned.
				df = new DateTime(GameSession2.GetGameDate().Ticks - this.lastRatingCalculation.Ticks);
				if( df.Month > 3)
				{
					PlayerStatic ps = new PlayerStatic(this);
					this.lastRatingCalculation = GameSession2.GetGameDate();
					this._Rating = Scout.GetBestRatings(ref ps);
					ps = null;

					return this._Rating;
				}

				return this._Rating;

			}
		}

		#endregion - Ratings -

		#region - Attributes -

		[ShowInGUI(false)]
		int AttributesAddress
		{
			get
			{
				// Pointer to the attribute block shared by all attribute group views and
				// Positions. Each group property builds a new view on it per access.
				var p = ProcessMemory.ReadInt32(MemoryAddress + OffsetTable4.TableOffset01);
				return (int)p;
			}
		}

		[ShowInGUI(false)]
		int PersonalityAddress
		{
			get
			{
				// Personality attributes use a separate pointer from the other attribute groups.
				var p = ProcessMemory.ReadInt32(MemoryAddress + OffsetTable4.TableOffset27);
				return (int)p;
			}
		}

		public virtual GoalKeeperAttributes GoalKeeperAttributes
		{
			get { return new GoalKeeperAttributes(AttributesAddress); }
		}

		public virtual MentalAttributes MentalAttributes
		{
			get { return new MentalAttributes(AttributesAddress); }
		}

		public virtual PhysicalAttributes PhysicalAttributes
		{
			get { return new PhysicalAttributes(AttributesAddress); }
		}

		public virtual HiddenAttributes HiddenAttributes
		{
			get { return new HiddenAttributes(AttributesAddress); }
		}

		public virtual TechnicalAttributes TechnicalAttributes
		{
			get { return new TechnicalAttributes(AttributesAddress); }
		}

		public virtual Positions Positions
		{
			get
			{ return new Positions(AttributesAddress); }
		}

		[ShowInGUI(false)]
		public virtual PersonalityAttributes PersonalityAttributes
		{
			get { return new PersonalityAttributes(PersonalityAddress); }
		}

		public virtual long PreferedMoves
		{
			// 64-bit mask of preferred moves; SetPreferedMove and HasPreferedMove each address one
			// bit of it.
			get { return ProcessMemory.ReadInt64(MemoryAddress + OffsetTable4.TableOffset22); }
			set
			{
				ProcessMemory.WriteInt64(value, MemoryAddress + OffsetTable4.TableOffset22);
			}
		}

		public virtual int Clausules_MinimumFeeRelease
		{
			get
			{
				// Returns the value of the first MinimumFeeRelease clause of the main contract.
				// Returns -1 when there is no contract, no clause list, an empty list, or no
				// clause of that type.
				if (this.HasContract && this.Contract != null && this.Contract.Clausules != null)
				{
					List<Clausule> Cls = this.Contract.Clausules;
					if (Cls.Count > 0)
					{
						foreach (Clausule c in Cls)
						{
							if (c.Type == ClausuleType.MinimumFeeRelease)
							{
								return c.Value;
							}
						}
						return -1;
					}
				}
				return -1;
			}
		}

		[ShowInGUI(false), System.ComponentModel.ReadOnly(true)]
		public virtual bool DeclaredForNation
		{
			get
			{
				// Only a stored 1 counts as declared; 0 and every other byte value read as false.
				if (ProcessMemory.ReadByte(MemoryAddress + OffsetTable4.TableOffset21) == 1)
				{
					return true;
				}
				return false;
			}
			set
			{
				if (value)
				{
					ProcessMemory.WriteByte(1, MemoryAddress + OffsetTable4.TableOffset21);
				}
				else
				{
					ProcessMemory.WriteByte(0, MemoryAddress + OffsetTable4.TableOffset21);
				}
			}
		}

		[ShowInGUI(false), System.ComponentModel.ReadOnly(true)]
		public bool HasInternationalRetirement
		{
			get
			{
				// Bit 0 of InternationalRetirement is the flag, and the other bits are left
				// untouched.
				if ((InternationalRetirement & 0x1) == 0)
					return false;
				return true;
			}
			set
			{
				if (value)
				{
					if ((InternationalRetirement & 0x1) == 0)
					{
						// XOR flips bit 0 only when it differs from the requested state, so
						// setting the same value twice writes nothing the second time.
						InternationalRetirement = (byte)((int)InternationalRetirement ^ 0x1);
					}
				}
				else
				{
					if ((InternationalRetirement & 0x1) == 1)
					{
						InternationalRetirement = (byte)((int)InternationalRetirement ^ 0x1);
					}
				}
			}
		}

		[ShowInGUI(false), System.ComponentModel.ReadOnly(true)]
		public byte InternationalRetirement
		{
			get
			{
				// Reads a pointer at fixed offset 328 from the player record, then the flag byte 4
				// bytes into the record it points to; the setter follows the same path.
				Int32 tipoTimeAddress = ProcessMemory.ReadInt32(MemoryAddress + 328);
				byte v = ProcessMemory.ReadByte(tipoTimeAddress + 4);
				return v;
			}
			set
			{
				Int32 tipoTimeAddress = ProcessMemory.ReadInt32(MemoryAddress + 328);
				ProcessMemory.WriteByte(value,tipoTimeAddress + 4);
			}
		}

		[ShowInGUI(false)]
		public Int32 InternationalRetirementDateAddress
		{
			get
			{
				// Returns or writes the raw pointer at fixed offset 44 without dereferencing it.
				Int32 TipoNacionaliadadePointer = ProcessMemory.ReadInt32(MemoryAddress + 44);
				return TipoNacionaliadadePointer;
			}
			set
			{
				ProcessMemory.WriteInt32(value, MemoryAddress + 44);
			}
		}


		#endregion - Attributes -

		#region --Derivative Properties--

		public List<Nation> NationalitiesList
		{
			get
			{
				List<Nation> l = new List<Nation>();
				// The primary nation comes first when its address is non-zero. It is followed by
				// one entry per OtherNationality relation, in relation order.
				if (this.NationAddress != 0)
				{
					l.Add(new Nation(this.NationAddress));
				}

				if (this.Relations != null)
				{
					foreach (Relation r in this.Relations)
					{
						if (r.Type == RelationType.OtherNationality)
						{
							l.Add(new Nation(r.ObjectAddress));
						}
					}
				}

				return l;
			}
		}
		#endregion --Derivative Properties--

		#region --Transferred Entity Properties

		[InternationalizedName("SquadNumber")]
		public virtual sbyte Number
		{
			get
			{
				// Lookup order is the LeagueRegistration relation for the current team, then the
				// loan contract, then the main contract. -2 means no team, or none of these
				// sources gave a number.
				int TeamAdd = this.TeamAddress;
				if (TeamAdd > 0)
				{

					if (this.Relations != null && RelationsTotal > 0)
					{
						foreach (Relation r in this.Relations)
						{
							if (r.Type == RelationType.LeagueRegistration
							&& r.ObjectAddress == TeamAdd)
								return (sbyte)r.Value;
						}
					}
					if (this.HasLoanContract && !this.LoanContract.IsNull)
					{
						return this.LoanContract.SquadNumber;
					}
					if (this.HasContract && !this.Contract.IsNull)
					{
						if (!this.Contract.IsNull)
							return this.Contract.SquadNumber;
					}
					return -2;
				}
				return -2;
			}
			set
			{
				// Writes to every available source: loan contract, main contract and the league
				// registration relation. The relation the getter checks first then holds the new
				// number.
				int TeamAdd = TeamAddress;
				if (TeamAdd > 0)
				{
					if (this.HasLoanContract && !this.LoanContract.IsNull)
					{
						this.LoanContract.SquadNumber = value;
					}
					if (this.HasContract && !this.Contract.IsNull)
					{
						this.Contract.SquadNumber = value;
					}
					if (this.Relations != null && RelationsTotal > 0)
					{
						// If no registration points at this team, the first LeagueRegistration
						// relation for any team is moved to this team, but only when TeamAdd
						// exceeds 1000. The relation stores the number as a byte, so an sbyte of
						// -1 is written as 255.
						Relation r = Relations.Find(p => p.ObjectAddress == TeamAdd && p.Type == RelationType.LeagueRegistration);
						if (r != null)
						{
							r.Value = (byte)value;
						}
						else
						{
							r = Relations.Find(p => p.Type == RelationType.LeagueRegistration);
							if (r != null && TeamAdd > 1000)
							{
								r.ObjectAddress = TeamAdd;
								r.Value = (byte)value;
							}
						}
					}
				}
			}

		}
		#endregion --Transferred Entity Properties

		#region --Mixed Properties

		[ShowInGUI(false)]
		public virtual DateTime JoinedCountry
		{
			get
			{
				return ProcessMemory.ReadDate(MemoryAddress + OffsetTable4.TableOffset33);
			}
			set
			{
				ProcessMemory.WriteDate(value, MemoryAddress + OffsetTable4.TableOffset33);
			}
		}

		public virtual Int16 DaysInCountry
		{
			get
			{
				// Finds the nation of the current team's club, then returns DaysPassed from the
				// first lived-in record whose ClubID equals that nation's ID or the address of one
				// of its teams. Returns -1 when nothing matches or the player has no team.
				List<LivedInCountry> livingRelations = this.CountriesLivedIn;

				if (livingRelations != null && livingRelations.Count > 0 && TeamAddress > 0)
				{
					Nation pc = (new Team(TeamAddress)).Club.Nation;

					if (pc.MemoryAddress > 0)
					{
						foreach (LivedInCountry r in livingRelations)
						{
							Int32 clubLivedID = r.ClubID;

							if (clubLivedID == pc.ID)
							{
								return r.DaysPassed;
							}

							Team[] localTeams = pc.Teams;

							if (localTeams != null && localTeams.Length > 0)
							{
								foreach (Team localTeam in localTeams)
								{
									if (localTeam.MemoryAddress == clubLivedID)
										return r.DaysPassed;
								}
							}
						}
					}
				}
				return -1;
			}
			set
			{
                // Uses the same matching as the getter and writes DaysPassed only on the first
                // matching record; with no match nothing is written.
                List<LivedInCountry> livingRelations = this.CountriesLivedIn;

                if (livingRelations != null && livingRelations.Count > 0 && this.TeamAddress > 0)
                {
                    var pc = (new Team(this.TeamAddress)).Club.Nation;
                    if (pc.MemoryAddress > 0)
                    {
                        foreach (LivedInCountry r in livingRelations)
                        {
                            Int32 clubLivedIDs = r.ClubID;

                            if (clubLivedIDs == pc.ID)
                            {
                                r.DaysPassed = value;
                                return;
                            }

                            Team[] localTeams = pc.Teams;
                            if (localTeams != null && localTeams.Length > 0)
                            {
                                foreach (Team f in localTeams)
                                {
                                    if (f.MemoryAddress == clubLivedIDs)
                                    {
                                        r.DaysPassed = value;
                                        return;
                                    }
                                }
                            }
                        } //for each
                    }
                }
            }
		}

		public virtual List<LivedInCountry> CountriesLivedIn
		{
			get
			{
				int i;
				// Uses the same TableOffset28 pointer as the relations, with the lived-in array at
				// TableOffset38 inside the block it points to.
				int pointer1 = ProcessMemory.ReadInt32(MemoryAddress + OffsetTable4.TableOffset28);
				int TotalCountriesLived = ProcessMemory.GetRecordCount(pointer1 + OffsetTable4.TableOffset38, 4);
				List<LivedInCountry> l;

				int conts_addr = ProcessMemory.ReadInt32(pointer1 + OffsetTable4.TableOffset38);
				l = new List<LivedInCountry>();
				// More than 100 records returns null, while exactly 100 is still read.
				if (TotalCountriesLived > 100)
				{
					return null;
				}

				for (i = 0; i < TotalCountriesLived; i++)
				{
					int conteudo = ProcessMemory.ReadInt32(conts_addr + (0x04 * i));
					l.Add(new LivedInCountry(conteudo));
				}

				return l;
			}
		}

		public virtual List<Club> InterestedClubs
		{
			get
			{
				// A zero TableOffset36 means this layout has no interested-clubs list, so an empty
				// list is returned without reading memory.
				if (OffsetTable4.TableOffset36 == 0)
				{ return new List<Club>(); }

				int i;
				List<Club> l = new List<Club>();
				int ClubesTotal = ProcessMemory.GetRecordCount(MemoryAddress + OffsetTable4.TableOffset36, 4);

				int ClubesAddress = ProcessMemory.ReadInt32(MemoryAddress + OffsetTable4.TableOffset36);

				Club c;

				for (i = 0; i < ClubesTotal; i++)
				{
					int clubOtherID = ProcessMemory.ReadInt32(ClubesAddress + (0x04 * i));
					// Each stored ID is matched against DataLoader.Clubs by RowID. IDs with no
					// loaded club are skipped, so this list can be shorter than
					// NumberOfInterestedClubs.
					c = DataLoader.Clubs.Find(z => z.RowID == clubOtherID);
					if (c != null)
					{
						l.Add(c);
					}
				}
				return l;
			}
		}

		public virtual string InterestedClubsString
		{
			get
			{
				// Joined the same way as Nationalities, using each club's ShortName.
				var nations = InterestedClubs;
				string value = string.Empty;
				int i = 0;

				foreach (Club n in nations)
				{
					if (i == 0)
						value += n.ShortName;
					else
						value += " - " + n.ShortName;
					i++;
				}
				return value;
			}
		}

		public virtual int NumberOfInterestedClubs
		{
			get
			{
				if (OffsetTable4.TableOffset36 == 0)
				{ return 0; }

				int ClubesTotal = ProcessMemory.GetRecordCount(MemoryAddress + OffsetTable4.TableOffset36, 4);
				return ClubesTotal;
			}
		}

		public bool IsWonderKid
		{
			get
			{
				// All three thresholds must hold. A 19-year-old with CA 150 and current reputation
				// 7000 qualifies; the same player at age 21, or with CA 144, does not.
				if (Age <= 20 && CA >= 145 && CurrentReputation >= 6800)
				{
					return true;
				}
				return false;
			}
		}

		[System.ComponentModel.ReadOnly(true), ShowInGUI(false)]
		public virtual int AgentAddress
		{
			get
			{
				return ProcessMemory.ReadInt32(MemoryAddress + OffsetTable4.TableOffset37);;
			}
		}

		public Agent Agent
		{
			get
			{
				int ap = AgentAddress;
				// Only an agent pointer of 0 means no agent; any other value, negative included,
				// produces an Agent.
				if (ap == 0)
				{
					return null;
				}

				return new Agent(ap);
			}
			set
			{
				int newValue;
				if (value == null)
					newValue = 0;
				else
					newValue = value.MemoryAddress;

				ProcessMemory.WriteInt32(newValue, MemoryAddress + OffsetTable4.TableOffset37);
			}
		}

		public int NumberOfTrainingPositions
		{
			get
			{
				// A ScratchOffset of 0 or below means this layout has no training-position list,
				// so the count is 0 and NewPositionsTraining returns an empty list.
				if (OffsetTable4.ScratchOffset > 0)
				{
					int tp = ProcessMemory.GetRecordCount(MemoryAddress + OffsetTable4.ScratchOffset, 4);
					return tp;
				}

				return 0;
			}
			set
			{
				if (OffsetTable4.ScratchOffset > 0)
				{ }
			}
		}

		public List<TrainingNewPosition> NewPositionsTraining
		{
			get
			{
				int i, tp;
				List<TrainingNewPosition> posicoesTreino = new List<TrainingNewPosition>();

				if (OffsetTable4.ScratchOffset > 0)
				{
					tp = NumberOfTrainingPositions;
					// Only 1 to 19 entries are read; any other count gives an empty list. Each
					// entry is also printed to the console as it is read.
					if (tp > 0 && tp < 20)
					{
						TrainingNewPosition tnp;
						int tpArrayAdd = ProcessMemory.ReadInt32(MemoryAddress + OffsetTable4.ScratchOffset);

						for (i = 0; i < tp; i++)
						{
							int trainingPos = ProcessMemory.ReadInt32(tpArrayAdd + (0x04 * i));
							tnp = new TrainingNewPosition(trainingPos);
							posicoesTreino.Add(tnp);

							System.Console.WriteLine(tnp.ToString());
						} //for
					}
				}
				return posicoesTreino;
			}
		}

		#endregion --Mixed Properties
		#endregion -- Properties --

		#region --Methods--
		/*** INTERNAL METHODS ***/
		internal override bool isValid()
		{
			// Beyond the base checks, CA and PA must both lie in 0 to 200, and CA must not exceed
			// PA. CA 150 with PA 140 is rejected, and CA 150 with PA 150 passes.
			if (base.isValid() == true)
			{
				Int16 v1 = this.CA;
				Int16 v2 = this.PA;
				if (v1 >= 0 && v1 <= 200 && v2 >= 0 && v2 <= 200)
				{
					if (v1 <= v2)
					{
						return true;
					}
				}
			}
			return false;
		}
		/*** INTERNAL METHODS END ***/

		#region IComparable Members
		public override int CompareTo(Object obj)
		{
			Player player;
			// The cast throws for any object that is not a Player. A null argument fails when
			// DisplayedName is read.
			player = (Player)obj;
			return this.DisplayedName.CompareTo(player.DisplayedName);
		}

		public int CompareTo(Player obj2)
		{
			return this.DisplayedName.CompareTo(obj2.DisplayedName);
		}

		#endregion IComparable Members

		#region ToString Method
		public override String ToString()
		{
			return this.DisplayedName;
		}
		#endregion ToString Method

		public Boolean SwapContracts(Player otherPlayer)
		{
			Boolean result = false;
			try
			{
				// Swaps the three words starting at the contract-array slot between the two
				// records, then repoints each moved contract at its new owner. This player's type
				// alone chooses the offset used for both records.
				int base_group = OffsetTable4.TableOffset30;
				if (this is PlayerStaff)
				{
					base_group = ShortOffsetTable.Offset27;
				}
				int ad1 = ProcessMemory.ReadInt32(this.MemoryAddress + base_group);

				int ad11 = ProcessMemory.ReadInt32(this.MemoryAddress + base_group + 4);
				int ad12 = ProcessMemory.ReadInt32(this.MemoryAddress + base_group + 8);
				int ad2;
				ad2 = ProcessMemory.ReadInt32(otherPlayer.MemoryAddress + base_group);
				int ad22 = ProcessMemory.ReadInt32(otherPlayer.MemoryAddress + base_group + 4);
				int ad23 = ProcessMemory.ReadInt32(otherPlayer.MemoryAddress + base_group + 8);

				// write arrays pointer
				ProcessMemory.WriteInt32(ad2, this.MemoryAddress + base_group);
				ProcessMemory.WriteInt32(ad22, this.MemoryAddress + base_group + 4);
				ProcessMemory.WriteInt32(ad23, this.MemoryAddress + base_group + 8);

				ProcessMemory.WriteInt32(ad1, otherPlayer.MemoryAddress + base_group);
				ProcessMemory.WriteInt32(ad11, otherPlayer.MemoryAddress + base_group + 4);
				ProcessMemory.WriteInt32(ad12, otherPlayer.MemoryAddress + base_group + 8);

				// update contracts address (person addr)
				int size = this.NumberOfContracts;
				int age = otherPlayer.NumberOfContracts;
				for (int i = 0; i < size; i++)
				{
					Contract c = new Contract(ProcessMemory.ReadInt32((int)ad2 + (0x04 * i)));
					c.PersonPointer = this.PersonMemoryAddress;
				}
				for (int j = 0; j < age; j++)
				{
					Contract c = new Contract(ProcessMemory.ReadInt32((int)ad1 + (0x04 * j)));
					c.PersonPointer = otherPlayer.PersonMemoryAddress;
				}
				// Any exception leaves result false, but writes made before it stay in memory.
				result = true;
			}
			catch (Exception)
			{ }
			return result;
		}

		public virtual Relation AddNewRelation()
		{
			int flag;
			Relation rsf, rl;
			int rel = this.RelationsTotal;

			// A record is appended only while the count is below the MaxRelations capacity.
			if (rel < this.MaxRelations)
			{
				Player p;

				int address = this.RelationsAddress;
				// The new record's address is the array start plus rel records, with
				// FlagOffsets.FifthFlag as the record stride.
				int finalAddress = address + (FlagOffsets.FifthFlag * rel);
				flag = 0;

				rsf = null;
				// The new record needs a Flag value. It is copied from this player's first
				// relation or, when this player has none, from the first loaded player that has
				// relations. Without a positive flag nothing is written and null is returned.
				if (this.Relations.Count > 0 && (rsf = this.Relations[0]) != null)
				{
					flag = rsf.Flag;
				}
				else
				{
					p = DataLoader.Players.Find(_p => _p.Relations != null && _p.Relations.Count > 0);
					if (p != null)
					{
						if ((rsf = p.Relations[0]) != null)
						{
							flag = rsf.Flag;
						}
					}
				}

				if (flag > 0)
				{
					rl = new Relation(finalAddress);
					rl.Type = RelationType.LikesPerson;
					rl.ObjectAddress = 0;
					rl.Flag = flag;

					// The count is raised only after the record is filled; the RelationsTotal
					// setter adds exactly one.
					this.RelationsTotal++;

					return rl;
				}

				return null;
			}
			return null;
		}

		public ZalsaTia.Scouting.PlayerPositionalRating PlayerPositionalRating(EnumPlayerPositions pos)
		{
			PlayerStatic ps = new PlayerStatic(this);
			return Scout.getPositionalPositionRating(ps, pos);
		}

		[ShowInGUI(false)]
		public void SetPreferedMove(int bitIndex, bool value)
		{
			// bitIndex is 1-based: index 1 maps to bit 0 (value 1) and index 3 to bit 2 (value 4).
			long b = (long)Math.Pow(2, (double)bitIndex - 1);
			long preferedMoves = this.PreferedMoves;
			long c = preferedMoves & b;
			// The mask is flipped and written back only when the bit differs from the wanted
			// state, so an unchanged bit causes no write.
			if ((c == 0 && value != false) || (c == b && value != true))
			{
				preferedMoves = preferedMoves ^ b;
				this.PreferedMoves = preferedMoves;
			}
		}

		[ShowInGUI(false)]
		public bool HasPreferedMove(int bitIndex)
		{
			long b = (long)Math.Pow(2, (double)bitIndex - 1);
			long preferedMoves = this.PreferedMoves;

			long c = preferedMoves & b;
			// Same 1-based indexing as SetPreferedMove; true when that single bit is set.
			if (c == b)
				return true;

			return false;
		}

		public bool ExportToCSV(String fname, out Exception error)
		{
			StreamWriter stream;
			System.Text.StringBuilder cabecalho;
			System.Text.StringBuilder registro;
			Type p;

			bool result = false;
			try
			{
				error = null;

				// Writes semicolon-separated sections, each a title line, a header line and a
				// value line. Value and AskValue have the current currency symbol appended
				// directly to the number.
				stream = new StreamWriter(fname);

				stream.WriteLine(@"Row ID");
				stream.WriteLine(@"Name;ID;Nation;Birthday;Height;Weight; Value; Ask; ICap;IGoals;UCap;UGoals; ");
				stream.WriteLine(this.DisplayedName + ";" + this.ID + ";" + this.Nation.Name + ";" + this.Born.ToShortDateString() + ";" + this.Height + ";" + this.Weight + ";" + this.Value + CurrencyConverter.GetCurrentCurrencySymb(false) + ";" + this.AskValue + CurrencyConverter.GetCurrentCurrencySymb(false) + ";" + this.IntCaps + ";" + this.IntGoals + ";" + this.U21Caps + ";" + this.U21Goals);
				stream.WriteLine(string.Empty);

				stream.WriteLine(@"ABILITY");
				stream.WriteLine(@"CA;PA;Margin");
				// Margin is PA minus CA: CA 120 and PA 160 give 40.
				int margin = this.PA - this.CA;
				stream.WriteLine(this.CA + ";" + this.PA + ";" + margin);
				stream.WriteLine(string.Empty);

				stream.WriteLine(@"REPUTATION");
				stream.WriteLine(@"Home Rep.;World Rep.; Current Rep.");
				stream.WriteLine(this.HomeReputation + ";" + this.WorldReputation + ";" + this.CurrentReputation);

				cabecalho = new System.Text.StringBuilder();
				registro = new System.Text.StringBuilder();

				stream.WriteLine(string.Empty);
				stream.WriteLine(@"GOALIE ATTRIBS");
				p = this.GoalKeeperAttributes.GetType();
				// Headers and values come from reflection over every public property of the group
				// type, in the order GetProperties returns them. Each GetValue call reads through
				// a freshly built group view.
				foreach (PropertyInfo pi in p.GetProperties())
				{
					registro.Append(pi.GetValue(this.GoalKeeperAttributes, null) + ";");
					cabecalho.Append(pi.Name + ";");
				}
				stream.WriteLine(cabecalho);
				stream.WriteLine(registro);

				cabecalho = new System.Text.StringBuilder();
				registro = new System.Text.StringBuilder();

				stream.WriteLine(string.Empty);
				stream.WriteLine(@"TECH ATTRIBS");
				p = this.TechnicalAttributes.GetType();
				foreach (PropertyInfo pi in p.GetProperties())
				{
					registro.Append(pi.GetValue(this.TechnicalAttributes, null) + ";");
					cabecalho.Append(pi.Name + ";");
				}
				stream.WriteLine(cabecalho);
				stream.WriteLine(registro);

				cabecalho = new System.Text.StringBuilder();
				registro = new System.Text.StringBuilder();

				stream.WriteLine(string.Empty);
				stream.WriteLine(@"MENTAL ATTRIBS");
				p = this.MentalAttributes.GetType();
				foreach (PropertyInfo pi in p.GetProperties())
				{
					registro.Append(pi.GetValue(this.MentalAttributes, null) + ";");
					cabecalho.Append(pi.Name + ";");
				}
				stream.WriteLine(cabecalho);
				stream.WriteLine(registro);

				cabecalho = new System.Text.StringBuilder();
				registro = new System.Text.StringBuilder();

				stream.WriteLine(string.Empty);
				stream.WriteLine(@"PHYSICAL ATTRIBS");
				p = this.PhysicalAttributes.GetType();
				foreach (PropertyInfo pi in p.GetProperties())
				{
					registro.Append(pi.GetValue(this.PhysicalAttributes, null) + ";");
					cabecalho.Append(pi.Name + ";");
				}
				stream.WriteLine(cabecalho);
				stream.WriteLine(registro);

				cabecalho = new System.Text.StringBuilder();
				registro = new System.Text.StringBuilder();

				stream.WriteLine(string.Empty);
				stream.WriteLine(@"HIDDEN ATTRIBS");
				p = this.HiddenAttributes.GetType();
				foreach (PropertyInfo pi in p.GetProperties())
				{
					registro.Append(pi.GetValue(this.HiddenAttributes, null) + ";");
					cabecalho.Append(pi.Name + ";");
				}
				stream.WriteLine(cabecalho);
				stream.WriteLine(registro);

				cabecalho = new System.Text.StringBuilder();
				registro = new System.Text.StringBuilder();

				stream.WriteLine(string.Empty);
				stream.WriteLine(@"PERSONALITY ATTRIBS");
				p = this.PersonalityAttributes.GetType();
				foreach (PropertyInfo pi in p.GetProperties())
				{
					registro.Append(pi.GetValue(this.PersonalityAttributes, null) + ";");
					cabecalho.Append(pi.Name + ";");
				}
				stream.WriteLine(cabecalho);
				stream.WriteLine(registro);

				cabecalho = new System.Text.StringBuilder();
				registro = new System.Text.StringBuilder();

				stream.WriteLine(string.Empty);
				stream.WriteLine(@"Positions");
				p = this.Positions.GetType();
				foreach (PropertyInfo pi in p.GetProperties())
				{
					registro.Append(pi.GetValue(this.Positions, null) + ";");
					cabecalho.Append(pi.Name + ";");
				}
				stream.WriteLine(cabecalho);
				stream.WriteLine(registro);

				cabecalho = null;
				registro = null;

				stream.Close();

				result = true;
			}
			catch (Exception ex)
			{
				error = ex;
				result = false;
			}

			return result;
		}

		public bool ExportToXML(String fname, out Exception error)
		{
			XmlElement pElem, xmlElement;
			XmlDocument xmlDocument;
			XmlElement item;
			Type p;
			XmlElement attribsGroupEntry, playerv2e;

			bool result = false;
			try
			{
				error = null;

				xmlDocument = new XmlDocument();

				// The layout is a root element with version 2 holding one player element. The
				// player element contains gameSpecific values, an attributes element with one
				// child per group named after the group's type, a Positions element and a Moves
				// element.
				XmlElement manRoot = xmlDocument.CreateElement(string.Empty, @"root", string.Empty);
				manRoot.SetAttribute(@"version", @"2");
				xmlDocument.AppendChild(manRoot);

				XmlElement root = xmlDocument.DocumentElement;

				attribsGroupEntry = xmlDocument.CreateElement(@"player");
				playerv2e = xmlDocument.CreateElement(@"gameSpecific");

				item = xmlDocument.CreateElement(@"ext-date");
				// The game date is written as day/month/year without zero padding, so day 5 of
				// month 3 starts as "5/3/".
				item.SetAttribute(@"value", GameSession2.GetGameDate().Day + @"/" +
				GameSession2.GetGameDate().Month + @"/" +
				GameSession2.GetGameDate().Year );
				playerv2e.AppendChild(item);

				item = xmlDocument.CreateElement(@"ext-name");
				item.SetAttribute(@"value", this.DisplayedName);
				playerv2e.AppendChild(item);

				item = xmlDocument.CreateElement(@"ext-id");
				item.SetAttribute(@"value", "" + this.ID);
				playerv2e.AppendChild(item);

				item = xmlDocument.CreateElement(@"ext-nation");
				item.SetAttribute(@"value", "" + this.Nation.ID);
				playerv2e.AppendChild(item);

				item = xmlDocument.CreateElement(@"ext-birth");
				// The birth date uses the current culture's short date format.
				item.SetAttribute(@"value", "" + this.Born.ToShortDateString());
				playerv2e.AppendChild(item);

				item = xmlDocument.CreateElement(@"ext-age");
				item.SetAttribute(@"value", "" + this.Age);
				playerv2e.AppendChild(item);

				item = xmlDocument.CreateElement(@"ext-caps");
				item.SetAttribute(@"value", "" + this.IntCaps);
				playerv2e.AppendChild(item);

				item = xmlDocument.CreateElement(@"ext-goals");
				item.SetAttribute(@"value", "" + this.IntGoals);
				playerv2e.AppendChild(item);

				item = xmlDocument.CreateElement(@"ext-ucaps");
				item.SetAttribute(@"value", "" + this.U21Caps);
				playerv2e.AppendChild(item);

				item = xmlDocument.CreateElement(@"ext-ugoals");
				item.SetAttribute(@"value", "" + this.U21Goals);
				playerv2e.AppendChild(item);

				item = xmlDocument.CreateElement(@"ext-wrep");
				item.SetAttribute(@"value", "" + this.WorldReputation);
				playerv2e.AppendChild(item);

				item = xmlDocument.CreateElement(@"ext-hrep");
				item.SetAttribute(@"value", "" + this.HomeReputation);
				playerv2e.AppendChild(item);

				item = xmlDocument.CreateElement(@"ext-crep");
				item.SetAttribute(@"value", "" + this.CurrentReputation);
				playerv2e.AppendChild(item);

				item = xmlDocument.CreateElement(@"ext-pa");
				item.SetAttribute(@"value", "" + this.PA);
				playerv2e.AppendChild(item);

				item = xmlDocument.CreateElement(@"ext-ca");
				item.SetAttribute(@"value", "" + this.CA);
				playerv2e.AppendChild(item);

				item = xmlDocument.CreateElement(@"ext-ask");
				item.SetAttribute(@"value", "" + this.AskValue);
				playerv2e.AppendChild(item);

				item = xmlDocument.CreateElement(@"ext-height");
				item.SetAttribute(@"value", "" + this.Height);
				playerv2e.AppendChild(item);

				item = xmlDocument.CreateElement(@"ext-weight");
				item.SetAttribute(@"value", "" + this.Weight);
				playerv2e.AppendChild(item);

				item = xmlDocument.CreateElement(@"ext-positions");
				item.SetAttribute(@"value", ""+ this.Positions.PositionsDesc);
				playerv2e.AppendChild(item);

				attribsGroupEntry.AppendChild(playerv2e);

				pElem = xmlDocument.CreateElement(@"attributes");

				p = this.GoalKeeperAttributes.GetType();
				xmlElement = xmlDocument.CreateElement(p.Name);
				foreach (PropertyInfo pi in p.GetProperties())
				{
					// Properties named Unknow are left out of every group, and out of Positions
					// further down.
					if (pi.Name.Equals(@"Unknow"))
						continue;

					item = xmlDocument.CreateElement(pi.Name);
					item.SetAttribute(@"value", "" + pi.GetValue(this.GoalKeeperAttributes, null));
					xmlElement.AppendChild(item);
				}
				pElem.AppendChild(xmlElement);

				p = this.TechnicalAttributes.GetType();
				xmlElement = xmlDocument.CreateElement(p.Name);
				foreach (PropertyInfo pi in p.GetProperties())
				{
					if (pi.Name.Equals(@"Unknow"))
						continue;
					item = xmlDocument.CreateElement(pi.Name);
					item.SetAttribute(@"value", "" + pi.GetValue(this.TechnicalAttributes, null));
					xmlElement.AppendChild(item);
				}
				pElem.AppendChild(xmlElement);

				p = this.MentalAttributes.GetType();
				xmlElement = xmlDocument.CreateElement(p.Name);
				foreach (PropertyInfo pi in p.GetProperties())
				{
					if (pi.Name.Equals(@"Unknow"))
						continue;
					item = xmlDocument.CreateElement(pi.Name);
					item.SetAttribute(@"value", "" + pi.GetValue(this.MentalAttributes, null));
					xmlElement.AppendChild(item);
				}
				pElem.AppendChild(xmlElement);


				p = this.PhysicalAttributes.GetType();
				xmlElement = xmlDocument.CreateElement(p.Name);
				foreach (PropertyInfo pi in p.GetProperties())
				{
					if (pi.Name.Equals(@"Unknow"))
						continue;
					item = xmlDocument.CreateElement(pi.Name);
					item.SetAttribute(@"value", "" + pi.GetValue(this.PhysicalAttributes, null));
					xmlElement.AppendChild(item);
				}
				pElem.AppendChild(xmlElement);

				p = this.HiddenAttributes.GetType();
				xmlElement = xmlDocument.CreateElement(p.Name);
				foreach (PropertyInfo pi in p.GetProperties())
				{
					if (pi.Name.Equals(@"Unknow"))
						continue;
					item = xmlDocument.CreateElement(pi.Name);
					item.SetAttribute(@"value", "" + pi.GetValue(this.HiddenAttributes, null));
					xmlElement.AppendChild(item);
				}
				pElem.AppendChild(xmlElement);

				p = this.PersonalityAttributes.GetType();
				xmlElement = xmlDocument.CreateElement(p.Name);
				foreach (PropertyInfo pi in p.GetProperties())
				{
					if (pi.Name.Equals(@"Unknow"))
						continue;
					item = xmlDocument.CreateElement(pi.Name);
					item.SetAttribute(@"value", "" + pi.GetValue(this.PersonalityAttributes, null));
					xmlElement.AppendChild(item);
				}
				pElem.AppendChild(xmlElement);

				attribsGroupEntry.AppendChild(pElem);

				pElem = xmlDocument.CreateElement(@"Positions");
				p = this.Positions.GetType();
				foreach (PropertyInfo pi in p.GetProperties())
				{
					if (pi.Name.Equals(@"Unknow"))
						continue;
					item = xmlDocument.CreateElement(pi.Name);
					item.SetAttribute(@"value", "" + pi.GetValue(this.Positions, null));
					pElem.AppendChild(item);
				}
				attribsGroupEntry.AppendChild(pElem);

				pElem = xmlDocument.CreateElement(@"Moves");
				long l1, l2;
				l1 = this.PreferedMoves;
				item = xmlDocument.CreateElement(@"PreferedMoves");
				item.SetAttribute(@"value", "" + l1);
				pElem.AppendChild(item);

				// Besides the raw mask, each of the lowest 48 bits gets its own element.
				// PreferedMoves0 holds bit 0, which SetPreferedMove addresses as index 1.
				byte[] bs = BitConverter.GetBytes(l1);
				System.Collections.BitArray ba = new System.Collections.BitArray(bs);

				int i;
				for (i = 0; i < 48; i++)
				{
					item = xmlDocument.CreateElement(@"PreferedMoves" + i);
					l2 = (int)(i + 1);
					if (ba[(int)(l2 - 1)] == true)
					{
						item.SetAttribute(@"value", @"True");
					}
					else
					{
						item.SetAttribute(@"value", @"False");
					}
					pElem.AppendChild(item);
				}

				attribsGroupEntry.AppendChild(pElem);

				root.AppendChild(attribsGroupEntry);

				xmlDocument.Save(fname);
				result = true;
			}
			catch (Exception ex)
			{
				error = ex;
				result = false;
			}

			return result;
		}

		public bool ImportFromXML(String fname, out Exception error)
		{
			bool result = false;
				try
				{
					error = null;
					XmlDocument xmlDocument = new XmlDocument();
					// With XmlResolver set to null, the loader does not fetch external resources
					// such as DTDs that the file refers to.
					xmlDocument.XmlResolver = null;
					xmlDocument.Load(fname);
					XmlElement root = xmlDocument.DocumentElement;

					// Each top-level element is handled recursively by loadXMLFileAux. Values go
					// into game memory as they are read, so a failure midway leaves the earlier
					// values applied.
					foreach (XmlNode elem in root.ChildNodes)
					{
						this.loadXMLFileAux(elem);
					}

					result = true;
				}
				catch (Exception ex)
				{
					error = ex;
					result = false;
				}
			
			return result;
		}

		private void loadXMLFileAux(XmlNode elem)
		{
			//handle BELONG attribs
			if (elem.Attributes != null)
			{
				foreach (XmlAttribute attrib in elem.Attributes)
				{
					// Only elements with a parent are handled. The parent's name selects a Player
					// property by exact name for reflection and, case-insensitively, the attribute
					// group object to update.
					if (elem.ParentNode != null)
					{
						PropertyInfo grPropInfo = this.GetType().GetProperty(elem.ParentNode.Name);

						object groupObject = null;

						if (elem.ParentNode.Name.Equals(@"goalkeeping", StringComparison.CurrentCultureIgnoreCase))
						{
							groupObject = this.GoalKeeperAttributes;
						}
						else if (elem.ParentNode.Name.Equals(@"technical", StringComparison.CurrentCultureIgnoreCase))
						{
							groupObject = this.TechnicalAttributes;
						}
						else if (elem.ParentNode.Name.Equals(@"mental", StringComparison.CurrentCultureIgnoreCase))
						{
							groupObject = this.MentalAttributes;
						}
						else if (elem.ParentNode.Name.Equals(@"physical", StringComparison.CurrentCultureIgnoreCase))
						{
							groupObject = this.PhysicalAttributes;
						}
						else if (elem.ParentNode.Name.Equals(@"hidden", StringComparison.CurrentCultureIgnoreCase))
						{
							groupObject = this.HiddenAttributes;
						}
						else if (elem.ParentNode.Name.Equals(@"personality", StringComparison.CurrentCultureIgnoreCase))
						{
							groupObject = this.PersonalityAttributes;
						}
						else if (elem.ParentNode.Name.Equals(@"gameSpecific", StringComparison.CurrentCultureIgnoreCase))
						{ //Handle GameSpecific
							if (elem.Name.Equals(@"ext-nation", StringComparison.CurrentCultureIgnoreCase))
							{
								int npos;
								if (Int32.TryParse(attrib.Value, out npos) == true)
									this.Nation = DataLoader.Nations.Find(n => n.ID == npos);
							}
							else if (elem.Name.Equals(@"ext-birth", StringComparison.CurrentCultureIgnoreCase))
							{
								DateTime nborn;
								// Birth dates must match dd/MM/yy exactly; otherwise Born is left
								// unchanged.
								if (DateTime.TryParseExact(attrib.Value, "dd/MM/yy", null, System.Globalization.DateTimeStyles.None, out nborn) == true)
									this.Born = nborn;
							}
							else if (elem.Name.Equals(@"ext-caps", StringComparison.CurrentCultureIgnoreCase))
							{
								byte icap = 0;
								if ((byte.TryParse(attrib.Value, out icap)) == true)
									this.IntCaps = icap;
							}
							else if (elem.Name.Equals(@"ext-goals", StringComparison.CurrentCultureIgnoreCase))
							{
								byte igls;
								if ((byte.TryParse(attrib.Value, out igls)) == true)
									this.IntGoals = igls;
							}
							else if (elem.Name.Equals(@"ext-ucaps", StringComparison.CurrentCultureIgnoreCase))
							{
								byte ucap;
								if ((byte.TryParse(attrib.Value, out ucap)) == true)
									this.U21Caps = ucap;
							}
							else if (elem.Name.Equals(@"ext-ugoals", StringComparison.CurrentCultureIgnoreCase))
							{
								byte ugol;
								if ((byte.TryParse(attrib.Value, out ugol)) == true)
									this.U21Goals = ugol;
							}
							else if (elem.Name.Equals(@"ext-wrep", StringComparison.CurrentCultureIgnoreCase))
							{
								Int16 wrep;
								if ((Int16.TryParse(attrib.Value, out wrep)) == true)
									this.WorldReputation = wrep;
							}
							else if (elem.Name.Equals(@"ext-hrep", StringComparison.CurrentCultureIgnoreCase))
							{
								Int16 hrep;
								if ((Int16.TryParse(attrib.Value, out hrep)) == true)
									this.HomeReputation = hrep;
							}
							else if (elem.Name.Equals(@"ext-crep", StringComparison.CurrentCultureIgnoreCase))
							{
								Int16 cr;
								if ((Int16.TryParse(attrib.Value, out cr)) == true)
									this.CurrentReputation = cr;
							}
							else if (elem.Name.Equals(@"ext-ca", StringComparison.CurrentCultureIgnoreCase))
							{
								Int16 ca;
								if ((Int16.TryParse(attrib.Value, out ca)) == true)
									this.CA = ca;
							}
							else if (elem.Name.Equals(@"ext-pa", StringComparison.CurrentCultureIgnoreCase))
							{
								Int16 pa;
								if ((Int16.TryParse(attrib.Value, out pa)) == true)
									this.PA = pa;
							}
							else if (elem.Name.Equals(@"ext-height", StringComparison.CurrentCultureIgnoreCase))
							{
								byte hgt;
								if ((byte.TryParse(attrib.Value, out hgt)) == true)
									this.Height = hgt;
							}
							else if (elem.Name.Equals(@"ext-weight", StringComparison.CurrentCultureIgnoreCase))
							{
								byte wgt;
								if ((byte.TryParse(attrib.Value, out wgt)) == true)
									this.Weight = wgt;
							}
						}

						// Reflection updating
						SByte newValue;
						// Reflection writes an sbyte into the property named after the element,
						// but only when the parent resolved to both a Player property and a group
						// object. Values outside -128 to 127 are skipped.
						if (grPropInfo != null && groupObject != null && SByte.TryParse(attrib.Value, out newValue) == true)
						{
							grPropInfo.PropertyType.GetProperty(elem.Name).SetValue(groupObject, newValue, null);
						}
					}
				}
			}

			// Children are visited after this element's own attributes, depth first.
			if (elem.HasChildNodes)
			{ //if has child nodes
				foreach (XmlNode node in elem.ChildNodes)
				{
					this.loadXMLFileAux(node);
				}
			}
		}

		public virtual Boolean isClubInterested(Int32 cOtherID)
		{
			if (OffsetTable4.TableOffset36 == 0)
			{ return false; }

			// Linear scan over the 4-byte club IDs in the interested list. It uses the same layout
			// as InterestedClubs but compares raw IDs without consulting DataLoader.
			var d = ProcessMemory.GetRecordCount(MemoryAddress + OffsetTable4.TableOffset36, 4);
			var e = ProcessMemory.ReadInt32(MemoryAddress + OffsetTable4.TableOffset36);

			for (int n = 0; n < d; n++)
			{
				int c = ProcessMemory.ReadInt32(e + ( 4 * n) );
				if (c == cOtherID)
				{
					return true;
				}
			}
			return false;
		}

		public Boolean RegisterToUEFA()
		{
			Player currentP;
			currentP = this;
			Relation r,dr;
			Boolean UEFARegAdded = false;

			if (currentP != null && currentP.Relations != null && currentP.RelationsTotal > 0)
			{
				r = null;
				// Walks relations in order. The first UEFARegistration is pointed at the current
				// team and ends the scan, and league and squad registrations are skipped. Any
				// other relation seen before that is remembered, with the last one winning.
				foreach (Relation c in currentP.Relations)
				{
					switch (c.Type)
					{
						case RelationType.UEFARegistration:

							c.ObjectAddress = currentP.TeamAddress;
							UEFARegAdded = true;
							break;

						case RelationType.SquadRegistration:
						case RelationType.LeagueRegistration:
							break;
						default:
							r = c;
							break;
					}
					if( UEFARegAdded )
					{
						break;
					}					

				} //for

				// With no UEFA registration found, the last remembered relation of another type is
				// converted into one for the current team.
				if (UEFARegAdded == false && r != null )
				{				
					r.Type = RelationType.UEFARegistration;
					r.ObjectAddress = currentP.TeamAddress;
				}

				// Relations is rebuilt from memory here, so a record converted just above is
				// found. That UEFA record is then swapped with the last relation, counting from
				// the end, that is not a league or squad registration.
				dr = currentP.Relations.Find(r1 => r1.Type == RelationType.UEFARegistration && r1.ObjectAddress == currentP.TeamAddress);

				if (dr != null)
				{
					r = null;
					for (var r1 = currentP.Relations.Count - 1; r1 >= 0; r1--)
					{
						if (currentP.Relations[r1].Type != RelationType.LeagueRegistration &&
							 currentP.Relations[r1].Type != RelationType.SquadRegistration)
						{
							r = currentP.Relations[r1];
							break;
						}
					}
					Relation.swapRelationsPosition(dr, r);
					UEFARegAdded = true;
				}
			} //if


			return UEFARegAdded;
		}

		public void RemoveIntWithdrawal()
		{
			Player currentP;
			currentP = this;
			if (currentP != null && currentP.Relations != null && currentP.RelationsTotal > 0)
			{
				// Turns the first InternationalWithdrawal relation into a LikesPerson relation
				// pointing at this player's own record, with value 100; without one nothing
				// changes.
				var r = currentP.Relations.Find(l => l.Type == RelationType.InternationalWithdrawal);

				if (r == null)
					return;

				r.ObjectAddress = this.MemoryAddress;
				r.Type = RelationType.LikesPerson;
				r.Value = 100;
				
			}
		}

		public Boolean MakeCountryGrown()
		{
			Player currentP;
			currentP = this;

			if (currentP.HasContract)
			{
				// The target is the main contract club's nation, replaced by the loan club's
				// nation when a loan contract exists.
				int acPosn = ((Club)currentP.Contract.Club).Nation.MemoryAddress;

				if (currentP.HasLoanContract)
				{
					acPosn = ((Club)currentP.LoanContract.Club).Nation.MemoryAddress;
				}

				if (currentP.RelationsTotal > 0 && currentP.Relations != null)
				{
					Relation r = null;
					// The first LikesCountry relation met is retargeted and the method returns.
					// Otherwise the last relation that is none of the four formed-at or
					// likes-country types is converted, or the first relation when every relation
					// is one of those types.
					foreach (Relation l in currentP.Relations)
					{
						if (l.Type != RelationType.FormedAtClub_0_21 && l.Type != RelationType.FormedAtClub_15_21
							&& l.Type != RelationType.LikesCountry_0_21 && l.Type != RelationType.LikesCountry_15_21)
						{
							r = l;
						}
						else if( l.Type == RelationType.LikesCountry_0_21 || l.Type == RelationType.LikesCountry_15_21)
						{
							l.ObjectAddress = acPosn;
							return true;
						}
					}

					if (r == null)
					{
						r = currentP.Relations[0];
					}

					if (r != null)
					{
						r.ObjectAddress = acPosn;
						r.ObjectType = RelationObjectType.Country;
						// The converted record becomes a LikesCountry_15_21 relation on a Country
						// object with value 1.
						r.Type = RelationType.LikesCountry_15_21;
						r.Value = 1;
						r = null;
						return true;
					}
				}
			}
			return false;
		}

		public Boolean MakeHomeGrown()
		{
			Player currentP;
			currentP = this;
			// Same scheme as MakeCountryGrown, but the target is the current team address, and a
			// converted record becomes FormedAtClub_15_21 on a ClubV2 object with value 0.
			if (currentP.HasContract && currentP.RelationsTotal > 0 && currentP.Relations != null)
			{
				Relation r = null;
				foreach (Relation l in currentP.Relations)
				{
					if (l.Type != RelationType.FormedAtClub_0_21 && l.Type != RelationType.FormedAtClub_15_21
						&& l.Type != RelationType.LikesCountry_15_21 && l.Type != RelationType.LikesCountry_0_21)
					{
						r = l;
					}
					else if( l.Type == RelationType.FormedAtClub_0_21 || l.Type == RelationType.FormedAtClub_15_21)
					{
						l.ObjectAddress = (int)currentP.TeamAddress;
						return true;
					}
				}

				if (r == null)
				{
					r = currentP.Relations[0];
				}

				if (r != null)
				{
					r.ObjectAddress = (int)currentP.TeamAddress;
					r.ObjectType = RelationObjectType.ClubV2;
					r.Type = RelationType.FormedAtClub_15_21;
					r.Value = 0;
					r = null;
					return true;
				}
			}
			return false;

		}

		public Boolean IsCountryGrown()
		{
			Player currentP;
			currentP = this;
			if (currentP.HasContract && currentP.RelationsTotal > 0 && currentP.Relations != null)
			{
				// True only when a LikesCountry relation points at the nation of the loan club, or
				// of the main contract club when there is no loan.
				List<Relation> lr = currentP.Relations.FindAll(p => p.Type == RelationType.LikesCountry_0_21 || p.Type == RelationType.LikesCountry_15_21);
				if (lr == null || lr.Count == 0)
				{
					return false;
				}

				int posn;
				if (currentP.HasLoanContract)
				{
					posn = ((Club)currentP.LoanContract.Club).Nation.MemoryAddress;
				}
				else
				{
					posn = ((Club)currentP.Contract.Club).Nation.MemoryAddress;
				}

				foreach (Relation c in lr) // prefere o atual
				{
					if (c.ObjectAddress == posn)
					{
						return true;
					}
				}

				return false; // tem mas on vale no clube atual. => on eh prata da casa
			}
			return false;
		}

		public Boolean IsHomeGrown()
		{
			Player currentP;
			currentP = this;
			if (currentP.HasContract && currentP.RelationsTotal > 0 && currentP.Relations != null)
			{
				// True only when a FormedAtClub relation points at the current team's address.
				List<Relation> lr = currentP.Relations.FindAll(p => p.Type == RelationType.FormedAtClub_0_21 || p.Type == RelationType.FormedAtClub_15_21);
				if (lr == null || lr.Count == 0)
				{
					return false;
				}

				int posn = TeamAddress;
				foreach (Relation c in lr) // prefere o atual
				{
					if (c.ObjectAddress == posn)
					{
						return true;
					}
				}
				return false; // tem mas on vale no clube atual. => on eh prata da casa
			}
			return false;
		}

		internal Boolean WasTrainedAtClub(Club club)
		{
			// Tests every team of the club against the FormedAtClub relations, so training at any
			// of its teams counts.
			Team[] teams = club.Teams;
			List<Relation> likes = this.Relations;

			if (teams == null || teams.Length == 0 || likes == null || likes.Count == 0)
			{
				return false;
			}

			foreach (Team t in teams)
			{
				Int32 teamAddress = t.MemoryAddress;

				if (likes.Exists(r => (r.Type == RelationType.FormedAtClub_0_21 || r.Type == RelationType.FormedAtClub_15_21) && r.ObjectAddress == teamAddress))
					return true;
			}
			return false;
		}

		internal Boolean WasTrainedAtNation(Nation nation)
		{
			List<Relation> likes = this.Relations;

			if (likes == null || likes.Count == 0)
			{
				return false;
			}

			Int32 nAddress = nation.MemoryAddress;
			// True when a LikesCountry relation of either age band points at this nation's
			// address.
			if (likes.Exists(r => (r.Type == RelationType.LikesCountry_0_21 || r.Type == RelationType.LikesCountry_15_21) && r.ObjectAddress == nAddress))
				return true;
			
			return false;
		}
		#endregion --Methods--
	}
}
