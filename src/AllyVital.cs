/*
 * Ally subtype of Vital that adds nothing to its inherited behaviour.
 */
using Cinemachine;
using Sirenix.OdinInspector;
using UnityEngine;

using ObmeRix.Data;
using ObmeRix.UserInterface;
using ObmeRix.Setting;

namespace ObmeRix {
    public class AllyVital : Vital {

    }
}
