/*
 * Defines an enum of two transaction kinds, numbered implicitly from zero.
 */
namespace Intel.DAL.Services.CommandsLibrary.Common
{
    public enum TransactionType
    {
        /// <summary>
        /// As the zero member, it is the enum's default value.
        /// </summary>
        BusDeviceFunction,
        MemoryMapped
    }
}
