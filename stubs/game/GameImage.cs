// Stand-in game: lays out the memory image the stand-in game process (game.c) holds.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using ZalsaTia.Converters;
using ZalsaTia.GameObjects;

namespace StandInGame
{
    /// <summary>
    /// Lays out a game memory image (file offset = address) with the editor's own offset tables,
    /// those in force once GameLocator.Attach has made each profile up to VersionProfile: globals,
    /// continents, nations, clubs, teams, players, staff. Objects of a kind added one after another lie back to back, one stride apart, as the
    /// scanner expects them. Each scanned object gets a key (five dwords key..key+16), an ID, -1, 0.
    /// </summary>
    internal sealed class GameImage
    {
        private readonly Dictionary<int, byte[]> pages = new Dictionary<int, byte[]>();
        private readonly MessageProcessor tables;
        private readonly int baseAddress;
        private int next;
        private int heap;

        /// <summary>Objects are laid out from start, their names, lists and records from heap; the globals from baseAddress.</summary>
        public GameImage(int start, int heap, int baseAddress = 0)
        {
            foreach (Type profile in typeof(GameContext).Assembly.GetTypes().Where(t => typeof(GameContext).IsAssignableFrom(t) && !t.IsAbstract && t != typeof(PlayerGeneratorBase)).TakeWhile(t => t != typeof(VersionProfile)))
                Activator.CreateInstance(profile);
            tables = new VersionProfile().GetProcessor();
            next = start;
            this.heap = heap;
            this.baseAddress = baseAddress;
        }

        private int Alloc(int size)
        {
            int address = next;
            next += (size + 3) & ~3;
            return address;
        }

        private int Data(int size)
        {
            int address = heap;
            heap += (size + 3) & ~3;
            return address;
        }

        /// <summary>Leaves a gap, so objects of different kinds are not taken for a run.</summary>
        public void Skip(int size)
        {
            next += size;
        }

        public void Bytes(int address, byte[] data)
        {
            for (int i = 0; i < data.Length; i++)
            {
                int a = address + i;
                if (!pages.TryGetValue(a >> 12, out byte[] page))
                {
                    page = new byte[4096];
                    pages.Add(a >> 12, page);
                }
                page[a & 4095] = data[i];
            }
        }

        public void Int32(int address, int value) => Bytes(address, BitConverter.GetBytes(value));
        public void Int16(int address, short value) => Bytes(address, BitConverter.GetBytes(value));

        public void Date(int address, DateTime date)
        {
            Int16(address, (short)(date.DayOfYear - 1));
            Int16(address + 2, (short)date.Year);
        }

        /// <summary>A start/end/capacity vector over a new array of 4-byte pointers.</summary>
        public void Vector(int address, params int[] items)
        {
            int list = Data(4 * items.Length);
            for (int i = 0; i < items.Length; i++)
                Int32(list + 4 * i, items[i]);
            Int32(address, list);
            Int32(address + 4, list + 4 * items.Length);
            Int32(address + 8, list + 4 * items.Length);
        }

        /// <summary>A text object: length at +1, UTF-16 at +4.</summary>
        public int Text(string text)
        {
            int obj = Data(4 + 2 * text.Length);
            Bytes(obj + 1, new[] { (byte)text.Length });
            Bytes(obj + 4, Encoding.Unicode.GetBytes(text));
            return obj;
        }

        /// <summary>A person's name: the field points at an entry whose +40 points at the text.</summary>
        public void PersonName(int field, string text)
        {
            int entry = Data(44);
            Int32(entry + 40, Text(text));
            Int32(field, entry);
        }

        public void Header(int address, int key, int id)
        {
            for (int i = 0; i < 5; i++)
                Int32(address + 4 * i, key + 4 * i);
            Int32(address + 20, id);
            Int32(address + 24, -1);
            Int32(address + 28, 0);
        }

        /// <summary>Player count and game date at the profile's globals.</summary>
        public void Globals(int players, DateTime gameDate)
        {
            Int32(baseAddress + tables.SeventhCounter, players);
            Date(baseAddress + tables.LinkSlot12.RelativeOffset, gameDate);
        }

        public int Continent(int key, int id, string name)
        {
            int c = Alloc(64);
            Header(c, key, id);
            Int32(c + GeneratorDefaults.DefaultByte08, Text(name));
            return c;
        }

        public int Nation(int key, int id, string name, int continent)
        {
            int n = Alloc(LayoutOffsets.layoutSlot36);
            Header(n, key, id);
            Int32(n + LayoutOffsets.layoutSlot03, Text(name));
            Int32(n + InjurySetup.TeamOffset, continent);
            return n;
        }

