/*
 * Turns integer ids into strings stored in an embedded manifest resource. GetString first checks a
 * StringTable cache. On a miss, it opens the resource once through ResourceReader and reads a key
 * header. It then derives a key seed from the caller checks made in the static constructor and
 * from AssemblyHash. It seeks to a position computed from the id, reads a record header, may
 * follow a redirect to another id, deciphers the bytes with StreamCipher and the public key token,
 * decompresses them and decodes the text. Lookups run under a lock on the cache object.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;

// Classe che si occupa della decodifica delle stringhe
internal static partial class StringLoader
{

    // Tabella delle stringhe decodificate
    private static StringTable cache;

    // Informazioni per la decodifica
    private static byte[] publicKeyToken;
    /// <summary>
    /// Gathers the results of the stack checks. GetString compares it with fixed values to choose
    /// between normal decoding, a marker string or a numeric fallback.
    /// </summary>
    private static int    state;
    /// <summary>
    /// Set when the resource header gives a non-zero size; that one key then serves every record.
    /// </summary>
    private static byte[] sharedKey;
    /// <summary>
    /// Set when the reader opens and reused as keyMix on later calls. It is also XORed into
    /// per-record keys.
    /// </summary>
    private static int    keySeed;
    /// <summary>
    /// The value -1 means each record carries its own key length.
    /// </summary>
    private static short  keyLength;
    private static ResourceReader reader;
    private static CallerKind callerFlags;
    /// <summary>
    /// Folded into the key seed only on the first open and then reset to zero.
    /// </summary>
    private static int    callerCheck;

    // Crea la cache e verifica il chiamante
    [MethodImpl(MethodImplOptions.NoInlining)]
    static StringLoader()
    {
        // Runs before the first GetString and checks the frame that triggered type initialization.
        // Exactly one CallerKind flag is set, and a matching value is folded into callerCheck.
        // Because callerCheck becomes part of the seed, this check changes the computed record
        // offsets.
        int seed = -1362300245;
        int mix  = -85513286 ^ seed;
        cache = new StringTable(-49859296 + seed + mix);
        int depth = 1;
        StackTrace stackTrace = new StackTrace(depth, false);
        depth--;
        StackFrame frame = stackTrace.GetFrame(depth);
        int check = -~~-~-~-~(-1854009757 ^ seed ^ mix) ^ ~-~-(-~-~~-~(1206303668 - seed + mix));
        MethodBase method = (frame == null) ? null : frame.GetMethod();
        if (frame != null)
            check ^= -~-~-~~-~(seed ^ 396438459 ^ mix);
        Type declaringType = (method == null) ? null : method.DeclaringType;
        if (declaringType == typeof(RuntimeMethodHandle))
        {
            check ^= 1520508097 - seed + mix + depth;
            callerFlags |= CallerKind.RuntimeHandle;
        }
        else if (declaringType == null)
        {
            check ^= ~-(-~-~~-(-~~(85476592 ^ seed ^ mix)));
            callerFlags |= CallerKind.NoCaller;
        }
        else if (declaringType.Assembly != typeof(StringLoader).Assembly)
        {
            check ^= -2050257789 - seed + mix;
            callerFlags |= CallerKind.ForeignAssembly;
        }
        else
        {
            callerFlags |= CallerKind.OwnAssembly;
            check ^= ~-~-(-~~-~(seed + -49837987 ^ mix)) - depth;
        }
        callerCheck += check;
    }

    /// <summary>
    /// LZ-style decoder. A flag byte precedes each group of eight items, with bits read from lowest
    /// to highest. A set bit means a two-byte back-reference, and a clear bit means a literal byte.
    /// Decoding stops when output is full or when a reference points before the start.
    /// </summary>
    private static void Decompress(byte[] source, int index, byte[] output)
    {
      int outIndex = 0;
      int flags = 0;
      int bit = 128;
      int outLength = output.Length;
      while (outIndex < outLength)
      {
        // bit starts at 128, so the first shift reaches 256 and forces a flag byte to be read
        // before the first item.
        if ((bit = bit << 1) == 256)
        {
          bit = 1;
          flags = (int) source[index++];
        }
        if ((flags & bit) != 0)
        {
          // The upper six bits of the first byte give the length minus three. Its low two bits and
          // the second byte give a ten-bit distance. For example, the bytes 0x09 0x05 give a
          // length of 2 + 3 = 5 and a distance of 0x905 & 1023 = 261.
          int length = ((int) source[index] >> 2) + 3;
          int distance = ((int) source[index] << 8 | (int) source[index + 1]) & 1023;
          index += 2;
          int copyFrom = outIndex - distance;
          if (copyFrom < 0)
            break;
          // Copying byte by byte lets a reference overlap its own output, so a distance of 1
          // repeats the last byte.
          while (--length >= 0 && outIndex < outLength)
            output[outIndex++] = output[copyFrom++];
        }
        else
          output[outIndex++] = source[index++];
      }
    }

    /// <summary>
    /// The loop repeats only for redirect records. Each pass checks the cache first, so a redirect
    /// target that is already cached returns at once.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static string GetString(int id)
    {
      int seed = 956951749;
      int mask = seed ^ 569560978;
      lock (cache)
      {
        string result;
        byte[] cipherKey;
        int header;
        int offset;
        int keyMix;
        while (true)
        {
          result = cache.Find(id);
          if (result != null)
            return result;
          // Only when no reader is open: builds the resource name character by character from
          // integers, opens the stream and repeats the stack check, this time on the caller of
          // GetString.
          if (reader == null)
          {
            Assembly executingAssembly = Assembly.GetExecutingAssembly();
            state |= seed + -536229612 - mask;
            StringBuilder resourceName = new StringBuilder();
            int part = (seed ^ 1040978036) + mask;
            resourceName.Append((char) part).Append((char) (part >> 16));
            part = 1913597981 - seed - mask;
            resourceName.Append((char) part).Append((char) (part >> 16));
            part = seed + -838594583 + mask;
            resourceName.Append((char) (part >> 16)).Append((char) part);
            part = (seed ^ 765863) - mask;
            resourceName.Append((char) (part >> 16)).Append((char) part);
            part = 1075374454 - seed + mask;
            resourceName.Append((char) (part >> 16)).Append((char) part);
            part = seed + -633193 - mask;
            resourceName.Append((char) part).Append((char) (part >> 16));
            Stream manifestResourceStream = executingAssembly.GetManifestResourceStream(resourceName.ToString());
            // Without the resource there is no text to read, so the id itself is shown.
            if (manifestResourceStream == null)
              return id.ToString();
            int depth = 1;
            StackTrace stackTrace = new StackTrace(depth, false);
            state ^= 569562836 ^ seed ^ mask | depth;
            depth--;
            StackFrame frame = stackTrace.GetFrame(depth);
            MethodBase method = (frame == null) ? null : frame.GetMethod();
            state ^= depth + (seed + -1376063388 + mask);
            Type declaringType = (method == null) ? null : method.DeclaringType;
            if (frame == null)
              state ^= 1376282831 - seed - mask;
            // The caller counts as suspicious if its declaring type is RuntimeMethodHandle or is
            // missing.
            bool suspicious = declaringType == typeof(RuntimeMethodHandle);
            state ^= seed + -537839822 ^ mask;
            if (!suspicious)
            {
              suspicious = declaringType == null;
              if (suspicious)
                state ^= 1376282799 - seed - mask;
            }
            if (suspicious == (stackTrace != null))
              state ^= 32;
            state ^= -1376057014 + seed + mask | depth + 1;
            reader = new ResourceReader(manifestResourceStream);
            // A first value of zero means a 16-bit key length follows. Any other value is the size
            // of a shared key, read immediately.
            short size = (short) (reader.ReadInt16() ^ (short) ~-(-~~-~-~(1376050714 - seed - mask)));
            if (size == 0)
              keyLength = (short) (reader.ReadInt16() ^ (short) (-~~-(-~-~-~~((-569566256 ^ seed) + mask))));
            else
              sharedKey = reader.ReadBytes(size);
            // If GetName throws, the name is rebuilt from FullName, so the public key token can
            // still be read.
            AssemblyName assemblyName;
            try
            {
              // Nome dell'assembly eseguito
              assemblyName = executingAssembly.GetName();
            }
            catch
            {
              assemblyName = new AssemblyName(executingAssembly.FullName);
            }
            publicKeyToken = assemblyName.GetPublicKeyToken();
            // An empty token counts as none in the test before the token XOR.
            if (publicKeyToken != null && publicKeyToken.Length == 0)
              publicKeyToken = null;
            keyMix = callerCheck;
            // Consumed here and reset, so caller checks made later don't affect the seed.
            callerCheck = 0;
            keyMix ^= seed + 850157408 - mask;
            // The low 32 bits of this hash join the seed, so every offset depends on it.
            long hash = AssemblyHash.Compute();
            keyMix ^= (int) hash;
            keyMix ^= -1474627106 - seed ^ mask;
            keyMix ^= -6775978 + seed - mask;
            keyMix ^= 538555040 - seed + mask + -~~-(-~-~~((569560803 ^ seed) - mask));
            keyMix ^= -~~-(-~-~~(832224762 - seed ^ mask));
            keySeed = keyMix;
            state = state & (seed ^ -837996322) + mask ^ (1376069272 - seed ^ mask);
            // If none of the tested caller flags are set, state is forced to a fixed value.
            if (((int) callerFlags & -~~-(-~-~~((569560973 ^ seed) - mask))) == 0)
              state = 537883944 - seed + mask;
          }
          else
            keyMix = keySeed;
          // For one particular state value, every lookup returns a three-character marker and not
          // the stored text.
          if (state == (seed + -537813976 ^ mask))
          {
            char[] marker = new char[3];
            marker[0] = (char) (537840070 - seed + mask);
            marker[1] = '0';
            marker[2] = (char) (seed ^ 569561034 ^ mask);
            return new string(marker);
          }
          // The record position is the id scrambled with constants and keyMix, so ids are not byte
          // offsets. The stream is repositioned on every lookup.
          offset = id ^ 145681346 - seed + mask ^ keyMix;
          offset ^= (77195868 ^ seed) - mask;
          reader.GetStream().Position = offset;
          if (sharedKey != null)
            cipherKey = sharedKey;
          else
          {
            // When keyLength is -1, each record starts with its own 16-bit key size, masked with
            // the offset. A size of zero leaves cipherKey null.
            short keySize = keyLength != (short) -1 ? keyLength : (short) (reader.ReadInt16() ^ 537831909 - seed + mask ^ offset);
            if (keySize == 0)
              cipherKey = null;
            else
            {
              cipherKey = reader.ReadBytes(keySize);
              // Per-record key bytes are XORed with the bytes of keySeed in little-endian order,
              // repeating every four bytes. For example, index 5 uses bits 8 to 15.
              for (int index = 0; index != cipherKey.Length; index++)
                cipherKey[index] ^= (byte) (keySeed >> ((index & 3) << 3));
            }
          }
          // After unmasking, one exact header value marks a redirect. Any other value holds flag
          // bits and the payload length.
          header = reader.ReadInt32() ^ offset ^ -~-~~-(-~~(916141917 + seed ^ mask)) ^ keyMix;
          if (header != 1376063514 - seed - mask)
            break;
          byte[] redirect = reader.ReadBytes(4);
          id = 1464921878 + seed ^ mask ^ keyMix;
          // The next id is built from the four bytes with byte 2 lowest, then bytes 0, 3 and 1. It
          // is XORed with a negated value derived from keyMix. The text is cached under this new
          // id, so the original id goes through the redirect again on later calls.
          id = (redirect[2] | redirect[3] << 16 | redirect[0] << 8 | redirect[1] << 24) ^ -id;
        }
        // Three header bits choose ASCII, compressed and not-cached. The final mask leaves the
        // payload byte count.
        bool isAscii = (header & (seed ^ 1577922668) + mask) != 0;
        bool isCompressed = (header & seed + 535901842 - mask) != 0;
        bool noCache = (header & (seed ^ 1041051756) + mask) != 0;
        header &= seed + -269404527 - mask;
        byte[] buffer = StreamCipher.ApplyStreamCipher(cipherKey, reader.ReadBytes(header));
        // Runs when token presence disagrees with a state test. Each byte is XORed with token byte
        // (index & 7) rotated left by three bits; for example, 0x81 becomes 0x0C.
        if ((publicKeyToken != null) != (state != (569001748 ^ seed ^ mask)))
        {
          for (int index = 0; index < header; index++)
          {
            byte tokenByte = publicKeyToken[7 & index];
            tokenByte = (byte) (tokenByte << 3 | tokenByte >> 5);
            buffer[index] = (byte) (buffer[index] ^ tokenByte);
          }
        }
        // Derived from state; check decides whether the ASCII path runs and whether the numeric
        // fallback replaces the text.
        int check = state - 12;
        byte[] text;
        int length;
        if (!isCompressed)
        {
          text = buffer;
          length = header;
        }
        else
        {
          // A compressed payload starts with its decoded length, with byte 2 lowest, then bytes 3,
          // 0 and 1. The compressed data follows from offset 4.
          length = buffer[2] | buffer[0] << 16 | buffer[3] << 8 | buffer[1] << 24;
          text = new byte[length];
          Decompress(buffer, 4, text);
        }
        // The ASCII path widens each byte to a char. Otherwise the bytes are read as UTF-16
        // little-endian.
        if (isAscii && check == seed + -536232180 - mask)
        {
          char[] chars = new char[length];
          for (int index = 0; index < length; index++)
            chars[index] = (char) text[index];
          result = new string(chars);
        }
        else
          result = Encoding.Unicode.GetString(text, 0, text.Length);
        check += (1376063469 - seed ^ mask) + (check & 3) << 5;
        // If check misses its expected value, the result becomes a number built from id, header
        // and check, formatted with a one-character format string.
        if (check != (538597172 ^ seed) - mask)
        {
          int number = id + header ^ (-538215318 + seed ^ mask) ^ check & (569558177 ^ seed) - mask;
          StringBuilder format = new StringBuilder();
          int formatChar = -537840054 + seed ^ mask;
          format.Append((char) (byte) formatChar);
          result = number.ToString(format.ToString());
        }
        // Records flagged not-cached are decoded on every request. Cached strings are interned.
        // When the count reaches a fixed limit, the stream closes and the keys are dropped, so a
        // later miss reopens the resource.
        if (!noCache)
        {
          result = string.Intern(result);
          cache.Store(id, result);
          if (cache.GetCount() == 537840202 - seed + mask)
          {
            reader.Close();
            reader = null;
            publicKeyToken = null;
            sharedKey = null;
          }
        }
        return result;
      }
    }

    // Classe che legge i dati dalla risorsa
    private sealed class ResourceReader
    {

        // Stream della risorsa
        private Stream stream;

        /// <summary>
        /// A four-byte scratch buffer reused by every integer read.
        /// </summary>
        private byte[] buffer;

        public ResourceReader(Stream stream)
        {
            this.stream = stream;
            buffer = new byte[4];
        }

        public Stream GetStream() => stream;

        /// <summary>
        /// Little-endian: the bytes 0x34 0x12 give 0x1234.
        /// </summary>
        public short ReadInt16()
        {
            FillBuffer(2);
            return (short)((int)buffer[0] | (int)buffer[1] << 8);
        }

        public int ReadInt32()
        {
            FillBuffer(4);
            return (int)buffer[0] | (int)buffer[1] << 8 | (int)buffer[2] << 16 | (int)buffer[3] << 24;
        }

        private void ThrowEndOfStream()
        {
            throw new EndOfStreamException();
        }

        /// <summary>
        /// Loops because Stream.Read may return fewer bytes than asked. An early end of stream
        /// throws EndOfStreamException.
        /// </summary>
        private void FillBuffer(int count)
        {
            int offset = 0;
            int read = 0;
            if (count == 1)
            {
                read = stream.ReadByte();
                if (read == -1)
                    ThrowEndOfStream();
                buffer[0] = (byte)read;
            }
            else
            {
                do
                {
                    read = stream.Read(buffer, offset, count - offset);
                    if (read == 0)
                        ThrowEndOfStream();
                    offset += read;
                }
                while (offset < count);
            }
        }

        /// <summary>
        /// The field is cleared before closing, so a second Close does nothing.
        /// </summary>
        public void Close()
        {
            Stream stream = this.stream;
            this.stream = null;
            if (stream != null)
                stream.Close();
            this.buffer = null;
        }

        /// <summary>
        /// Unlike FillBuffer, a short stream doesn't throw here. The result is trimmed to the bytes
        /// actually read.
        /// </summary>
        public byte[] ReadBytes(int count)
        {
            if (count < 0)
                throw new ArgumentOutOfRangeException();
            byte[] bytes = new byte[count];
            int offset = 0;
            do
            {
                int read = stream.Read(bytes, offset, count);
                if (read != 0)
                {
                    offset += read;
                    count -= read;
                }
                else
                    break;
            }
            while (count > 0);
            if (offset != bytes.Length)
            {
                byte[] trimmed = new byte[offset];
                Buffer.BlockCopy(bytes, 0, trimmed, 0, offset);
                bytes = trimmed;
            }
            return bytes;
        }
    }
    /// <summary>
    /// Hash table keyed by int that uses linear probing. The start slot is key &amp; (length - 1),
    /// which requires the length to be a power of two.
    /// </summary>
    [DefaultMember("Item")]
    internal sealed class StringTable
    {

        // Tabella delle stringhe
        private CacheEntry[] entries;

        private int count;

        public StringTable()
        {
            entries = new CacheEntry[16];
        }

        /// <summary>
        /// The capacity is doubled, then rounded up to a power of two starting from 16. For
        /// example, 20 becomes 40, which gives 64 slots. If a shift overflows into a negative size,
        /// 16 is used.
        /// </summary>
        public StringTable(int capacity)
        {
            int size = 16;
            for (capacity <<= 1; size < capacity && size > 0; size <<= 1)
                ;
            if (size < 0)
                size = 16;
            entries = new CacheEntry[size];
        }

        public int GetCount()
        {
            return count;
        }

        /// <summary>
        /// Doubles the slot count and reinserts every entry at its new slot. If doubling would
        /// overflow, the table is left unchanged.
        /// </summary>
        private void Grow()
        {
            CacheEntry[] oldEntries = entries;
            int oldLength = oldEntries.Length;
            int newLength = oldLength * 2;
            if (newLength <= 0)
                return;
            CacheEntry[] newEntries = new CacheEntry[newLength];
            int newCount = 0;
            int index = 0;
            while (index < oldLength)
            {
                string value = oldEntries[index].Value;
                if (value != null)
                {
                    int key = oldEntries[index].Key;
                    int slot = key & newLength - 1;
                    while (true)
                    {
                        if (newEntries[slot].Value == null)
                        {
                            newEntries[slot].Value = value;
                            newEntries[slot].Key = key;
                            ++newCount;
                            break;
                        }
                        int next = slot + 1;
                        if (next >= newLength)
                            next = 0;
                        slot = next;
                    }
                }
                ++index;
            }
            entries = newEntries;
            count = newCount;
        }

        /// <summary>
        /// A probe stops at the matching key or at the first empty slot. Store keeps the table at
        /// most half full, so an empty slot ends every failed probe.
        /// </summary>
        public string Find(int key)
        {
            CacheEntry[] entries = this.entries;
            int length = entries.Length;
            int slot = key & length - 1;
            string value = (string)null;
            while (true)
            {
                if (entries[slot].Key != key)
                {
                    if (entries[slot].Value == null)
                        break;
                    int next = slot + 1;
                    if (next >= length)
                        next = 0;
                    slot = next;
                }
                else
                {
                    value = entries[slot].Value;
                    break;
                }
            }
            return value;
        }

        /// <summary>
        /// Overwrites the value when the key exists. A new key raises count, and passing half the
        /// length triggers Grow; for example, the ninth key in 16 slots grows the table to 32.
        /// </summary>
        public void Store(int key, string value)
        {
            CacheEntry[] entries = this.entries;
            int length = entries.Length;
            int limit = length >> 1;
            int slot = key & length - 1;
            bool isEmpty;
            while (true)
            {
                int existingKey = entries[slot].Key;
                isEmpty = entries[slot].Value == null;
                if (existingKey != key && !isEmpty)
                {
                    int next = slot + 1;
                    if (next >= length)
                        next = 0;
                    slot = next;
                }
                else
                    break;
            }
            entries[slot].Value = value;
            if (isEmpty)
            {
                entries[slot].Key = key;
                ++count;
                if (count <= limit)
                    return;
                Grow();
            }
        }

        /// <summary>
        /// A slot is empty when Value is null. Key alone can't mark emptiness, because 0 is a valid
        /// key.
        /// </summary>
        internal struct CacheEntry
        {
            public int Key;
            public string Value;
        }
    }
}
