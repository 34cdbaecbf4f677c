/*
 * Computes a 64-bit token on first use and caches it in a shared store, enciphered with a
 * fixed-key XTEA-style cipher and guarded by a lock on that store. The token hashes the assembly's
 * public key token, its simple name in UTF-16, and eight bytes interleaved from this class's
 * metadata token and a value mixed from six nested types' metadata tokens. A call from another
 * assembly, or whose stack frame three levels up lies outside this assembly, gets 0 from
 * GetIntegrityToken, a fixed value from Decrypt, and no effect from Encrypt.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;

internal static class IntegrityChecker
{
	/// <summary>
	/// Its constructor enciphers 0, and GetIntegrityToken reads a decrypted 0 as "not yet
	/// computed".
	/// </summary>
	private static TeaValueStore tokenStore = new TeaValueStore();

	/// <summary>
	/// NoInlining keeps each of these methods as its own stack frame, which the fixed depth in
	/// IsCallerInAssembly counts on.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static long GetIntegrityToken()
	{
		// If either check fails, 0 is returned without touching the store.
		if (Assembly.GetCallingAssembly() != typeof(IntegrityChecker).Assembly || !IsTrustedCaller())
			return 0L;
		lock (tokenStore)
		{
			long token = tokenStore.Decrypt();
			// This branch builds the token and stores it; later calls decrypt and return the
			// stored value.
			if (token == 0L)
			{
				Assembly assembly = Assembly.GetExecutingAssembly();
				var bytes = new List<byte>();
				AssemblyName assemblyName;
				try { assemblyName = assembly.GetName(); }
				catch { assemblyName = new AssemblyName(assembly.FullName); }
				byte[] publicKeyToken = assemblyName.GetPublicKeyToken();
				// An empty key token, as an unsigned assembly gives, is treated like null, so only
				// the name and metadata bytes are hashed.
				if (publicKeyToken != null && publicKeyToken.Length == 0) publicKeyToken = null;
				if (publicKeyToken != null)
					bytes.AddRange(publicKeyToken);
				bytes.AddRange(Encoding.Unicode.GetBytes(assemblyName.Name));
				int ownToken = GetMetadataToken(typeof(IntegrityChecker));
				int mixedToken = TokenFirst.ComputeFirstToken();
				// The two ints are interleaved byte by byte in a fixed order (own 24, mixed 16,
				// own 8, mixed 0, own 16, mixed 8, own 0, mixed 24); changing the order changes
				// the token.
				bytes.Add((byte)(ownToken >> 24));
				bytes.Add((byte)(mixedToken >> 16));
				bytes.Add((byte)(ownToken >> 8));
				bytes.Add((byte)mixedToken);
				bytes.Add((byte)(ownToken >> 16));
				bytes.Add((byte)(mixedToken >> 8));
				bytes.Add((byte)ownToken);
				bytes.Add((byte)(mixedToken >> 24));
				int count = bytes.Count;
				ulong hash = 0UL;
				// Each byte is added, spread with a left shift of 20 and folded with a right shift
				// of 12, then zeroed in the list; for a single byte 1, hash goes to 1048577 and
				// then 1048577 ^ 256 = 1048833.
				for (int index = 0; index != count; index++)
				{
					hash += bytes[index];
					hash += hash << 20;
					hash ^= hash >> 12;
					bytes[index] = 0;
				}
				// These final shifts spread the last bytes' influence into the higher bits before
				// the fixed XOR below.
				hash += hash << 6;
				hash ^= hash >> 22;
				hash += hash << 30;
				token = (long)hash;
				token ^= -300346436329560208L;
				tokenStore.Encrypt(token);
			}
			return token;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private static bool IsTrustedCaller()
	{
		if (!IsCallerInAssembly())
			return false;
		return true;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private static bool IsCallerInAssembly()
	{
		// Frame 0 is this method, 1 is IsTrustedCaller, and 2 is the method that called it, so
		// frame 3 is that method's caller; a missing frame, a global method or a
		// RuntimeMethodHandle frame all count as outside.
		var trace = new StackTrace();
		StackFrame frame = trace.GetFrame(3);
		MethodBase method = frame?.GetMethod();
		Type declaringType = method?.DeclaringType;
		if (declaringType == typeof(RuntimeMethodHandle))
			return false;
		if (declaringType == null)
			return false;
		if (declaringType.Assembly != typeof(IntegrityChecker).Assembly)
			return false;
		return true;
	}

	private static int GetMetadataToken(Type type)
	{
		return type.MetadataToken;
	}

	private sealed class TokenFirst
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int ComputeFirstToken()
		{
			// The chain First, Fifth, Second, Fourth, Third, Sixth makes this value depend on the
			// metadata tokens of all six nested types.
			return TokenMixer.MixXorDiff(TokenMixer.MixSubXor(GetMetadataToken(typeof(TokenThird)), TokenMixer.MixXorDiff(GetMetadataToken(typeof(TokenFirst)), GetMetadataToken(typeof(TokenSecond)))), TokenFifth.ComputeFifthToken());
		}
	}

	private sealed class TokenSecond
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int ComputeSecondToken()
		{
			return TokenMixer.MixSubXor(TokenMixer.MixSubXor(TokenFourth.ComputeFourthToken(), TokenMixer.MixXorSub(GetMetadataToken(typeof(TokenSecond)), TokenThird.ComputeThirdToken())), GetMetadataToken(typeof(TokenFifth)));
		}
	}

	private sealed class TokenThird
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int ComputeThirdToken()
		{
			return TokenMixer.MixXorSub(GetMetadataToken(typeof(TokenFourth)), GetMetadataToken(typeof(TokenSixth)) ^ TokenMixer.MixSubXor(GetMetadataToken(typeof(TokenThird)), TokenMixer.MixXorDiff(GetMetadataToken(typeof(TokenFifth)), TokenSixth.ComputeSixthToken())));
		}
	}

	/// <summary>
	/// Holds one long as two enciphered ints: Encrypt splits the value into low and high halves and
	/// runs 32 rounds, and Decrypt runs 32 rounds backwards from a fixed starting sum, then rejoins
	/// the halves.
	/// </summary>
	private sealed class TeaValueStore
	{
		private int low;
		private int high;

		internal TeaValueStore()
		{
			Encrypt(0L);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal long Decrypt()
		{
			if (Assembly.GetCallingAssembly() != typeof(TeaValueStore).Assembly)
				return 2918384L;
			if (!IsTrustedCaller())
				return 2918384L;
			var key = new int[4] { 0x01020304, 0x05060708, 0x090A0B0C, 0x0D0E0F10 };
			int first = low;
			int second = high;
			int delta = ~unchecked(-~-~-(-~~-~1640531523));
			int sum = ~unchecked(-~-~-(-~~-~957401308));
			for (int round = 0; round != 32; round++)
			{
				second -= (first << 4 ^ first >> 5) + first ^ sum + key[sum >> 11 & 3];
				sum -= delta;
				first -= (second << 4 ^ second >> 5) + second ^ sum + key[sum & 3];
			}
			for (int i = 0; i != 4; i++) key[i] = 0;
			// The high half comes from second and the low half from first, matching Encrypt's
			// split; casting first through uint stops sign extension from filling the top 32 bits.
			ulong result = (ulong)second << 32;
			result |= (uint)first;
			return (long)result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal void Encrypt(long value)
		{
			// A caller that fails the checks gets no error, and the stored halves stay unchanged.
			if (Assembly.GetCallingAssembly() != typeof(TeaValueStore).Assembly)
				return;
			if (!IsTrustedCaller())
				return;
			var key = new int[4] { 0x01020304, 0x05060708, 0x090A0B0C, 0x0D0E0F10 };
			int delta = unchecked(-~-~~-(-~~1640531528));
			int first = (int)value;
			int second = (int)(value >> 32);
			int sum = 0;
			for (int round = 0; round != 32; round++)
			{
				first += (second << 4 ^ second >> 5) + second ^ sum + key[sum & 3];
				sum += delta;
				second += (first << 4 ^ first >> 5) + first ^ sum + key[sum >> 11 & 3];
			}
			for (int i = 0; i != 4; i++) key[i] = 0;
			low = first;
			high = second;
		}
	}

	private sealed class TokenFourth
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int ComputeFourthToken()
		{
			return unchecked(TokenMixer.MixXorDiff(TokenMixer.MixXorSub(TokenThird.ComputeThirdToken() ^ -~-~-~-~~-~-527758444, GetMetadataToken(typeof(TokenSixth))), TokenMixer.MixSubXor(GetMetadataToken(typeof(TokenFirst)) ^ GetMetadataToken(typeof(TokenFifth)), -~-~-~-~~-~-1999160227)));
		}
	}

	/// <summary>
	/// In each of these mixers, + and - bind tighter than ^, so the XOR is applied to the sums and
	/// differences.
	/// </summary>
	private static class TokenMixer
	{
		internal static int MixXorSub(int a, int b) { return a ^ b - unchecked(-~~-~-~-~1905341947); }
		internal static int MixSubXor(int a, int b) { return unchecked(a - -~~-~-(-~-~~-572615027) ^ b + -~-~-~~-~-1631316912); }
		internal static int MixXorDiff(int a, int b) { return a ^ (b - unchecked(-~~-(-~-~~-~1752776669)) ^ a - b); }
	}

	private sealed class TokenFifth
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int ComputeFifthToken()
		{
			return TokenMixer.MixXorSub(GetMetadataToken(typeof(TokenFifth)), TokenMixer.MixXorDiff(TokenMixer.MixSubXor(GetMetadataToken(typeof(TokenSecond)), GetMetadataToken(typeof(TokenFirst))), TokenMixer.MixXorDiff(GetMetadataToken(typeof(TokenFourth)) ^ unchecked(-~~-~-~-~-1854179314), TokenSecond.ComputeSecondToken())));
		}
	}

	private sealed class TokenSixth
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int ComputeSixthToken()
		{
			return TokenMixer.MixXorDiff(GetMetadataToken(typeof(TokenSixth)), TokenMixer.MixXorSub(GetMetadataToken(typeof(TokenFirst)), TokenMixer.MixSubXor(GetMetadataToken(typeof(TokenThird)), TokenMixer.MixXorDiff(GetMetadataToken(typeof(TokenFourth)), TokenMixer.MixXorSub(GetMetadataToken(typeof(TokenSecond)), GetMetadataToken(typeof(TokenFifth)))))));
		}
	}
}
