/*
 * Declares socket in miritec.utils, an internal class with no members.
 */
namespace miritec.utils
{
    class socket
    {
    }
}
