namespace Intel.DAL.Services.CommandsLibrary.Common {
    #region EBreakpointType
    /// <summary>
    /// The possible breakpoint types that may be set for an thread.
    /// </summary>
    public enum EBreakpointType {
            /// <summary>
            /// For values 0 to 9, an even value is the Global variant and the next odd value is the
            /// Local variant of the same kind. Software has no pair.
            /// </summary>
            Exec_Global = 0x0000,       // program counter
            Exec_Local = 0x0001,        // address is relative to a particular process
            Access_Global = 0x0002,     // memory access
            Access_Local = 0x0003,
            Write_Global = 0x0004,      // memory write 
            Write_Local = 0x0005,
            Read_Global = 0x0006,       // memory or io read
            Read_Local = 0x0007,
            IO_Global = 0x0008,         // memory io 
            IO_Local = 0x0009,
            Software = 0x000a           // software breakpoint        
    }
    #endregion

    #region PinOperation
    /// <summary>
    /// The bpm pin is asserted followed by a deassert (strobe).  
    /// .. indicates the default (always deassert after asserting)
    /// implying this is a pulse of single tclk cycle
    /// </summary>
    public enum PinOperation {
        /// <summary>
        /// Numeric values may be passed to lower layers, so keep them unchanged.
        /// </summary>
        _assert = 0,
        deassert = 1,   // .. _assert followed by deassert
        strobe = 2  // assert and leave it asserted..
    }
    #endregion
}
