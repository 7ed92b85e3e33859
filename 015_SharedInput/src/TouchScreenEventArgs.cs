/*
 * Event-args class holding no data; its constructor only calls the base.
 */
using Microsoft.Xna.Framework;
using System;

namespace Shared.Input
{
    public class TouchScreenEventArgs : EventArgs
    {
        public TouchScreenEventArgs()
            : base()
        { 
        }


    }
}
