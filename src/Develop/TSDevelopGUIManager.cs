/*
 * Declares an empty XBehaviour component with no members of its own.
 */
using BeldeRen;

namespace ObmeRix.Develop
{
    public class TSDevelopGUIManager : XBehaviour
    {
    }
}
