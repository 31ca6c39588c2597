/*
 * Flag bits combined by OR; nocode with allregs gives 0x5, for example.
 */
using System;

namespace Intel.DAL.Services.CommandsLibrary.Common {
    #region LoadOperations
    [Flags]
    public enum LoadOperations {
        nocode   = 0x0001,
        nosymbol = 0x0002,
        allregs  = 0x0004,
        nopsp    = 0x0008
    }
    #endregion

}
