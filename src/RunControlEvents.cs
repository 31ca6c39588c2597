namespace Intel.DAL.Services.CommandsLibrary.Common {
    /// <summary>
    /// The current state of an execeuting application
    /// </summary>
    public static class RunControlEvents {
            /// <summary>
            /// Values 0 to 8 are the base states. Extensions start at 0x1000, so new base values
            /// must not reach that range.
            /// </summary>
            public const int Halt   =        0;    // <halt event>
            public const int Go     =        1;    // <hit hardware bp event>
            public const int Stop   =        2;    // <stop event>
            public const int InError=        3;    // semaphore: line attached to error mode
            public const int Disabled=       4;    // <debug capability is not enabled for current RunControl device> (Core/ValleyTrl Thread/Uncore), this can be very user specific
            public const int Stalled=        5;    // thread is in a stalled mode i.e. RunControl symtem is blocked from entering thread
            public const int InSleep=        6;    // thread is asleep (ie: half deep sleep) not a normal halt (which usually can be awakened using smm interrupt)
            public const int NoClock=        7;    // Bclk is missing and the thread is in unclocked mode
            public const int PowerOff=       8;    // <power off>
        // NOTE!!!  add new events from 0x1000 and up!!
            public const int InEAR   =       0x1000;    // an error was reported by ear= fixup instruction
            public const int InFIVR  =       0x1001;    // last instruction executed was a fivr operation
            public const int InRTEST =       0x1002;    // fivr unclocked/unknown clockmode error
            public const int InTESTMODE =    0x1003;    // DbgScanPerturbBlock MSR
            public const int InBOOTSTALL =   0x1004;    // BootStall MSR
            /// <summary>
            /// 0xffff marks an unrecognised state. It lies above every defined value.
            /// </summary>
            public const int Unknown     =   0xffff;
    }
}
