/*
 * Declares GridViewRow, an internal class with no members or behavior.
 */
namespace miritec
{
    class GridViewRow
    {
    }
}
