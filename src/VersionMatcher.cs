/*
 * Describes one supported game build: the version names it accepts, how a running process is
 * matched and labelled, and the memory offsets used to read that process. The constructor builds a
 * nested loader that sets up many static offset tables and link slots with fixed values, and
 * HasValidBuildDate and HasLoadedPlayers read process memory through that loader. During a scan,
 * the loader's match methods test candidate records as persons, agents or clubs and store matching
 * addresses in counters or slots that are still zero. After data loads, OnStateRestored fills more
 * slots from the first player or team that has languages, a birthplace or a stadium.
 */
using System;using System.Collections;using System.Collections.Generic;using System.Linq;using ZalsaTia.GameObjects;using ZalsaTia.ProcessFunctions;
class VersionMatcher:GameContext{List<string>allowedVersions;bool versionMatched;string versionLabel;MessageProcessor dataLoader;public VersionMatcher(){
// The loader is created here, so GetProcessor() is set before HasValidBuildDate or HasLoadedPlayers
// read through it. The accepted-version list starts with a single entry.
SetDataLoader(new GameDataLoader());SetAllowedVersions(new List<string>());GetVersionNames().Add(StringResolver.ResolveString(982716328));}public override List<string>GetVersionNames(){return allowedVersions;}public void
SetAllowedVersions(List<string>a){allowedVersions=a;}public bool IsExperimental(){return false;}public bool VersionMatched(){return versionMatched;}public
void SetVersionMatched(bool a){versionMatched=a;}public override ScanMode GetPriority(){return ScanMode.Standard;}public override string GetDisplayName(){return versionLabel;}
/// <summary>
/// In Strict mode, MatchVersion accepts the process only if its version description equals an
/// allowed name under invariant-culture comparison; other modes accept any build. The label
/// replaces each 'f' with a space and appends a fixed suffix. HasValidBuildDate reads a date at the
/// process base plus LinkSlot12's offset and accepts years 2009 to 2199. HasLoadedPlayers reads an
/// int at the base plus SeventhCounter and needs it to be above zero.
/// </summary>
public void SetVersionLabel(string a){versionLabel=a;}public string GetDefaultLabel(){return StringResolver.ResolveString(982729207);}public bool IsDemo(){return false;}public override MessageProcessor GetProcessor
(){return dataLoader;}void SetDataLoader(MessageProcessor a){dataLoader=a;}public override bool MatchVersion(GameProcess a,ValidationMode b){if(b==ValidationMode.Strict){bool c=false;foreach(string d in
GetVersionNames()){ if(a.VersionDescription.Equals(d,StringComparison.InvariantCulture)) c=true;}if(!c)return false;}SetVersionLabel(a.
VersionDescription.Replace('f',' ')+StringResolver.ResolveString(982716348));return true;}public override bool HasValidBuildDate(){DateTime a=ProcessMemory.ReadDate(ProcessMemory.CurrentProcess.BaseAddress+GetProcessor
().LinkSlot12.RelativeOffset);if(a.Year<=2008||a.Year>=2200)return false;return true;}public override bool HasLoadedPlayers(){int a=ProcessMemory.ReadInt32(ProcessMemory.CurrentProcess.BaseAddress+GetProcessor
().SeventhCounter);if(a>0)return true;return false;}sealed class GameDataLoader:MessageProcessor{private static Predicate<Player>hasLanguagesFilter;private
static Predicate<Team>hasStadiumFilter;private List<long>foundAddresses=new List<long>();internal GameDataLoader(){Reset();StandingOffsets.BaseAddressA=31851812;StandingOffsets.BaseAddressB=42523764;FifthCounter=-1;
// The static table setup below runs in the order written. Several tables are set up more than
// once, such as ByteOffsetTable with variant B, then A, then B again, and MemoryLayout with V2 and
// then V1, so moving a call can change which setup runs last.
MemoryLayout.Index03=-1;MemoryLayout.Index01=-1;MemoryLayout.Index02=-1;ScanModeSettings.SetLegacyMode();LayoutSizes.ApplyAlternateSizes();MemoryOffsets.Initialize();FieldOffsets2.InitOffsets();GeneratorDefaults.ResetDefaults();
Limits.RaiseSecondLimit();SlotIndexTable.InitializeSlots();CodeTable.ApplyCodeBytes();OffsetTable3.LoadSlotValues();AddressOffsets.ApplyAlternateOffsets();ByteOffsetTable.SetVariantOffsetsB();MemoryLayout.UseLayoutV2();
CodeTables.LoadAlternateCodes();TimingConstants.SetAlternateSlots();ShortcutOffsets.ApplyOffsets();OffsetDefaults.LoadDefaults();ViewOffsets.ApplyAlternateOffsets();StandingOffsets.LoadLayoutOne();
ScanModeSettings.SetLegacyMode();ByteOffsetTable.SetVariantOffsetsA();LayoutSizes.ApplyAlternateSizes();MemoryLayout.UseLayoutV1();MemoryOffsets.Initialize();FieldOffsets2.InitOffsets();CodeTable.ApplyCodeBytes();
OffsetTable3.LoadSlotValues();CodeTables.LoadAlternateCodes();SlotIndexTable.InitializeSlots();ByteOffsetTable.SetVariantOffsetsB();GeneratorDefaults.ResetDefaults();Limits.RaiseSecondLimit();
ShortOffsetTable.ApplyModernOffsets();OffsetDefaults.LoadAlternateDefaults();ShortcutOffsets.ApplyOffsets();ViewOffsets.ApplyAlternateOffsets();ExtraOffsets.ApplyExtraOffsets();OverrideOffsets.ApplyOverrideOffsets();
ShortOffsetTable.ApplyLegacyOffsets();FieldOffsets.ApplyFieldDisplacements();TimingOffsets.ApplyCompactTiming();VersionOffsets.ApplyOffsetsV2();MemoryOffsets2.LoadOffsetsV2();OffsetTable.ApplyCompactLayout();
OffsetTable4.ApplyCompactLayout();LayoutOffsets.ApplyLayoutVariantTwo();OffsetTable2.ApplyOffsetsSetB();InjurySetup.LoadLayoutFive();
// Every link slot gets a new mapping object before any of its fields are set; LinkSlot11 is the
// only one marked read-only here.
LinkSlot26=new ColumnMappingAttribute();LinkSlot25=new ColumnMappingAttribute();LinkSlot01=new ColumnMappingAttribute();LinkSlot03=new ColumnMappingAttribute();LinkSlot11=new ColumnMappingAttribute();LinkSlot11.IsReadOnly=true;
LinkSlot07=new ColumnMappingAttribute();LinkSlot22=new ColumnMappingAttribute();LinkSlot21=new ColumnMappingAttribute();LinkSlot23=new ColumnMappingAttribute();LinkSlot20=new ColumnMappingAttribute();
LinkSlot02=new ColumnMappingAttribute();LinkSlot05=new ColumnMappingAttribute();LinkSlot04=new ColumnMappingAttribute();LinkSlot06=new ColumnMappingAttribute();LinkSlot12=new ColumnMappingAttribute();
LinkSlot13=new ColumnMappingAttribute();LinkSlot17=new ColumnMappingAttribute();LinkSlot15=new ColumnMappingAttribute();LinkSlot16=new ColumnMappingAttribute();LinkSlot18=new ColumnMappingAttribute();
LinkSlot19=new ColumnMappingAttribute();LinkSlot14=new ColumnMappingAttribute();LinkSlot24=new ColumnMappingAttribute();LinkSlot13.RelativeOffset=0;LinkSlot13.Address=23336994L;
// OnStateRestored later writes the addresses of slots 18, 02 and 06, and the record matchers set
// 03, 05 and 07 only after checking that the address is still zero.
LinkSlot04.Address=0L;LinkSlot26.Address=0L;LinkSlot20.Address=0L;LinkSlot06.Address=0L;LinkSlot21.Address=0L;LinkSlot22.Address=0L;LinkSlot23.Address=0L;LinkSlot18.Address=0L;
LinkSlot01.Address=0L;LinkSlot25.Address=0L;LinkSlot02.Address=0L;LinkSlot05.Address=0L;LinkSlot07.Address=0L;LinkSlot03.Address=0L;
// Second, Third, Fourth, Sixth and First counters start at zero, and TryMatchPersonRecord fills
// each one only while it is still zero. The offsets set here for slots 17, 15 and 16 are replaced
// a few lines below.
LinkSlot17.RelativeOffset=46365452;LinkSlot15.RelativeOffset=46367960;LinkSlot16.RelativeOffset=46368024;SecondCounter=0;ThirdCounter=0;FourthCounter=0;FirstCounter=0;SixthCounter=0;CurrentCounter=0;
// LinkSlot12's offset is 76 past SeventhCounter, which gives 50454404, the place HasValidBuildDate
// reads. The value 32 is added to each slot offset below, so LinkSlot15 ends at 50464408.
SetFlags(2);SeventhCounter=50454328;LinkSlot12.RelativeOffset=SeventhCounter+76;int a=32;LinkSlot11.RelativeOffset=39953736;
// Slots 15, 16, 17 and 24 are set up the same way: relative to the process base, writable and
// marked as pointer targets.
LinkSlot15.RelativeOffset=50464376+a;LinkSlot15.UseBaseAddress=true;LinkSlot15.IsReadOnly=false;LinkSlot15.IsPointerTarget=true;
LinkSlot16.RelativeOffset=50464440+a;LinkSlot16.UseBaseAddress=true;LinkSlot16.IsReadOnly=false;LinkSlot16.IsPointerTarget=true;
LinkSlot17.RelativeOffset=50461868+a;LinkSlot17.UseBaseAddress=true;LinkSlot17.IsReadOnly=false;LinkSlot17.IsPointerTarget=true;
LinkSlot24.RelativeOffset=50455844+a;LinkSlot24.UseBaseAddress=true;LinkSlot24.IsReadOnly=false;LinkSlot24.IsPointerTarget=true;
OffsetTable4.PrimaryRecordKind=ScanMode3.Secondary;OffsetTable4.SecondaryRecordKind=ScanMode3.Secondary;OffsetTable2.PrimaryVersion=ScanMode3.Secondary;ExtraOffsets.defaultScanMode=ScanMode3.Secondary;
// Reset leaves Person as the only pending item, and HasPending always returns true.
MemoryOffsets2.CurrentEdition=ScanMode3.Secondary;StandingOffsets.platformFlag=ScanMode3.Secondary;}internal override void Reset(){pendingItems.Clear();pendingItems.Add(FilterKind.Person);}internal override bool
HasPending(){return true;}internal override void OnStateRestored(MemoryScanner a){try{if(global::DataLoader.Players!=null){List<Player>m=global::DataLoader.Players;if
(hasLanguagesFilter==null ){ hasLanguagesFilter=new Predicate<Player>(HasLanguages);}Player b =m.Find(hasLanguagesFilter);if( b!=null){int c=ProcessMemory.ReadInt32(b.
Languages.First().Language.MemoryAddress);LinkSlot18.Address=c;}if(b==null||b.CityOfBirth==null ){b=global::DataLoader.Players.Find(delegate(Player n){return n.CityOfBirth!=null;}); }
// If no player has languages, or the player found has no birthplace, the search runs again for any
// player with a birthplace. Any exception is logged and dropped, so slots not yet reached keep
// their earlier addresses.
if(b!=null){int d=ProcessMemory.ReadInt32(b.CityOfBirth.MemoryAddress);LinkSlot02.Address=d;}}if(global::DataLoader.Teams!=null){List<Team>p=global::DataLoader.Teams;if(hasStadiumFilter==null){hasStadiumFilter=new
Predicate<Team>(HasStadium);}Team e=p.Find(hasStadiumFilter);if(e!=null){int g=ProcessMemory.ReadInt32(e.Stadium.MemoryAddress);LinkSlot06.Address=g;}}}catch(Exception i){ErrorLogger.createErrorLog(i);}}
/// <summary>
/// OnStateChanged passes address resolution to SquadScanner. TryMatchPersonRecord accepts a
/// non-zero b as a person only when the birth year is 1900 to 2100 and the nation's first four
/// bytes are a key in c. The upper 16 bits of b must then equal those of an int read a fixed offset
/// before record a. These checks run in order for the Second, Fourth, Third and Sixth counters and
/// fill the first empty one that matches. A valid person returns true even if no counter matches.
/// Otherwise an agent aged 11 to 89 can fill FirstCounter, and the method still returns false.
/// </summary>
internal override void OnStateChanged(MemoryScanner a){SquadScanner.DefaultOffsets.ResolveGroupAddresses(a,this);}bool TryMatchPersonRecord(int a,long b,ref Dictionary<BytePattern,List<int>>c){try{if(b==0)return false;
if(SecondCounter==0||ThirdCounter==0||SixthCounter==0||FourthCounter ==0){Person d=new Person(a );int i=d.Born.Year;long e=b >> 16;if(d.Nation!=null&&i>=1900&&i <=2100&& c
.ContainsKey(new BytePattern(ProcessMemory.ReadBytesAt(d.Nation.MemoryAddress,4u),true))){int m=ProcessMemory.ReadInt32(a-OffsetTable4.TableOffset23);if(SecondCounter==0&&(e^m>> 16)==0){SecondCounter=Convert.ToInt32(b);foundAddresses.
Add(b);if(LinkSlot05.Address==0){LinkSlot05.Address=ProcessMemory.ReadInt32(d.Nation.MemoryAddress);}}else if(FourthCounter==0&&(e^ ProcessMemory.ReadInt32(a-ShortOffsetTable.Offset02 )>>16)==0){FourthCounter=Convert.ToInt32(b);foundAddresses.Add(b
);}else if(ThirdCounter==0&&(e^ProcessMemory.ReadInt32(a - VersionOffsets.teamOffset)>>16)==0){ThirdCounter=Convert.ToInt32(b);foundAddresses.Add(b);}else if(SixthCounter==0&&(e^ProcessMemory.ReadInt32(a-OffsetTable.ConfigOffset14)>>16)==0){SixthCounter=Convert.
ToInt32(b);foundAddresses.Add(b);}if(LinkSlot05.Address==0){LinkSlot05.Address=ProcessMemory.ReadInt32(d.Nation.MemoryAddress);}return true;}if(FirstCounter==0){Agent n=new Agent(a-OverrideOffsets.OverrideOffset11);int m=n.Age;if
(m>10&&m <90&&(e^ ProcessMemory.ReadInt32(a-OverrideOffsets.OverrideOffset11)>>16)==0){FirstCounter=Convert.ToInt32(b );foundAddresses.Add(b);}}}return false;}catch(Exception r){ErrorLogger.createErrorLog(r);return false
;}}bool TryMatchClubRecord(int a,long b,ref Dictionary<BytePattern,List<int>>c){try{if(LinkSlot03.Address==b&&b!=0){return true;}if(LinkSlot03.Address==0&&b!=0){Club d=new Club(a);Team[]g;int
i=d.YearFounded;short m=d.Reputation;g=d.Teams;if(g!=null&&g.Length>0&&m> 0&&m<=10000&&i>=0&&i <=2100&&c.ContainsKey(new BytePattern(ProcessMemory.ReadBytesAt(d.Nation.MemoryAddress,
4u),true))){LinkSlot03.Address=b;foundAddresses.Add(b);if(LinkSlot05.Address==0){LinkSlot05.Address=ProcessMemory.ReadInt32(d.Nation.MemoryAddress);}if(LinkSlot07.Address==0&&g.Count()>0 ){LinkSlot07.Address=ProcessMemory.ReadInt32(g.First().
MemoryAddress);}return true;}}return false;}catch(Exception n){ErrorLogger.createErrorLog(n);return false;}}static bool HasLanguages(Player a){return a.Languages.
Count>0;}static bool HasStadium(Team a){return a.Stadium!=null&&a.Stadium.MemoryAddress!=0;}}}
