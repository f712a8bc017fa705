/*
 * Declares frmAbout, an internal class with no members, so it adds no behavior.
 */
using MetroFramework.Controls;
using MetroFramework.Forms;

namespace miritec
{
    class frmAbout
    {
    }
}
