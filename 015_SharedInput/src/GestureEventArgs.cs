/*
 * Event-args class with no fields, so instances carry nothing beyond EventArgs.
 */
using Microsoft.Xna.Framework;
using System;

namespace Shared.Input
{
    public class GestureEventArgs : EventArgs
    {
        public GestureEventArgs()
            :base()
        {
        }

    }
}
