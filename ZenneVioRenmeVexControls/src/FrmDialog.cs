using System;
using System.Drawing;
using System.Windows.Forms;
using ZenneVio.RenmeVex.Utils.Common;

namespace ZenneVio.RenmeVex.Controls
{
    /// <summary>
    /// The programs' message and question dialog: a caption, a text and either Yes and No
    /// (Yes, YesNo, Confirm, AskDialog) or one OK button (OK, Error, PromptDialog).
    /// </summary>
    public class FrmDialog : BaseForm
    {
        private Label labCaption;
        private Label labText;
        private PictureBox picIcon;

        public FrmDialog(string caption, string text, MyDialogType type)
        {
            Text = caption;
            ClientSize = new Size(420, 190);
            StartPosition = FormStartPosition.CenterScreen;
            BackColor = Color.FromArgb(228, 249, 255);
            ShowInTaskbar = false;
            TopMost = true;

            labCaption = new Label { Text = caption, Location = new Point(16, 12), Size = new Size(388, 24), Font = new Font(Font, FontStyle.Bold) };
            picIcon = new PictureBox { Location = new Point(16, 48), Size = new Size(32, 32), Visible = false };
            labText = new Label { Text = text, Location = new Point(16, 44), Size = new Size(388, 90) };
            Controls.Add(labCaption);
            Controls.Add(picIcon);
            Controls.Add(labText);

            bool question = type == MyDialogType.Yes || type == MyDialogType.YesNo || type == MyDialogType.Confirm || type == MyDialogType.AskDialog;
            if (question)
            {
                Button btnYes = AddButton("btnYes", "Yes", DialogResult.Yes, 220);
                AddButton("btnNo", "No", DialogResult.No, 316);
                AcceptButton = btnYes;
            }
            else
            {
                AcceptButton = AddButton("btnOK", "OK", DialogResult.OK, 316);
            }
        }

        private Button AddButton(string name, string text, DialogResult result, int left)
        {
            Button button = new Button { Name = name, Text = text, DialogResult = result, Location = new Point(left, 146), Size = new Size(88, 30) };
            Controls.Add(button);
            return button;
        }

        internal void SetIcon(Icon icon)
        {
            picIcon.Image = icon.ToBitmap();
            picIcon.Visible = true;
            labText.Left = 60;
            labText.Width = 344;
        }

        /// <summary>
        /// The look of a question about new camera firmware.
        /// </summary>
        public void Change2FirmwareNotifyStyle()
        {
            BackColor = Color.FromArgb(255, 248, 220);
        }

        /// <summary>
        /// The look of a message about the camera firmware.
        /// </summary>
        public void Change2FirmwareStyle()
        {
            BackColor = Color.FromArgb(230, 255, 230);
        }
    }

    /// <summary>
    /// Modal message box without a close box; its window text is "MessageBox".
    /// Show(text) has one OK button, Show(icon, text) Yes and No.
    /// </summary>
    public static class MessageBoxEx
    {
        public enum MessageIcon
        {
            Information,
            Question
        }

        public static DialogResult Show(string text)
        {
            return Show(null, text, "", MyDialogType.OK);
        }

        public static DialogResult Show(MessageIcon icon, string text)
        {
            return Show(icon, text, "");
        }

        public static DialogResult Show(MessageIcon icon, string text, string caption)
        {
            return Show(icon == MessageIcon.Question ? SystemIcons.Question : SystemIcons.Information, text, caption, MyDialogType.YesNo);
        }

        private static DialogResult Show(Icon icon, string text, string caption, MyDialogType type)
        {
            using (FrmDialog dialog = new FrmDialog(caption, text, type))
            {
                dialog.Text = "MessageBox";
                if (icon != null)
                    dialog.SetIcon(icon);
                return dialog.ShowDialog();
            }
        }
    }
}
