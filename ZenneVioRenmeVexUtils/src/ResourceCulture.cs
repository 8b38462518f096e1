using System.Globalization;

namespace ZenneVio.RenmeVex.Utils
{
    /// <summary>
    /// The culture the programs' texts are shown in: the user's UI culture.
    /// </summary>
    public class ResourceCulture
    {
        public static string strCultureName = CultureInfo.CurrentUICulture.Name;

        public CultureInfo CI
        {
            get { return new CultureInfo(strCultureName); }
        }
    }
}
