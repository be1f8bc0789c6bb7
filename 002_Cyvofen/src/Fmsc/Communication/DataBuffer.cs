using System;
using System.Collections.Generic;
using System.Threading;
using NUnit.Framework;
using System.Diagnostics;

namespace Cyvofen.Fmsc.Communication
{
    /// <summary>
    /// Buffer zum Zwischenspeichern der vom USB-Driver getrennten Pakete
    /// </summary>
    /// <typeparam name="T">Ausgewählter Datentyp</typeparam>
    internal class DataBuffer<T>
    {
        /// <summary>
        /// Provition des Buffers
        /// </summary>
        private List<T> _Buffer;

        /// <summary>
        /// Timeout des Mutexes vom Buffer
        /// </summary>
        public int Timeout { get; set; }

        /// <summary>
        /// Konstruktor des Buffers
        /// </summary>
        public DataBuffer()
        {
            // The list itself is the lock object, so it must never be replaced, or threads would
            // lock on different objects.
            this._Buffer = new List<T>();
            // Default lock wait of 100 ms; a caller must treat a false return as "not done" and
            // retry.
            this.Timeout = 100;
        }

        /// <summary>
        /// Anzahl Objekte im Buffer
        /// </summary>
        public int Count
        {
            // Read without the lock, so the value may already be outdated once it is returned.
            get { return this._Buffer.Count; }
        }

        /// <summary>
        /// Löschen des Buffers
        /// </summary>
        public bool Clear()
        {
            bool result;
            // Each method gives up after Timeout ms and returns false instead of blocking the USB
            // thread.
            if (Monitor.TryEnter(this._Buffer, this.Timeout) == true)
            {
                this._Buffer.Clear();

                Monitor.Exit(this._Buffer);
                result = true;
            }
            else
            {
                Debug.WriteLine("DataBuffer.Clear MUTEX");
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Auslesen der ersten n Objekte aus dem Buffer
        /// </summary>
        /// <param name="count">Anzahl der zu lesenden Objekte</param>
        /// <param name="result">gelesene Objekte oder null</param>
        public bool GetArray(int count, out T[] result)
        {
            T[] tmp = null;
            // The return value only reports whether the lock was taken; too few elements still
            // gives true, but with result null.
            bool entered = Monitor.TryEnter(this._Buffer, this.Timeout);

            if (entered == true)
            {
                // Nothing is removed unless all count elements are present, so a partial packet
                // stays whole for a later call.
                if (this._Buffer.Count >= count)
                {
                    tmp = new T[count];
                    // The elements are copied first and then removed, both under the same lock, so
                    // no other thread sees the gap.
                    this._Buffer.CopyTo(0, tmp, 0, count);
                    this._Buffer.RemoveRange(0, count);
                }
                Monitor.Exit(this._Buffer);
            }
            else
            {
                Debug.WriteLine("DataBuffer.GetArray MUTEX");
            }

            result = tmp;
            return entered;
        }

        /// <summary>
        /// Holt das erste Element aus dem Buffer
        /// </summary>
        /// <returns></returns>
        public bool Get(out T result)
        {
            // An empty buffer also returns true, with result left at default(T); only a failed
            // lock gives false.
            result = default(T);

            if (Monitor.TryEnter(this._Buffer, this.Timeout) == true)
            {
                if (this._Buffer.Count > 0)
                {
                    result = this._Buffer[0];
                    this._Buffer.RemoveAt(0);

                }
                Monitor.Exit(this._Buffer);
            }
            else
            {
                Debug.WriteLine("DataBuffer.Get MUTEX");
                return false;
            }

            return true;

        }

        /// <summary>
        /// Hinzufügen der Inhalte des übergebenen Array am Ende des Internen Arrays
        /// </summary>
        /// <param name="elements">zu übernehmenden Datenpaket</param>
        public bool AddRange(T[] elements)
        {
            if (Monitor.TryEnter(this._Buffer, this.Timeout) == true)
            {
                // A null array throws inside the lock and skips Monitor.Exit, so the lock stays
                // held.
                foreach (T data in elements)
                    this._Buffer.Add(data);

                Monitor.Exit(this._Buffer);
            }
            else
            {
                Debug.WriteLine("DataBuffer.AddRange MUTEX");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Hinzufügen der Inhalte des übergebenen Array am Ende des Internen Arrays
        /// </summary>
        /// <param name="elements">zu übernehmenden Datenpaket</param>
        /// <param name="count">Anzahl der zu übernehmenden Elemente</param>
        public bool AddRange(T[] elements, int count)
        {
            if (Monitor.TryEnter(this._Buffer, this.Timeout) == true)
            {
                // count must not exceed elements.Length, or this throws while the lock is held.
                for (int i = 0; i < count; i++)
                    this._Buffer.Add(elements[i]);

                Monitor.Exit(this._Buffer);
            }
            else
            {
                Debug.WriteLine("DataBuffer.AddRange MUTEX");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Entfernen der ersten n Elemente
        /// </summary>
        public bool Remove(int numberOfElements)
        {
            if (Monitor.TryEnter(this._Buffer, this.Timeout) == true)
            {
                // If fewer than numberOfElements are stored, nothing is removed, and the method
                // still returns true.
                if (this._Buffer.Count >= numberOfElements)
                    this._Buffer.RemoveRange(0, numberOfElements);

                Monitor.Exit(this._Buffer);
            }
            else
            {
                Debug.WriteLine("DataBuffer.Remove MUTEX");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Wait until there are only number bytes left to receive.
        /// </summary>
        /// <param name="timeout">the time to wait for the rest of the bytes in ms</param>
        /// <returns>true if the rest of bytes is received within timeout otherwise false</returns>
        public bool WaitForData(int numberOfBytes, int timeout)
        {
            bool to = false;
            // The timer callback runs on a pool thread and only sets the flag; the loop polls
            // Count every 1 ms until that happens.
            using (var timer = new Timer(state => to = true, null, timeout, System.Threading.Timeout.Infinite))
            {
                while (!to)
                {
                    // Succeeds as soon as at least numberOfBytes are buffered; a timeout of 0 can
                    // still pass if the data is already there.
                    if (Count >= numberOfBytes)
                        return true;
                    Thread.Sleep(1);
                }
            }
            return false;
        }

    }
}
