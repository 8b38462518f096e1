/*
 * Puts the parental controls panel and the program exit behind the stored parental password. The
 * constructor either opens the panel at once (no exit asked and no password set) or builds the
 * prompt. btnOK_Click then checks the typed text. On a match it either ends the process or hides
 * the prompt and shows the panel modally before closing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZenneVio.RenmeVex.Controls;
using ZenneVio.RenmeVex.UI.Resources;
using ZenneVio.RenmeVex.Utils;

namespace ZenneVio.RenmeVex.UI
{
    /// <summary>
    /// Asks for the parental password. ParentPassword(false) leads to the parental controls: at
    /// once when no password is set (it then disposes itself), else when the password matches.
    /// ParentPassword(true) ends the program when the password matches.
    /// </summary>
    public class ParentPassword : BaseForm
    {
        private readonly bool _exit;
        private TextBox txtPassword;

        public ParentPassword(bool exit)
        {
            _exit = exit;
            // Only the non-exit path skips the prompt. An exit request always builds it, even when
            // PCCfgObject.IsSetPassword is false.
            if (!exit && !PCCfgObject.IsSetPassword)
            {
                using (ParentControlN parentControl = new ParentControlN())
                    parentControl.ShowDialog();
                // Disposing and returning here skips all of the layout below, so the constructed
                // object comes back already disposed.
                Dispose();
                return;
            }

            Strings.Culture = new ResourceCulture().CI;
            ClientSize = new Size(360, 150);
            BackColor = Color.FromArgb(228, 249, 255);
            StartPosition = FormStartPosition.CenterScreen;
            TopMost = true;
            Radius = 15;
            Controls.Add(new Label { Text = Strings.ParentalControls, Location = new Point(20, 15), Size = new Size(320, 22), Font = new Font(Font, FontStyle.Bold) });
            Controls.Add(new Label { Text = Strings.NewPassword, Location = new Point(20, 52), Size = new Size(110, 20) });
            // MaxLength limits input to 12 characters, and the characters are masked as they are
            // typed.
            txtPassword = new TextBox { Name = "txtPassword", Location = new Point(135, 50), Size = new Size(200, 20), MaxLength = 12, UseSystemPasswordChar = true };
            Controls.Add(txtPassword);
            BitmapButton btnOK = new BitmapButton { Name = "btnOK", Text = Strings.OK, Location = new Point(150, 100), Size = new Size(90, 32) };
            BitmapButton btnCancel = new BitmapButton { Name = "btnCancel", Text = Strings.CloseandCancel, Location = new Point(250, 100), Size = new Size(90, 32), DialogResult = DialogResult.Cancel };
            btnOK.Click += new EventHandler(btnOK_Click);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The typed text goes through ParentControlCfg.MD5Encrypt and must equal
            // PCCfgObject.Password. On a mismatch the field is cleared and the prompt stays open
            // for another try.
            if (ParentControlCfg.MD5Encrypt(txtPassword.Text) != PCCfgObject.Password)
            {
                MessageBoxEx.Show(Strings.Thepasswordyouinputisnotcorrect);
                txtPassword.Text = "";
                return;
            }
            if (_exit)
            {
                // Exit first runs SysParas.SystemExitSetting and turns the screen saver back on
                // (uParam 1). Environment.Exit then ends the process and does not return.
                SysParas.SystemExitSetting();
                WinLock.SystemParametersInfoW(WinLock.SPI_SETSCREENSAVEACTIVE, 1, IntPtr.Zero, 0);
                Environment.Exit(Environment.ExitCode);
            }
            // Hiding first keeps the prompt off screen while the panel runs modally, owned by this
            // form's Owner. Close follows once the panel is dismissed.
            Hide();
            using (ParentControlN parentControl = new ParentControlN())
                parentControl.ShowDialog(Owner);
            Close();
        }
    }
}
