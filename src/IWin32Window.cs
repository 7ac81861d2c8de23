using System;

namespace evrilix.Reporting
{
    /// <summary>
    /// Supplies the parent window handle for native dialogs; the main form should be passed.
    /// </summary>
    public interface IWin32Window
    {
        /// <summary>
        /// Used to determine a valid window to assume as parent in native dialogs. You should supply the main form of your application
        /// </summary>
        IntPtr Handle { get; }
    }
}
