using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZenneVio.RenmeVex.Controls
{
    /// <summary>
    /// A borderless form whose corners are rounded by Radius.
    /// </summary>
    public class BaseForm : Form
    {
        private int _radius;

        public BaseForm()
        {
            FormBorderStyle = FormBorderStyle.None;
        }

        public int Radius
        {
            get { return _radius; }
            set
            {
                _radius = value;
                SetRegion();
            }
        }

        protected override void OnSizeChanged(System.EventArgs e)
        {
            base.OnSizeChanged(e);
            SetRegion();
        }

        private void SetRegion()
        {
            if (_radius <= 0 || Width <= 0 || Height <= 0)
            {
                Region = null;
                return;
            }
            int d = _radius * 2;
            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddArc(0, 0, d, d, 180, 90);
                path.AddArc(Width - d, 0, d, d, 270, 90);
                path.AddArc(Width - d, Height - d, d, d, 0, 90);
                path.AddArc(0, Height - d, d, d, 90, 90);
                path.CloseFigure();
                Region = new Region(path);
            }
        }
    }

    /// <summary>
    /// The base of the library's user controls.
    /// </summary>
    public class BaseControl : UserControl
    {
    }

    public class CustomRadioButton : RadioButton
    {
    }

    public class CustomCheckBox : CheckBox
    {
    }

    public class CustomGroupBox : GroupBox
    {
    }
}
