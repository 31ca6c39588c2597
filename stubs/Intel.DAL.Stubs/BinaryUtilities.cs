// Stand-in: replaces outside code that no registry serves (Intel.DAL.Common.BinaryUtilities),
// written from its callers in src/.
namespace Intel.DAL.Common.BinaryUtilities
{
    /// <summary>
    /// A value read from or written to the target, up to 64 bits here.
    /// </summary>
    public class BitData
    {
        private readonly ulong _value;

        public BitData(ulong value)
        {
            _value = value;
        }

        public ulong ToUInt64()
        {
            return _value;
        }
    }
}
