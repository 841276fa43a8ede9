/// <summary>
/// Rewrites the data array in place and returns it. A linear congruential generator is seeded from
/// key bytes 0 and 2, the data length and key byte 1. Each generator step supplies two bytes, low
/// byte first. Every output byte also mixes in key byte 1 and the previous input byte, so at least
/// three key bytes are required.
/// </summary>
internal static class StreamCipher
{
    public static byte[] ApplyStreamCipher(byte[] key, byte[] data)
    {
            byte keyByte = key[1];
            int length = data.Length;
            byte previous = (byte)(length + 11 ^ keyByte + 7);
            uint state = ((uint)key[0] | (uint)key[2] << 8) + (uint)previous * 8U;
            ushort random = 0;
            for (int index = 0; index < length; ++index)
            {
                if ((index & 1) == 0)
                {
                    state = state * 214013U + 2531011U;
                    random = (ushort)(state >> 16);
                }
                byte randomByte = (byte)random;
                random = (ushort)((uint)random >> 8);
                byte current = data[index];
                data[index] = (byte)((int)current ^ (int)keyByte ^ ((int)previous + 3 & (int)byte.MaxValue) ^ (int)randomByte);
                previous = current;
            }
            return data;
        }
}
