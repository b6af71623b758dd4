using System;

namespace Dratavo.Common
{
    /// <summary>
    /// Event data that carries one value.
    /// </summary>
    public class CEventArgs<T> : EventArgs
    {
        public CEventArgs(T value)
        {
            Value = value;
        }

        public T Value { get; private set; }
    }
}
