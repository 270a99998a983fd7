/*
 * Queues actions from any thread and runs them in order, oldest first, on whichever thread calls
 * DoEvents. The shared list is guarded by one lock object.
 */
using System;
using System.Collections.Generic;

namespace GameStateManagement
{
    public class Dispatcher
    {
        object m_SyncObject = new Object ();
        List<Action> m_Actions = new List<Action> ();
        /// <summary>
        /// Only enqueues; nothing runs until the next DoEvents call.
        /// </summary>
        public void BeginInvoke (Action action)
        {
            lock (m_SyncObject)
            {
                m_Actions.Add (action);
            }
        }
        public void CancelInvoke (Action action)
        {
            lock (m_SyncObject)
            {
                // Remove removes only the first matching instance.
                m_Actions.Remove (action);
            }
        }
        public void DoEvents ()
        {
            Func<int> getSizeAction = () =>
            {
                lock (m_SyncObject)
                {
                    return m_Actions.Count;
                }
            };
            // Takes the head under the lock and returns null if the list emptied since the count
            // was read, for example after a CancelInvoke on another thread.
            Func<Action> getNextAction = () =>
            {
                lock (m_SyncObject)
                {
                    if (0 >= m_Actions.Count)
                        return null;
                    Action action = m_Actions[0];
                    m_Actions.RemoveAt (0);
                    return action;
                }
            };

            // The lock is released before each action runs, so other threads can still enqueue.
            // Actions queued while the loop is running are also run in this same pass.
            while (0 < getSizeAction ())
            {
                Action action = getNextAction ();
                if (null == action)
                    continue;
                action ();
            }
        }
    }
}
