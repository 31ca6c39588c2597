/*
 * Integer event codes for reconfiguration: Started is zero, Finished is one.
 */
namespace Intel.DAL.Services.CommandsLibrary.Common {
    /// <summary>
    /// Event identifiers 
    /// </summary>
    public static class ReconfigEvents {
        public const int Started  = 0;
        public const int Finished = 1;
    }
}
