using System;

namespace Intel.DAL.Services.CommandsLibrary.Common {
    #region GoTilType
    /// <summary>
    /// Plain values, not flags. Only one kind applies at a time.
    /// </summary>
    public enum GoTilType {
        exe   =  0,   // address of hardware breakpoint is execution address (minus skid)
        io    =  1,   // address of hardware breakpoing is an io address  (minus skid)
        acc   =  2,   // address of hardware breakpoint is <UNKNOWN>
        wr    =  3    // address of hardware breakpoint is memory address or register being written to (minus skid)
    }
    #endregion

    /// <summary>
    /// a snapshot of the mode of the core or thread.
    /// </summary>
    #region TraceType
    [Flags]
    public enum TraceType
    {
        /// <summary>
        /// Flags. Several trace kinds can be enabled together, for example btm | lbr = 0x0003. off
        /// (0) means no bit is set.
        /// </summary>
        off =       0x0000,   /// disabled tracing 
        btm =       0x0001,   /// Branch Trace Message
        lbr =       0x0002,   /// Last Branch Record
        ler =       0x0004,   /// Last Exception Record
        btb =       0x0008,   /// branch Trace Buffer
        rct =       0x0010,   /// Return Call trace
        bts =       0x0020    /// Branch Trace Store
    }
    #endregion


    #region EventType
    /// <summary>
    /// Flags. With unknown = 0, HasFlag(unknown) is true for every value, so test unknown by
    /// equality instead.
    /// </summary>
    [Flags]
    /// <summary>
    /// Defines the events that can occur on a target.
    /// </summary>
    public enum EventType {
        unknown =           0x0000,
        processorbreak =    0x0001,
        platformbreak =     0x0002,
        powerLoss =         0x0004,
        powerRestore =      0x0008,
        bclkLoss =          0x0010,
        bclkRestore =       0x0020,
        reconfigStart =     0x0040,
        reconfigComplete =  0x0080
    }
    #endregion

    #region BPMPins
    /// <summary>
    /// One bit per pin, bpm0 at bit 0 through bpm5 at bit 5. For example bpm1 | bpm3 = 0x0A.
    /// </summary>
    [Flags]
    /// <summary>
    /// Defines the bits for breaking our a breakpoint event reported by the
    /// BPM Pins.  These are intended to be left-shifted to avoid colliding with enum names. 
    /// Logical OR multiple values together to obtain a composite description of the 
    /// pins that are asserted.
    /// </summary>
    public enum BPMPins 
    {
        bpm0 = 0x01,
        bpm1 = 0x02,
        bpm2 = 0x04,
        bpm3 = 0x08,
        bpm4 = 0x10,
        bpm5 = 0x20
    }
    #endregion

    #region OBSPins
    /// <summary>
    /// Six bits per group: a uses bits 0-5, b bits 6-11, c bits 12-17 and d bits 18-23. For example
    /// obsfn_b0 = 1 &lt;&lt; 6 = 0x40.
    /// </summary>
    [Flags]
    /// <summary>
    /// Defines the bits for breaking out a breakpoint event reported by the
    /// OBS Pins.  These are intended to be left-shifted to avoid collision with enum names. 
    /// Logical OR multiple values together to define a composite value of the pins
    /// that have asserted.
    /// </summary>
    public enum OBSPins 
    {
        obsfn_a0   =    0x0001,
        obsfn_a1   =    0x0002,

        obsdata_a0 =    0x0004,
        obsdata_a1 =    0x0008,
        obsdata_a2 =    0x0010,
        obsdata_a3 =    0x0020,

        obsfn_b0   =    0x0040,
        obsfn_b1   =    0x0080,

        obsdata_b0 =    0x0100,
        obsdata_b1 =    0x0200,
        obsdata_b2 =    0x0400,
        obsdata_b3 =    0x0800,

        obsfn_c0   =    0x1000,
        obsfn_c1   =    0x2000,

        obsdata_c0 =    0x4000,
        obsdata_c1 =    0x8000,
        obsdata_c2 =    0x10000,
        obsdata_c3 =    0x20000,

        obsfn_d0   =    0x40000,
        obsfn_d1   =    0x80000,

        obsdata_d0 =    0x100000,
        obsdata_d1 =    0x200000,
        obsdata_d2 =    0x400000,
        obsdata_d3 =    0x800000
    }
    #endregion
}
