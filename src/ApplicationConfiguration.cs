using System.Windows.Forms;

namespace VARAC_Bot
{
    /// <summary>
    /// The Windows Forms build generates this class only on .NET 6 and later; on .NET Framework it
    /// is written here with the same start-up settings.
    /// </summary>
    internal static class ApplicationConfiguration
    {
        public static void Initialize()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
        }
    }
}
