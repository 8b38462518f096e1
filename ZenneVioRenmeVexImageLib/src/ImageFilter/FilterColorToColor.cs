using System.Drawing;
using System.Drawing.Imaging;

namespace ZenneVio.RenmeVex.ImageFilter
{
    /// <summary>
    /// A filter that maps every colour of a bitmap through a colour matrix into a new bitmap.
    /// </summary>
    public class FilterColorToColor
    {
        protected ColorMatrix Matrix = new ColorMatrix();

        public Bitmap Apply(Bitmap source)
        {
            Bitmap result = new Bitmap(source.Width, source.Height, PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(result))
            using (ImageAttributes attributes = new ImageAttributes())
            {
                attributes.SetColorMatrix(Matrix);
                g.DrawImage(source, new Rectangle(0, 0, source.Width, source.Height), 0, 0, source.Width, source.Height, GraphicsUnit.Pixel, attributes);
            }
            return result;
        }
    }
}

namespace ZenneVio.RenmeVex.ImageFilter.Filters
{
    /// <summary>
    /// Makes a bitmap transparent: 0.6 makes it 60% transparent.
    /// </summary>
    public class Transparent : FilterColorToColor
    {
        public Transparent(float transparency)
        {
            Matrix.Matrix33 = 1 - transparency;
        }
    }
}
