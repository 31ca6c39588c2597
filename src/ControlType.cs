/*
 * Two control interface kinds; ITP, being zero, is the default.
 */
namespace Intel.DAL.Services.CommandsLibrary.Common {
    #region ControlType
    public enum ControlType {
          ITP = 0,
          DAL = 1
    }
    #endregion

}
