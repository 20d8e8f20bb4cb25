/*
 * An empty class that holds no state and does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
    public class UIBagHandler
    {
    }
}
