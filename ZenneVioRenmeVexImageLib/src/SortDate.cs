/*
 * Two-value enum selecting ascending (0) or descending (1) date sort order.
 */
namespace ZenneVio.RenmeVex.ImageLib
{
    public enum SortDate
    {
        Asc = 0
        , Desc = 1
    }
}
