/*
 * A global publish/subscribe registry keyed by ObmeRix.GlobalEventType, with one static class for
 * each arity from zero to four arguments. All arities share one Hashtable in GlobalEventInternal
 * that maps each event type to a List of one delegate type. Register creates that list on first
 * use and appends to it, Unregister removes a matching delegate, and Send calls every callback in
 * registration order. The first Register call for a key fixes its list type for the rest of the
 * run. After that, registering under another arity or argument type throws, and a Send with a
 * different arity or argument type either throws or logs a warning, depending on the class.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace BeldeRen
{
    /// <summary>
    /// Holds the one table shared by every GlobalEvent class; each value is a List of the delegate
    /// type used by the first Register for that key.
    /// </summary>
    internal static class GlobalEventInternal
    {
        /// <summary>
        /// Keys are never removed: unregistering the last callback leaves an empty list under the
        /// key, so its list type stays fixed.
        /// </summary>
        public static Hashtable Callbacks = new Hashtable();

        public class UnregisterException : Exception
        {
            public UnregisterException(string msg)
                : base(msg) { }
        }

        public class SendException : Exception
        {
            public SendException(string msg)
                : base(msg) { }
        }

        /// <summary>
        /// Returns, without throwing, an UnregisterException whose message includes the event
        /// type's name; throwing it is left to the caller.
        /// </summary>
        public static UnregisterException ShowUnregisterException(ObmeRix.GlobalEventType type)
        {
            return new UnregisterException(string.Format("GlobalEvent에 {0}가 등록되어 있지 않습니다.", type.ToString()));
        }

        /// <summary>
        /// Builds a SendException the same way, again without throwing it.
        /// </summary>
        public static SendException ShowSendException(ObmeRix.GlobalEventType type)
        {
            return new SendException(string.Format("GlobalEvent에 {0}가 등록되어 있지 않습니다.", type.ToString()));
        }
    }

    /// <summary>
    /// Parameterless events, stored as List&lt;GlobalCallback&gt;.
    /// </summary>
    public static class GlobalEvent
    {
        public static void Register(ObmeRix.GlobalEventType type, GlobalCallback callback)
        {
            if (callback == null)
                throw new ArgumentNullException("callback");

            try
            {
                // The Hashtable indexer yields null for an absent key, and the as-cast yields null
                // for a list of another delegate type; in that second case the Add below throws
                // ArgumentException because the key already exists.
                List<GlobalCallback> lists = GlobalEventInternal.Callbacks[type] as List<GlobalCallback>;
                if (lists == null)
                {
                    lists = new List<GlobalCallback>();
                    GlobalEventInternal.Callbacks.Add(type, lists);
                }

                // Duplicates are allowed: registering the same delegate twice makes Send call it
                // twice.
                lists.Add(callback);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public static void Unregister(ObmeRix.GlobalEventType type, GlobalCallback callback)
        {
            if (callback == null)
                throw new ArgumentNullException("callback");

            try
            {
                List<GlobalCallback> lists = GlobalEventInternal.Callbacks[type] as List<GlobalCallback>;
                if (lists != null)
                {
                    // Delegates compare equal by target and method, so only an equal delegate
                    // matches; List.Remove drops just the first match, leaving any duplicate still
                    // registered.
                    if (lists.Contains(callback))
                        lists.Remove(callback);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public static void Send(ObmeRix.GlobalEventType type)
        {
            // An event type that was never registered is a silent no-op.
            if (!GlobalEventInternal.Callbacks.ContainsKey(type))
            {
                return;
            }

            // Direct cast: if the key holds a list created by a generic GlobalEvent class, this
            // throws InvalidCastException rather than logging.
            List<GlobalCallback> lists = (List<GlobalCallback>)GlobalEventInternal.Callbacks[type];
            if (lists != null && lists.Count > 0)
            {
                // Count is re-read each pass, so a callback registered during Send is also called
                // in this pass, while removing the current or an earlier entry shifts the rest
                // down one index and the next callback is not reached. An exception from a
                // callback propagates and the remaining callbacks are not called.
                for (int i = 0; i < lists.Count; i++)
                {
                    lists[i]();
                }
            }
        }
    }

    /// <summary>
    /// One-argument events; each closed T gives a distinct list type, so GlobalEvent&lt;int&gt; and
    /// GlobalEvent&lt;float&gt; cannot share a key.
    /// </summary>
    public static class GlobalEvent<T>
    {
        public static void Register(ObmeRix.GlobalEventType type, GlobalCallback<T> callback)
        {
            if (callback == null)
                throw new ArgumentNullException("callback");

            try
            {
                // As in the parameterless version, a list of another type gives null here and the
                // Add below then throws ArgumentException for the existing key.
                List<GlobalCallback<T>> lists = GlobalEventInternal.Callbacks[type] as List<GlobalCallback<T>>;
                if (lists == null)
                {
                    lists = new List<GlobalCallback<T>>();
                    GlobalEventInternal.Callbacks.Add(type, lists);
                }

                lists.Add(callback);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public static void Unregister(ObmeRix.GlobalEventType type, GlobalCallback<T> callback)
        {
            if (callback == null)
                throw new ArgumentNullException("callback");

            try
            {
                List<GlobalCallback<T>> lists = GlobalEventInternal.Callbacks[type] as List<GlobalCallback<T>>;
                if (lists != null)
                {
                    if (lists.Contains(callback))
                        lists.Remove(callback);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Returns true only when at least one callback was invoked; an unknown key, a list of
        /// another delegate type (logged as a warning) or an empty list all return false.
        /// </summary>
        public static bool Send(ObmeRix.GlobalEventType type, T arg1)
        {
            if (!GlobalEventInternal.Callbacks.ContainsKey(type))
            {
                return false;
            }

            // The type check runs before the cast, so a mismatched arity or argument type logs and
            // returns instead of throwing.
            if (GlobalEventInternal.Callbacks[type] is List<GlobalCallback<T>>)
            {
                // OK
            }
            else
            {
                Log.Warning(ObmeRix.LogTags.Global, "Global Event (arg1)의 매개변수가 잘못 등록되었습니다. {0}", type.ToString());
                return false;
            }

            List<GlobalCallback<T>> lists = GlobalEventInternal.Callbacks[type] as List<GlobalCallback<T>>;
            if (lists != null && lists.Count > 0)
            {
                // Iterates the live list by index, with the same add and remove effects as the
                // parameterless Send.
                for (int i = 0; i < lists.Count; i++)
                {
                    lists[i](arg1);
                }
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Two-argument events. Unlike the other arities, Register here skips a delegate already
    /// present, so each delegate is called at most once per Send.
    /// </summary>
    public static class GlobalEvent<T, U>
    {
        public static void Register(ObmeRix.GlobalEventType type, GlobalCallback<T, U> callback)
        {
            if (callback == null)
                throw new ArgumentNullException("callback");

            try
            {
                // Direct cast rather than as: a key already holding another list type makes this
                // throw InvalidCastException, which the catch rethrows.
                List<GlobalCallback<T, U>> lists = (List<GlobalCallback<T, U>>)GlobalEventInternal.Callbacks[type];
                if (lists == null)
                {
                    lists = new List<GlobalCallback<T, U>>();
                    GlobalEventInternal.Callbacks.Add(type, lists);
                }

                if (!lists.Contains(callback))
                {
                    lists.Add(callback);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public static void Unregister(ObmeRix.GlobalEventType type, GlobalCallback<T, U> callback)
        {
            if (callback == null)
                throw new ArgumentNullException("callback");

            try
            {
                List<GlobalCallback<T, U>> lists = (List<GlobalCallback<T, U>>)GlobalEventInternal.Callbacks[type];
                if (lists != null)
                {
                    if (lists.Contains(callback))
                        lists.Remove(callback);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Returns nothing, so callers cannot tell whether any callback ran; a mismatched list type
        /// only logs a warning.
        /// </summary>
        public static void Send(ObmeRix.GlobalEventType type, T arg1, U arg2)
        {
            if (!GlobalEventInternal.Callbacks.ContainsKey(type))
            {
                return;
            }

            if (GlobalEventInternal.Callbacks[type] is List<GlobalCallback<T, U>>)
            {
                // OK
            }
            else
            {
                Log.Warning(ObmeRix.LogTags.Global, "Global Event (arg2)의 매개변수가 잘못 등록되었습니다. {0}", type.ToString());
                return;
            }

            List<GlobalCallback<T, U>> lists = (List<GlobalCallback<T, U>>)GlobalEventInternal.Callbacks[type];
            if (lists != null && lists.Count > 0)
            {
                for (int i = 0; i < lists.Count; i++)
                {
                    lists[i](arg1, arg2);
                }
            }
        }
    }

    /// <summary>
    /// Three-argument events; Register allows duplicates, and a key holding another list type makes
    /// the cast in Register throw InvalidCastException.
    /// </summary>
    public static class GlobalEvent<T, U, V>
    {
        public static void Register(ObmeRix.GlobalEventType type, GlobalCallback<T, U, V> callback)
        {
            if (callback == null)
                throw new ArgumentNullException("callback");

            try
            {
                List<GlobalCallback<T, U, V>> lists = (List<GlobalCallback<T, U, V>>)GlobalEventInternal.Callbacks[type];
                if (lists == null)
                {
                    lists = new List<GlobalCallback<T, U, V>>();
                    GlobalEventInternal.Callbacks.Add(type, lists);
                }

                lists.Add(callback);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public static void Unregister(ObmeRix.GlobalEventType type, GlobalCallback<T, U, V> callback)
        {
            if (callback == null)
                throw new ArgumentNullException("callback");

            try
            {
                List<GlobalCallback<T, U, V>> lists = (List<GlobalCallback<T, U, V>>)GlobalEventInternal.Callbacks[type];
                if (lists != null)
                {
                    if (lists.Contains(callback))
                        lists.Remove(callback);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// An unknown key returns silently; a list of another delegate type logs a warning and
        /// returns.
        /// </summary>
        public static void Send(ObmeRix.GlobalEventType type, T arg1, U arg2, V arg3)
        {
            if (!GlobalEventInternal.Callbacks.ContainsKey(type))
            {
                return;
            }

            if (GlobalEventInternal.Callbacks[type] is List<GlobalCallback<T, U, V>>)
            {
                // OK
            }
            else
            {
                Log.Warning(ObmeRix.LogTags.Global, "Global Event (arg3)의 매개변수가 잘못 등록되었습니다. {0}", type.ToString());
                return;
            }

            List<GlobalCallback<T, U, V>> lists = (List<GlobalCallback<T, U, V>>)GlobalEventInternal.Callbacks[type];
            if (lists != null && lists.Count > 0)
            {
                for (int i = 0; i < lists.Count; i++)
                {
                    lists[i](arg1, arg2, arg3);
                }
            }
        }
    }

    /// <summary>
    /// Four-argument events, following the same rules as the three-argument class.
    /// </summary>
    public static class GlobalEvent<T, U, V, W>
    {
        public static void Register(ObmeRix.GlobalEventType type, GlobalCallback<T, U, V, W> callback)
        {
            if (callback == null)
                throw new ArgumentNullException("callback");

            try
            {
                List<GlobalCallback<T, U, V, W>> lists = (List<GlobalCallback<T, U, V, W>>)GlobalEventInternal.Callbacks[type];
                if (lists == null)
                {
                    lists = new List<GlobalCallback<T, U, V, W>>();
                    GlobalEventInternal.Callbacks.Add(type, lists);
                }

                lists.Add(callback);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public static void Unregister(ObmeRix.GlobalEventType type, GlobalCallback<T, U, V, W> callback)
        {
            if (callback == null)
                throw new ArgumentNullException("callback");

            try
            {
                List<GlobalCallback<T, U, V, W>> lists = (List<GlobalCallback<T, U, V, W>>)GlobalEventInternal.Callbacks[type];
                if (lists != null)
                {
                    if (lists.Contains(callback))
                        lists.Remove(callback);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public static void Send(ObmeRix.GlobalEventType type, T arg1, U arg2, V arg3, W arg4)
        {
            if (!GlobalEventInternal.Callbacks.ContainsKey(type))
            {
                return;
            }

            if (GlobalEventInternal.Callbacks[type] is List<GlobalCallback<T, U, V, W>>)
            {
                // OK
            }
            else
            {
                Log.Warning(ObmeRix.LogTags.Global, "Global Event (arg4)의 매개변수가 잘못 등록되었습니다. {0}", type.ToString());
                return;
            }

            List<GlobalCallback<T, U, V, W>> lists = (List<GlobalCallback<T, U, V, W>>)GlobalEventInternal.Callbacks[type];
            if (lists != null && lists.Count > 0)
            {
                for (int i = 0; i < lists.Count; i++)
                {
                    lists[i](arg1, arg2, arg3, arg4);
                }
            }
        }
    }
}
