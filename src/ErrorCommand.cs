using System.Collections.Generic;

namespace Intel.DAL.Services.CommandsLibrary.Common {
    /// <summary>
    /// How error command should perform
    /// </summary>
    #region ErrorCommand
    public enum ErrorCommand {
        /// <summary>
        /// Selects which error records the error command reports.
        /// </summary>
        Default,    // Display string description(s) of currently logged error(s) [CURRENT ERROR ONLY]
        List,       // Display a list of Error/Severity IDs [CURRENT ERROR ONLY]
        AllErrors,  // Display all recorded Errors
    }
    #endregion

    
    #region SeverityType
    /// <summary>
    /// Values rise with severity, so a numeric comparison such as &gt;= warning selects warnings
    /// and worse.
    /// </summary>
    public enum SeverityType {
        nodisplay   = 0,  // --The error record will be saved but the string will not be displayed--
        warning     = 1,  // warning!  There is a possibility something did not go as planned and we do
                          // not know for sure.
        severe      = 2,  // severe!  something really bad happened.  serious type alert  Recommend 
                          // some type of course correction.
        error       = 3,  // error!  
        fatal       = 4   // fatal!  
    }
    #endregion
}
