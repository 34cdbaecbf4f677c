/*
 * Reads and writes typed values at integer addresses in a game process, either through native
 * process-memory calls or through a seekable file stream, depending on the shared CurrentProcess.
 * Every typed reader goes through ReadBytes and ReadBytesWithCount, and every typed writer goes
 * through WriteBytes, which always uses the native memory call. SetCurrentProcess must run before
 * any read or write, since both paths dereference CurrentProcess. String and record helpers follow
 * a pointer first and then work relative to the target it gives.
 */
using ZalsaTia;
using ZalsaTia.Converters;
using ZalsaTia.ProcessFunctions;
using System;
using System.IO;
using System.Text;

internal static class ProcessMemory
{
	/// <summary>
	/// Shared target for all reads and writes; its accessMethod chooses between the native path and
	/// the file-stream path.
	/// </summary>
	internal static GameProcess CurrentProcess = null;

	private static LicenseManager2 licenseManager = LicenseManager2.GetInstance();

	/// <summary>
	/// Three-state flag: WriteBytes refuses only when this is false, so null still allows writes.
	/// </summary>
	internal static bool? processReadable = null;

	internal static bool isSuspended = false;

	/// <summary>
	/// WriteBytes compares this against 47 and skips the write when they match.
	/// </summary>
	internal static int blockedCode = -1;

	internal static GameProcess GetCurrentProcess()
	{
		return CurrentProcess;
	}

	internal static void SetCurrentProcess(GameProcess process)
	{
		CurrentProcess = process;
	}

	/// <summary>
	/// Searches down from 0x6FFFFFFF in seven passes with steps of 16^6 down to 16^0. Each pass
	/// steps down until a one-byte read returns data, then moves back up one step and divides the
	/// step by 16. The last step is 1, so the result has single-byte precision.
	/// </summary>
	public static int DetectMemoryLimit(IntPtr handle)
	{
		int bytesRead = 0;
		int address = 1879048191;
		int step = 16777216;
		for (int i = 1; i <= 7; i++)
		{
			ReadRaw(handle, address, 1u, out bytesRead);
			while (bytesRead == 0)
			{
				address -= step;
				ReadRaw(handle, address, 1u, out bytesRead);
			}
			address += step;
			step /= 16;
		}
		return address;
	}

	/// <summary>
	/// Same as ReadBytesWithCount, but takes an explicit handle and has no negative-address check.
	/// </summary>
	private static byte[] ReadRaw(IntPtr handle, int address, uint size, out int bytesRead)
	{
		IntPtr result;
		byte[] array = new byte[size];
		if (CurrentProcess.accessMethod == AccessMethod.processMemory)
		{
			NativeMemory.ReadMemory(handle, (ulong)address, array, size, out result);
			bytesRead = result.ToInt32();
		}
		else
		{
			// Locking keeps the Seek and Read pair atomic, so another thread cannot move the
			// shared stream between them.
			lock (CurrentProcess)
			{
				CurrentProcess.fileStream.Seek(address, SeekOrigin.Begin);
				bytesRead = CurrentProcess.fileStream.Read(array, 0, (int)size);
			}
		}
		return array;
	}

	public static byte[] ReadBytes(int address, uint size)
	{
		// Requests above 32 MiB (33554432 bytes) are not read; the caller gets a zeroed 4-byte
		// array.
		if (size <= 33554432)
		{
			int bytesRead;
			return ReadBytesWithCount(address, size, out bytesRead);
		}
		return new byte[4];
	}

	public static byte[] ReadBytesWithCount(int address, uint size, out int bytesRead)
	{
		IntPtr result;
		byte[] array = new byte[size];
		// The returned array is always size bytes long; bytesRead tells how many of them were
		// actually filled.
		if (CurrentProcess.accessMethod == AccessMethod.processMemory)
		{
			NativeMemory.ReadMemory(GetCurrentProcess().Pointer, (ulong)address, array, size, out result);
			bytesRead = result.ToInt32();
		}
		else if (address < 0)
		{
			bytesRead = 0;
		}
		else
		{
			lock (CurrentProcess)
			{
				CurrentProcess.fileStream.Seek(address, SeekOrigin.Begin);
				bytesRead = CurrentProcess.fileStream.Read(array, 0, (int)size);
			}
		}
		return array;
	}

	public static byte[] ReadBytesAt(int address, uint size)
	{
		return ReadBytes(address, size);
	}

	public static byte ReadByte(int address)
	{
		return ReadBytes(address, 1u)[0];
	}

	/// <summary>
	/// The layout is a 16-bit day-of-year at +0 and a 16-bit year at +2. Any failure, or a year or
	/// month that is not positive, gives the sentinel date 1000-01-01.
	/// </summary>
	public static DateTime ReadDate(int address)
	{
		try
		{
			byte[] array = ReadBytes(address, 4u);
			short dayOfYear = BitConverter.ToInt16(array, 0);
			short year = BitConverter.ToInt16(array, 2);
			if (year > 0)
			{
				DateConverter.dataCalculation(year, dayOfYear, out var month, out var day);
				if (year > 0 && month > 0)
				{
					return new DateTime(year, month, day);
				}
			}
		}
		catch
		{
		}
		return new DateTime(1000, 1, 1);
	}

