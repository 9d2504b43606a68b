/*
 * Works with types that store their events in a non-public Events property of type
 * EventHandlerList. A static non-public field named eventName on T serves as the key into that
 * list. GetObjectEventList returns the handlers attached under that key, and RemoveEvent detaches
 * each of them.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace jalriNor.Cs.Delegates
{
    /// <summary>
    /// 列举事件处理函数
    /// </summary>
	public class DelegateExtensions
	{
        /// <summary>
        /// 删除某个事件
        /// </summary>
        /// <param name="t"></param>
        /// <param name="eventName"></param>
        public static void RemoveEvent<T>(T t, string eventName)
        {
            if (t == null)
            {
                return;
            }
            Delegate[] invocationList = GetObjectEventList(t, eventName);
            if (invocationList == null)
            {
                return;
            }
            // Removed from the Events list under the key field that GetObjectEventList read.
            var list = (EventHandlerList)t.GetType().GetProperty("Events", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(t, null);
            // The key field is looked up on typeof(T), the static type, while Events comes from
            // the runtime type; if T lacks the field, GetObjectEventList has already returned null
            // and this line is never reached.
            object key = typeof(T).GetField(eventName, BindingFlags.Static | BindingFlags.NonPublic).GetValue(t);
            foreach (Delegate d in invocationList)
            {
                list.RemoveHandler(key, d);
            }
        }

        /// <summary>
        /// Get the event ist of an object.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t"></param>
        /// <param name="eventName"></param>
        /// <returns></returns>
        public static Delegate[] GetObjectEventList<T>(T t, string eventName)
        {
            // Each failed lookup returns null: no Events property, a value that is not an
            // EventHandlerList, no key field, or no handler attached.
            var pi = t.GetType().GetProperty("Events", BindingFlags.NonPublic | BindingFlags.Instance);
            if (pi != null)
            {
                var o = pi.GetValue(t, null);
                if (o != null && o is EventHandlerList)
                {
                    EventHandlerList list = (EventHandlerList)o;
                    var fi = typeof(T).GetField(eventName, BindingFlags.Static | BindingFlags.NonPublic);
                    if (fi == null)
                    {
                        return null;
                    }

                    // Indexing by the key gives the combined delegate for that event, or null when
                    // nothing is attached.
                    Delegate del = list[fi.GetValue(t)];
                    if (del == null)
                    {
                        return null;
                    }
                    return del.GetInvocationList();
                }
            }
            return null;
        }
	}
}
