using System;

namespace TalnoNo
{
    /// <summary>
    /// Event arguments that carry a few loose values from the sender to the handler.
    /// </summary>
    public class GenericArgs : EventArgs
    {
        public int int01;
        public int int02;
        public int int03;
        public int int04;
        public int int05;
        public int int06;
        public string string01;
        public bool bool01;
    }
}