	public static ushort ReadUInt16(int address)
	{
		byte[] bytes = ReadBytes(address, 2u);
		return BytesToUInt16Le(bytes, 0);
	}

	public static short ReadInt16(int address)
	{
		byte[] bytes = ReadBytes(address, 2u);
		return BytesToInt16(bytes, 0);
	}

	public static int ReadInt32(int address)
	{
		byte[] bytes = ReadBytes(address, 4u);
		return BytesToInt32(bytes, 0);
	}

	public static sbyte ReadSByte(int address)
	{
		return (sbyte)ReadBytes(address, 1u)[0];
	}

	public static ushort ReadUShort(int address)
	{
		byte[] bytes = ReadBytes(address, 2u);
		return BytesToUInt16(bytes, 0);
	}

	public static uint ReadUInt32(int address)
	{
		byte[] bytes = ReadBytes(address, 4u);
		return BytesToUInt32(bytes, 0);
	}

	public static float ReadSingle(int address)
	{
		byte[] bytes = ReadBytes(address, 4u);
		return BitConverter.ToSingle(bytes, 0);
	}

	public static long ReadInt64(int address)
	{
		byte[] bytes = ReadBytes(address, 8u);
		return BitConverter.ToInt64(bytes, 0);
	}

	/// <summary>
	/// The value at address is a pointer, with a second hop through pointer+offset when offset is
	/// given. At the target, the byte at +1 is the character count and the UTF-16 text starts at
	/// +4, so count 5 reads 10 bytes. A count held in one byte caps strings at 255 characters.
	/// </summary>
	public static string ReadString(int address, int? offset = null)
	{
		int stringAddress = address;
		if (!offset.HasValue)
		{
			stringAddress = ReadInt32(address);
		}
		else
		{
			stringAddress = ReadInt32(address);
			stringAddress = ReadInt32(stringAddress + offset.Value);
		}
		ReadByte(stringAddress);
		uint length = ReadByte(stringAddress + 1);
		stringAddress += 4;
		byte[] value = ReadBytesWithCount(stringAddress, length * 2u, out var bytesRead);
		return Encoding.Unicode.GetString(value);
	}

	/// <summary>
	/// The header at address holds start at +0, end at +4 and capacity end at +8. If count exceeds
	/// capacity, it returns -1 and writes nothing. A count of 0 zeroes all three pointers.
	/// Otherwise only end moves: start 0x1000, count 3 and recordSize 16 give end 0x1030.
	/// </summary>
	public static int SetRecordPointer(int address, int count, int recordSize)
	{
		int capacity = GetCountFromBounds(address, recordSize);
		if (count > capacity)
		{
			return -1;
		}
		if (count == 0)
		{
			WriteInt32(0, address);
			WriteInt32(0, address + 4);
			WriteInt32(0, address + 8);
		}
		else
		{
			int start = ReadInt32(address);
			int length = count * recordSize;
			int end = start + length;
			WriteInt32(end, address + 4);
		}
		return 1;
	}

	/// <summary>
	/// A zero start or end means an empty list. Otherwise, for example, a gap of 48 bytes with
	/// recordSize 16 gives 3.
	/// </summary>
	public static int GetRecordCount(int address, int recordSize)
	{
		int start = ReadInt32(address);
		int end = ReadInt32(address + 4);
		if (start == 0 || end == 0)
		{
			return 0;
		}
		return (end - start) / recordSize;
	}

	/// <summary>
	/// Uses the capacity end at +8 rather than the used end at +4, so the result is how many
	/// records fit.
	/// </summary>
	public static int GetCountFromBounds(int address, int recordSize)
	{
		int start = ReadInt32(address);
		int end = ReadInt32(address + 8);
		return (end - start) / recordSize;
	}

	public static uint BytesToUInt32(byte[] bytes, int index)
	{
		return BitConverter.ToUInt32(bytes, index);
	}

	public static ushort BytesToUInt16(byte[] bytes, int index)
	{
		return BitConverter.ToUInt16(bytes, index);
	}

	public static sbyte BytesToSByte(byte[] bytes, int index)
	{
		return (sbyte)bytes[index];
	}

	public static short BytesToInt16(byte[] bytes, int index)
	{
		return BitConverter.ToInt16(bytes, index);
	}

	public static ushort BytesToUInt16Le(byte[] bytes, int index)
	{
		return BitConverter.ToUInt16(bytes, index);
	}

	public static int BytesToInt32(byte[] bytes, int index)
	{
		return BitConverter.ToInt32(bytes, index);
	}

	public static float BytesToSingle(byte[] bytes, int index)
	{
		return BitConverter.ToSingle(bytes, index);
	}

	public static byte BytesToByte(byte[] bytes, int index)
	{
		return bytes[index];
	}

