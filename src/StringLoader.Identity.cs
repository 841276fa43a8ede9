using System;
using System.Text;

// The caller kinds and the assembly hash that StringLoader folds into its key state.
internal static partial class StringLoader
{
    /// <summary>
    /// Who called the static constructor, as the constructor tells them apart.
    /// </summary>
    [Flags]
    private enum CallerKind
    {
        RuntimeHandle = 1,
        NoCaller = 2,
        ForeignAssembly = 4,
        OwnAssembly = 8
    }

    private static class AssemblyHash
    {
        /// <summary>
        /// 64-bit FNV-1a hash of the running assembly's full name (name, version, culture and
        /// public key token).
        /// </summary>
        public static long Compute()
        {
            ulong hash = 14695981039346656037UL;
            foreach (byte value in Encoding.UTF8.GetBytes(typeof(StringLoader).Assembly.FullName))
            {
                hash = (hash ^ value) * 1099511628211UL;
            }
            return (long)hash;
        }
    }
}
