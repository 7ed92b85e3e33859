/*
 * Wraps a delegate so that every event delivered through Trigger runs it, whatever the event name.
 */
using System;
using Ralsalia.JALRENIX.Helpers;

namespace Ralsalia.JALRENIX.Fx
{
    public class FxActivator : BaseFx
    {
        Action _action;
        public FxActivator(DemoContext context, Action action)
            : base(context)
        {
            _action = action;
            
        }

        public override void Trigger(string eventname)
        {
            _action();
        }
    }
}