	public static void WriteByte(byte value, int address)
	{
		byte[] array = new byte[1] { value };
		WriteBytes(address, array, 1u);
	}

	/// <summary>
	/// Stores a zero-based day of year, so January 1 is written as 0.
	/// </summary>
	public static void WriteDate(DateTime value, int address)
	{
		WriteInt16(value.DayOfYear - 1, address);
		WriteInt16(value.Year, address + 2);
	}

	public static void WriteInt16(int value, int address)
	{
		WriteInt16WithEndian(value, address, false);
	}

	public static void WriteInt16Raw(int value, int address)
	{
		byte[] bytes = BitConverter.GetBytes(value);
		WriteBytes(address, bytes, 2u);
	}

	/// <summary>
	/// Keeps only the low 16 bits of value; little-endian order puts the low byte first.
	/// </summary>
	public static void WriteInt16WithEndian(int value, int address, bool bigEndian)
	{
		byte[] array = new byte[2];
		if (!bigEndian)
		{
			array[0] = (byte)((uint)value & 0xFFu);
			array[1] = (byte)((value & 0xFF00) >> 8);
		}
		else
		{
			array[1] = (byte)((uint)value & 0xFFu);
			array[0] = (byte)((value & 0xFF00) >> 8);
		}
		WriteBytes(address, array, 2u);
	}

	public static void WriteInt32(int value, int address)
	{
		WriteInt32WithEndian(value, address, false);
	}

	/// <summary>
	/// Little-endian order splits 0x12345678 into bytes 78 56 34 12; big-endian order reverses
	/// them.
	/// </summary>
	public static void WriteInt32WithEndian(int value, int address, bool bigEndian)
	{
		byte[] array = new byte[4];
		if (!bigEndian)
		{
			array[0] = (byte)((uint)value & 0xFFu);
			array[1] = (byte)((value & 0xFF00) >> 8);
			array[2] = (byte)((value & 0xFF0000) >> 16);
			array[3] = (byte)(((long)value & 0xFF000000L) >> 24);
		}
		else
		{
			array[3] = (byte)((uint)value & 0xFFu);
			array[2] = (byte)((value & 0xFF00) >> 8);
			array[1] = (byte)((value & 0xFF0000) >> 16);
			array[0] = (byte)(((long)value & 0xFF000000L) >> 24);
		}
		WriteBytes(address, array, 4u);
	}

	public static void WriteInt64(long value, int address)
	{
		byte[] bytes = BitConverter.GetBytes(value);
		WriteBytes(address, bytes, 8u);
	}

	public static void WriteSingle(float value, int address)
	{
		byte[] bytes = BitConverter.GetBytes(value);
		WriteBytes(address, bytes, 4u);
	}

	/// <summary>
	/// Returns the number of bytes written, or -1 when the process is missing, has exited, or
	/// processReadable is false.
	/// </summary>
	public static int WriteBytes(int address, byte[] bytes, uint size)
	{
		if (blockedCode == 47)
		{
			return (int)size;
		}
		var process = GetCurrentProcess().Process;
		if (process != null && !process.HasExited && processReadable != false)
		{
			NativeMemory.WriteMemory(GetCurrentProcess().Pointer, (ulong)address, bytes, size, out var length);
			return length.ToInt32();
		}
		return -1;
	}

	public static void WriteBytes4(byte[] bytes, int address)
	{
		WriteBytes(address, bytes, 4u);
	}

	/// <summary>
	/// Follows the same pointer path as ReadString and writes at +4. The text is cut to maxLength
	/// characters, which is 2*maxLength bytes in UTF-16.
	/// </summary>
	public static void WriteString(int address, int? offset, string value, int maxLength)
	{
		int stringAddress = address;
		if (!offset.HasValue)
		{
			stringAddress = ReadInt32(address);
		}
		else
		{
			stringAddress = ReadInt32(address);
			stringAddress = ReadInt32(stringAddress + offset.Value);
		}
		ReadByte(stringAddress);
		ReadByte(stringAddress + 1);
		address = (stringAddress += 4);
		if (value.Length > maxLength)
		{
			value = value.Remove(maxLength, value.Length - maxLength);
		}
		byte[] bytes = Encoding.Unicode.GetBytes(value);
		WriteBytes(address, bytes, (uint)bytes.Length);
	}

	public static void WriteSByte(sbyte value, int address)
	{
		byte[] array = new byte[1] { (byte)value };
		WriteBytes(address, array, 1u);
	}

	/// <summary>
	/// Builds a little-endian int from four bytes and returns 0 instead of throwing when index+3 is
	/// past the end of the array.
	/// </summary>
	public static int BytesToInt32Safe(byte[] bytes, int index)
	{
		int num = 0;
		try
		{
			num += bytes[index];
			num += bytes[index + 1] * 256;
			num += bytes[index + 2] * 65536;
			num += bytes[index + 3] * 16777216;
		}
		catch
		{
			return 0;
		}
		return num;
	}
}
