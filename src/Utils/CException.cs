using System;
using System.Windows.Forms;

namespace TypePal.Utils
{
    /// <summary>
    /// An exception with a code: 0 means the user cancelled, -1 that the error has already been
    /// shown.
    /// </summary>
    internal class CException : Exception
    {
        public int Code { get; }

        public CException(int code) : base("错误代码：" + code)
        {
            Code = code;
        }

        /// <summary>
        /// Runs the action; codes 0 and -1 end it quietly, any other exception is shown.
        /// </summary>
        internal static void Handle(Action action)
        {
            try
            {
                action();
            }
            catch (CException ex) when (ex.Code == 0 || ex.Code == -1)
            {
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
