using System;
using System.Reflection;

namespace Cyvofen.Core.Testing
{
    /// <summary>
    /// Helpclass to fire events and to inspect the registered handlers of an event by reflection.
    /// </summary>
    public class EventTester
    {
        #region public static methods

        /// <summary>
        /// Invokes every handler registered to the event with the specified parameters.
        /// </summary>
        /// <param name="instance">Object that holds the event.</param>
        /// <param name="eventName">Name of the event field.</param>
        /// <param name="eventParams">Parameters passed to the handlers.</param>
        public static void FirePublicEvent(object instance, string eventName, params object[] eventParams)
        {
            // The event is read as a private instance field, which only works for field-like
            // events declared on the instance's own type; an inherited event or a custom
            // add/remove event makes GetField return null and this line throw.
            MulticastDelegate eventDelegate = (MulticastDelegate)instance.GetType().GetField(eventName, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(instance);
            if (eventDelegate == null) // no handler registered
                return;

            Delegate[] handlers = eventDelegate.GetInvocationList();
            foreach (Delegate handler in handlers)
            {
                // Each handler is invoked one at a time through reflection, so an exception thrown
                // by a handler arrives wrapped in a TargetInvocationException and stops the
                // handlers after it.
                handler.Method.Invoke(handler.Target, eventParams);
            }
        }

        /// <summary>
        /// Invokes the non public method with the specified name on the instance.
        /// </summary>
        /// <param name="instance">Object that holds the method.</param>
        /// <param name="eventName">Name of the method to invoke.</param>
        /// <param name="eventParams">Parameters passed to the method.</param>
        public static void FireNonPublicEvent(object instance, string eventName, params object[] eventParams)
        {
            Type instanceType = instance.GetType();
            // InvokeMember resolves the method by name and by the types of eventParams; an
            // overload mismatch or a missing name throws MissingMethodException.
            instanceType.InvokeMember(eventName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.InvokeMethod, null, instance, eventParams);
        }

        /// <summary>
        /// Tests if a handler with the specified name is registered to the event.
        /// </summary>
        /// <param name="instance">Object that holds the event.</param>
        /// <param name="eventName">Name of the event field.</param>
        /// <param name="handlerName">Name of the handler method.</param>
        /// <returns><code>true</code> if the handler is registered, otherwise <code>false</code>.</returns>
        public static bool IsHandlerRegisteredToEvent(object instance, string eventName, string handlerName)
        {
            MulticastDelegate eventDelegate = (MulticastDelegate)instance.GetType().GetField(eventName, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(instance);
            if (eventDelegate != null)
            {
                Delegate[] handlers = eventDelegate.GetInvocationList();
                foreach (Delegate handler in handlers)
                {
                    // Only the method name is compared, so handlers with the same name on
                    // different targets or classes all count as a match.
                    if (handler.Method.Name == handlerName)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Gets all handlers registered to the event.
        /// </summary>
        /// <param name="fromOject">Object that holds the event.</param>
        /// <param name="eventName">Name of the event field.</param>
        /// <returns>The registered handlers or <code>null</code> if no handler is registered.</returns>
        public static Delegate[] GetRegisteredHandlers(object fromOject, string eventName)
        {
            // Callers must check the result for null, because an event with no subscribers has a
            // null backing field.
            MulticastDelegate eventDelegate = (MulticastDelegate)fromOject.GetType().GetField(eventName, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(fromOject);
            if (eventDelegate == null)
                return null;
            return eventDelegate.GetInvocationList();
        }

        #endregion
    }
}
