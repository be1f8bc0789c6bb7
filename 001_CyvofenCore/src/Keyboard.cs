/*
 * Keeps the set of keys currently held down. addKey records a key once, removeKey drops it,
 * KeyListContains queries it and Clear empties the set.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Input;

namespace Cyvofen.Core
{
    public class Keyboard
    {
        private List<Key> _KeyList = new List<Key>();

        public Keyboard()
        {
        }
        

        public void removeKey(Key key)
        {
            // The key-up line is written on every call, even for keys that were never added.
            // addKey logs only a newly added key, so auto-repeated key-downs log once.
            Debug.WriteLine("KeyUp "+key.ToString());
            if (_KeyList.Contains(key))
            {
                _KeyList.Remove(key);
            }
        }

        public void addKey(Key key)
        {
            if (!_KeyList.Contains(key))
            {
                Debug.WriteLine("KeyDown " + key.ToString());
                _KeyList.Add(key);
            }
        }

        public bool KeyListContains(Key e)
        {
            bool re = false;
            if (_KeyList.Contains(e))
                re = true;
            return re;
        }

        public void Clear()
        {
            _KeyList.Clear();
        }
    }
}
