namespace Intel.DAL.Services.CommandsLibrary.Common {
    /// <summary>
    /// type identifier that describes step operation
    /// </summary>
    #region StepType
    public enum StepType {
        /// <summary>
        /// The values are negative and must stay unique.
        /// </summary>
        into = -1,
        over = -2,
        @out = -3,
        branch = -4
    }
    #endregion
}
