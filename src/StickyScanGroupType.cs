using System;

namespace Intel.DAL.Services.CommandsLibrary.Common {
    /// <summary>
    /// maintains the sticky scangroup state.
    /// </summary>
    #region StickyScanGroupType
    [Flags]
    public enum StickyScanGroupType {
        /// <summary>
        /// Flags. none (0) means no sticky scan group is in use.
        /// </summary>
        none = 0x0000,          /// sticky scan group is not used
        probemode = 0x0001      /// sticky scan group is probemode
    }
    #endregion

}
