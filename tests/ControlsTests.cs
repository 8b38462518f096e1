using System.Drawing;
using System.Windows.Forms;
using Xunit;
using ZenneVio.RenmeVex.Controls;
using ZenneVio.RenmeVex.Utils.Common;

namespace ZenneVio.Tests
{
    public class ControlsTests
    {
        private class TestSlider : ColorSlider
        {
            /// <summary>
            /// Drives the protected mouse handlers at x and y 5; down wins over up, and neither
            /// means a move.
            /// </summary>
            public void Mouse(int x, bool down, bool up)
            {
                MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, x, 5, 0);
                if (down) OnMouseDown(e);
                else if (up) OnMouseUp(e);
                else OnMouseMove(e);
            }
        }

        [Fact]
        public void GroupButtonKeepsOneActiveButton()
        {
            using (Form form = new Form())
            {
                GroupButton group = new GroupButton();
                BitmapButton[] buttons = new BitmapButton[3];
                for (int i = 0; i < 3; i++)
                {
                    buttons[i] = new BitmapButton { ImageNormal = new Bitmap(20, 20), Location = new Point(30 * i, 0) };
                    form.Controls.Add(buttons[i]);
                    group.AddButton(buttons[i]);
                }
                // PerformClick only clicks a button that can be selected, so the form is shown
                // first.
                form.Show();
                buttons[1].PerformClick();
                Assert.Equal(new[] { false, true, false }, new[] { buttons[0].Active, buttons[1].Active, buttons[2].Active });
                Assert.Same(buttons[1], group.ActiveButton);

                // After Active(x) the first click elsewhere only clears the mark (GroupButton's rule).
                group.Active(buttons[0]);
                buttons[2].PerformClick();
                Assert.True(buttons[0].Active);
                buttons[2].PerformClick();
                Assert.True(buttons[2].Active);
                Assert.False(buttons[0].Active);
            }
        }

        [Fact]
        public void DialogsReturnWhatTheirButtonsSay()
        {
            string title = null;
            // The answer is registered first because Show blocks until the dialog closes; it runs
            // from the Idle event of the dialog's loop.
            Modal.Answer<FrmDialog>(f => { title = f.Text; Modal.Click(f, "btnYes"); });
            Assert.Equal(DialogResult.Yes, MessageBoxEx.Show(MessageBoxEx.MessageIcon.Question, "Sure?"));
            Assert.Equal("MessageBox", title);

            bool hasOk = true;
            Modal.Answer<FrmDialog>(f => { hasOk = f.Controls.Find("btnOK", true).Length > 0; Modal.Click(f, "btnNo"); });
            Assert.Equal(DialogResult.No, MessageBoxEx.Show(MessageBoxEx.MessageIcon.Information, "Locked"));
            Assert.False(hasOk);

            Modal.Answer<FrmDialog>(f => Modal.Click(f, "btnOK"));
            Assert.Equal(DialogResult.OK, new FrmDialog("c", "t", MyDialogType.PromptDialog).ShowDialog());
        }

        [Fact]
        public void BorderPanelDrawsItsFrame()
        {
            using (Form form = new Form())
            using (Bitmap shot = new Bitmap(3, 3))
            using (Graphics screen = Graphics.FromImage(shot))
            {
                BorderPanel panel = new BorderPanel { BorderColor = Color.Red, Location = new Point(20, 20), Size = new Size(60, 40) };
                form.Controls.Add(panel);
                form.Show();
                panel.Refresh();
                // Refresh paints at once, so the screen copy sees the frame; the corner is red and
                // (2, 2) is not, so the border is under 3 pixels wide.
                screen.CopyFromScreen(panel.PointToScreen(Point.Empty), Point.Empty, shot.Size);
                Assert.Equal(Color.Red.ToArgb(), shot.GetPixel(0, 0).ToArgb());
                Assert.NotEqual(Color.Red.ToArgb(), shot.GetPixel(2, 2).ToArgb());
            }
        }

        [Fact]
        public void ColorSliderMovesOnClickAndDragAndRaisesScroll()
        {
            TestSlider slider = new TestSlider { Size = new Size(110, 20), Maximum = 100 };
            int scrolls = 0;
            slider.Scroll += delegate { scrolls++; };
            slider.Mouse(55, true, false);
            Assert.Equal(50, slider.Value);
            // A drag past the end clamps to Maximum, and so does the release at 200; down, move
            // and up each raise Scroll, three in all.
            slider.Mouse(105, false, false);
            slider.Mouse(200, false, true);
            Assert.Equal(100, slider.Value);
            Assert.Equal(3, scrolls);
            // A move after the release no longer drags.
            slider.Mouse(0, false, false);
            Assert.Equal(100, slider.Value);
        }
    }
}
