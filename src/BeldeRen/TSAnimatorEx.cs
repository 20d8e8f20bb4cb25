/*
 * Wraps Animator setters so that a parameter the controller lacks is skipped and reported as a
 * false return. AddAnimatorParameterIfExists runs once per parameter at setup: it hashes the name
 * and adds the hash to a collection the caller owns, but only when a parameter of that name and
 * type exists. Later the id setters check that same collection, while the name setters scan
 * animator.parameters on every call. In both paths a private CanSet overload decides, and the
 * value is written only after it passes.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BeldeRen
{
    /// <summary>
    /// Animator parameter setters that skip parameters the controller does not have, instead of
    /// letting the animator warn. The id overloads check a list of known parameter hashes filled
    /// by AddAnimatorParameterIfExists; the name overloads look the parameter up on the animator.
    /// Each setter returns whether it set the value.
    /// </summary>
    public static class TSAnimatorEx
    {
        #region Parameter list

        /// <summary>
        /// Hashes name into parameter and, when the animator has a parameter of that name and
        /// type, adds the hash to parameterList.
        /// </summary>
        public static void AddAnimatorParameterIfExists(this Animator animator, string name, out int parameter, AnimatorControllerParameterType type, ICollection<int> parameterList)
        {
            // The hash is written to the out value even when the parameter is missing, so the
            // caller's field always holds a hash and a later checked id setter just fails the list
            // test.
            parameter = Animator.StringToHash(name);
            // The Contains test keeps the collection free of duplicates, e.g. two callers
            // registering "Walking" leave one entry.
            if (HasParameter(animator, name, type) && parameterList != null && !parameterList.Contains(parameter))
            {
                parameterList.Add(parameter);
            }
        }

        #endregion

        #region By id

        /// <summary>
        /// With performSanityCheck false only a null animator rejects, so the hash is set even if
        /// it was never registered.
        /// </summary>
        public static bool UpdateAnimatorBool(this Animator animator, int parameter, bool value, ICollection<int> parameterList, bool performSanityCheck = true)
        {
            if (!CanSet(animator, parameter, parameterList, performSanityCheck))
            {
                return false;
            }
            animator.SetBool(parameter, value);
            return true;
        }

        /// <summary>
        /// Unlike the bool overload, the list check cannot be turned off here; a hash missing from
        /// parameterList gives false.
        /// </summary>
        public static bool UpdateAnimatorFloat(this Animator animator, int parameter, float value, ICollection<int> parameterList)
        {
            if (!CanSet(animator, parameter, parameterList, true))
            {
                return false;
            }
            animator.SetFloat(parameter, value);
            return true;
        }

        public static bool UpdateAnimatorTrigger(this Animator animator, int parameter, ICollection<int> parameterList)
        {
            if (!CanSet(animator, parameter, parameterList, true))
            {
                return false;
            }
            animator.SetTrigger(parameter);
            return true;
        }

        #endregion

        #region By name

        /// <summary>
        /// No registration is needed here: with the check on, HasParameter scans every animator
        /// parameter on each call.
        /// </summary>
        public static bool UpdateAnimatorBoolIfExists(this Animator animator, string name, bool value, bool performSanityCheck = true)
        {
            if (!CanSet(animator, name, AnimatorControllerParameterType.Bool, performSanityCheck))
            {
                return false;
            }
            animator.SetBool(name, value);
            return true;
        }

        public static bool UpdateAnimatorFloatIfExists(this Animator animator, string name, float value, bool performSanityCheck = true)
        {
            if (!CanSet(animator, name, AnimatorControllerParameterType.Float, performSanityCheck))
            {
                return false;
            }
            animator.SetFloat(name, value);
            return true;
        }

        public static bool UpdateAnimatorTriggerIfExists(this Animator animator, string name, bool performSanityCheck = true)
        {
            if (!CanSet(animator, name, AnimatorControllerParameterType.Trigger, performSanityCheck))
            {
                return false;
            }
            animator.SetTrigger(name);
            return true;
        }

        #endregion

        #region Internal

        /// <summary>
        /// Without the sanity check only a missing animator stops the call.
        /// </summary>
        private static bool CanSet(Animator animator, int parameter, ICollection<int> parameterList, bool performSanityCheck)
        {
            if (animator == null)
            {
                return false;
            }
            if (!performSanityCheck)
            {
                return true;
            }
            // A null list rejects every hash rather than allowing all of them.
            return parameterList != null && parameterList.Contains(parameter);
        }

        private static bool CanSet(Animator animator, string name, AnimatorControllerParameterType type, bool performSanityCheck)
        {
            // A null or empty name fails even with the check off.
            if (animator == null || string.IsNullOrEmpty(name))
            {
                return false;
            }
            if (!performSanityCheck)
            {
                return true;
            }
            return HasParameter(animator, name, type);
        }

        private static bool HasParameter(Animator animator, string name, AnimatorControllerParameterType type)
        {
            if (animator == null)
            {
                return false;
            }

            AnimatorControllerParameter[] parameters = animator.parameters;
            for (int i = 0; i < parameters.Length; i++)
            {
                // Both type and name must match, e.g. asking for a Bool "Speed" when "Speed" is a
                // Float gives false.
                if (parameters[i].type == type && parameters[i].name == name)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion
    }
}