        public int Club(int key, int id, string name, int nation, short yearFounded)
        {
            int k = Alloc(LayoutOffsets.layoutSlot36);
            Header(k, key, id);
            Int32(k + LayoutOffsets.layoutSlot03, Text(name));
            Int32(k + LayoutOffsets.layoutSlot12, nation);
            Int16(k + LayoutOffsets.layoutSlot13, yearFounded);
            return k;
        }

        public void ClubTeams(int club, params int[] teams) => Vector(club + LayoutOffsets.layoutSlot08, teams);

        public int Team(int key, int id, int club)
        {
            int t = Alloc(400);
            Header(t, key, id);
            Int32(t + MemoryOffsets2.ReputationOffset, club);
            return t;
        }

        /// <summary>A player with a contract at team, an agent, and CA/PA scrambled as the profile reads them.</summary>
        public int Player(int key, int id, string first, string last, DateTime born, short ca, short pa, int nation, int team)
        {
            int p = Alloc(OffsetTable4.TableOffset35);
            Player view = new Player(p);
            Person(view, key, id, first, last, born, nation);
            Int16(p + OffsetTable4.TableOffset13, EncodeA(p + OffsetTable4.TableOffset13, ca));
            Int16(p + OffsetTable4.TableOffset15, EncodeB(p + OffsetTable4.TableOffset15, pa));
            Int32(p + OffsetTable4.TableOffset29, team);
            int contract = Data(64);
            Int32(contract + TimingOffsets.TimeA, view.PersonMemoryAddress);
            Int32(contract + TimingOffsets.TimeB, team);
            Vector(p + OffsetTable4.TableOffset30, contract);
            int agent = Data(OverrideOffsets.OverrideOffset11 + 4);
            Int32(agent + OverrideOffsets.OverrideOffset11, id);
            Int32(p + OffsetTable4.TableOffset37, agent);
            return p;
        }

        public int Staff(int key, int id, string first, string last, DateTime born, short ca, short pa, int nation)
        {
            int s = Alloc(VersionOffsets.sizeOffset);
            Person(new Staff(s), key, id, first, last, born, nation);
            Int16(s + VersionOffsets.positionOffset, ca);
            Int16(s + VersionOffsets.ageOffset, pa);
            return s;
        }

        /// <summary>Gives a staff a scout's contract at team.</summary>
        public void Scout(int staff, int team)
        {
            int contract = Data(TimingOffsets.TimeM + 1);
            Int32(contract + TimingOffsets.TimeB, team);
            Bytes(contract + TimingOffsets.TimeM, new[] { (byte)JobType.Scout });
            Vector(staff + VersionOffsets.historyOffset, contract);
        }

        private void Person(Person view, int key, int id, string first, string last, DateTime born, int nation)
        {
            int person = view.PersonMemoryAddress;
            Header(person, key, id);
            PersonName(person + FieldOffsets.NameOffset.Resolve(view), first);
            PersonName(person + FieldOffsets.TypeOffset.Resolve(view), last);
            PersonName(person + FieldOffsets.SizeOffset.Resolve(view), string.Empty);
            Date(person + FieldOffsets.ContentOffset.Resolve(view), born);
            Int32(person + FieldOffsets.LinkOffset.Resolve(view), nation);
        }

        private static short EncodeA(int address, short value)
        {
            int key = address & 15;
            ushort w = ((ushort)value).ror(key);
            w = (ushort)(w ^ 42991);
            w = w.rol(8);
            w = (ushort)~w;
            return (short)w.rol((ushort)key);
        }

        private static short EncodeB(int address, short value)
        {
            int key = address & 15;
            ushort w = ((ushort)value).ror(11);
            w = (ushort)~w;
            w = w.rol((ushort)key);
            w = (ushort)~w;
            return (short)(w ^ 13121);
        }

        /// <summary>Writes the image to a sparse file, each page at its address.</summary>
        public void Save(string path)
        {
            using (var file = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                foreach (var page in pages)
                {
                    file.Seek((long)page.Key << 12, SeekOrigin.Begin);
                    file.Write(page.Value, 0, 4096);
                }
            }
        }

        /// <summary>Writes the image in the stand-in game's records: [uint64 address][uint32 length][bytes].</summary>
        public void SaveRecords(string path)
        {
            using (var file = new BinaryWriter(File.Create(path)))
            {
                foreach (var page in pages)
                {
                    file.Write((ulong)page.Key << 12);
                    file.Write(4096u);
                    file.Write(page.Value);
                }
            }
        }
    }
}
