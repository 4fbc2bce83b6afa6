/*
 * Drives both dialogs from the test thread. ShowModal opens a dialog on an STA thread of its own,
 * and OnForm waits for the open form and acts on it through Invoke. Join with a timeout tells
 * whether the dialog has closed. One test checks that only the matching PIN ends token validation.
 * The other runs the first start through LoadConfig and checks that the saved settings survive a
 * reload and a second Save unchanged.
 */
using System.Windows.Forms;
using TelegramServer;
using Xunit;

namespace VARAC_Bot.Tests
{
    /// <summary>
    /// The Bot Configuration dialog and the token validation, run modally on a thread of their
    /// own as the program shows them.
    /// </summary>
    public class ConfigTests
    {
        /// <summary>
        /// The same path that Utils uses, so the tests delete and read the program's real settings
        /// file.
        /// </summary>
        private static readonly string ConfigFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "VARAC_Bot.cfg");

        /// <summary>
        /// Windows Forms dialogs need an STA thread, and ShowDialog runs its own message loop there
        /// until the dialog closes.
        /// </summary>
        private static Thread ShowModal(Action show)
        {
            Thread thread = new(() => show());
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            return thread;
        }

        /// <summary>Runs <paramref name="act"/> on the open form of type T, on that form's thread.</summary>
        private static void OnForm<T>(Action<T> act) where T : Form
        {
            // Polls every 200 ms for up to 15 seconds and only accepts a form whose handle exists,
            // since Invoke needs one; if none appears, the assertion fails.
            DateTime end = DateTime.Now.AddSeconds(15);
            T? form = null;
            while (form == null && DateTime.Now < end)
            {
                Thread.Sleep(200);
                form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.IsHandleCreated);
            }
            Assert.NotNull(form);
            // Invoke runs act on the form's own thread and waits for it to finish.
            form!.Invoke(new Action(() => act(form)));
        }

        /// <summary>
        /// Searches nested containers too; Single throws when the name is missing or found twice.
        /// </summary>
        private static TControl Find<TControl>(Form form, string name) where TControl : Control =>
            (TControl)form.Controls.Find(name, true).Single();

        [Fact]
        public void ValidationTakesTheUserWhoSendsThePin()
        {
            using Station station = new();
            FrmTelegram frm = new() { BotToken = "42:secret", PinCode = "246810" };
            Thread dialog = ShowModal(() => frm.ShowDialog());

            station.Post("hello bot");
            station.Post("123456");
            // Still open after 3 seconds shows that neither the greeting nor the wrong PIN closed
            // the dialog.
            Assert.False(dialog.Join(TimeSpan.FromSeconds(3)));

            station.Post("246810");
            // The matching PIN must close it within 10 seconds, several one-second polls.
            Assert.True(dialog.Join(TimeSpan.FromSeconds(10)));
            Assert.Equal(DialogResult.OK, frm.DialogResult);
            Assert.Equal("test_bot", frm.BotName);
            Assert.Equal(BotApiServer.UserId.ToString(), frm.UserID);
        }

        [Fact]
        public void FirstStartSavesTheSettingsAndTheFormLoadsThemBack()
        {
            // With no settings file, LoadConfig opens FrmConfig instead of reading the file.
            File.Delete(ConfigFile);
            Utils.Config = new();
            bool loaded = false;
            Thread firstStart = ShowModal(() => loaded = Utils.LoadConfig());
            OnForm<FrmConfig>(form =>
            {
                Find<TextBox>(form, "textBoxVaracPath").Text = "/home/ham/VarAC/";
                Find<TextBox>(form, "textBoxBotToken").Text = "42:secret";
                Find<CheckBox>(form, "checkBoxVmails").Checked = true;
                Find<CheckBox>(form, "checkBoxBeacons").Checked = true;
                Find<CheckBox>(form, "checkBoxBeaconTagFilter").Checked = true;
                Find<Button>(form, "buttonSave").PerformClick();
            });
            Assert.True(firstStart.Join(TimeSpan.FromSeconds(10)));
            Assert.True(loaded);
            string saved = File.ReadAllText(ConfigFile);
            Assert.Contains("VaracPath=/home/ham/VarAC/", saved);
            // Checked boxes are saved as "true"; CQNotifications, left unchecked, is saved as
            // "false".
            Assert.Contains("BeaconTagFilter=true", saved);
            Assert.Contains("CQNotifications=false", saved);

            // A new start reads the file; the form loads every field back, so Save writes it again unchanged.
            Utils.Config = new();
            // Now the file exists, so LoadConfig reads it and returns true without a dialog.
            Assert.True(Utils.LoadConfig());
            Thread configuration = ShowModal(() => new FrmConfig().ShowDialog());
            OnForm<FrmConfig>(form => Find<Button>(form, "buttonSave").PerformClick());
            Assert.True(configuration.Join(TimeSpan.FromSeconds(10)));
            // Identical text shows that the form loaded every field back before Save.
            Assert.Equal(saved, File.ReadAllText(ConfigFile));
            File.Delete(ConfigFile);
        }
    }
}
