// Stand-in for DamienG.Security.Cryptography.Crc32 (no registry serves it): only the member that
// LiveService calls, Compute(byte[]); the CRC-32 itself comes from the served package System.IO.Hashing.
namespace DamienG.Security.Cryptography
{
    public static class Crc32
    {
        public static uint Compute(byte[] buffer)
        {
            return global::System.IO.Hashing.Crc32.HashToUInt32(buffer);
        }
    }
}
