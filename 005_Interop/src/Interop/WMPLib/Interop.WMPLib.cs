/*
 * Bridges COM connection-point events to .NET delegates for two event interfaces: one with a
 * single click callback, and one with drag-begin, drag-end and position-change callbacks. Each
 * sink helper implements the COM event interface and forwards each incoming call to the delegate
 * list stored for that callback. Each event provider wraps a connection point container. The first
 * handler added finds the connection point, creates a sink helper and advises it, storing the
 * returned cookie in the helper. Adds and removes lock the provider and count attached handlers;
 * when the count falls to zero, or on Dispose or finalization, the provider unadvises with the
 * cookie and drops the sink, so the next add reconnects.
 */
namespace Interop.WMPLib 
{
    using System.Linq;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ClassInterfaceType.None means no class interface is generated, so COM callers reach this
    /// object only through the event interface it implements.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    internal class IWMPButtonCtrlEvents_SinkHelper : IWMPButtonCtrlEvents 
    {
        
        /// <summary>
        /// Set by the provider's Connect through Advise and passed back to Unadvise to detach this
        /// sink; it stays 0 until advised.
        /// </summary>
        public int Cookie = 0;

        /// <summary>
        /// Holds the combined delegate list for click; null means no handler. The event accessors
        /// and the Set and Clear methods all write this one field.
        /// </summary>
        private IWMPButtonCtrlEvents_onclickEventHandler onclickHandler = null;

        /// <summary>
        /// Add and remove are lock-free: each pass builds a new list from the last value seen and
        /// swaps it in only if the field still holds that value. Example: thread A reads list L
        /// while thread B swaps in L+h2; A's exchange returns L+h2, which differs from L, so A
        /// retries and combines onto L+h2 instead of losing h2.
        /// </summary>
        public event IWMPButtonCtrlEvents_onclickEventHandler onclickDelegate {
            add {
                IWMPButtonCtrlEvents_onclickEventHandler current = onclickHandler;
                IWMPButtonCtrlEvents_onclickEventHandler previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref onclickHandler, ((IWMPButtonCtrlEvents_onclickEventHandler)(System.Delegate.Combine(previous, value))), previous);
                } while ((current != previous));
            }
            remove {
                IWMPButtonCtrlEvents_onclickEventHandler current = onclickHandler;
                IWMPButtonCtrlEvents_onclickEventHandler previous;
                do {
                    previous = current;
                    // Delegate.Remove takes out the last occurrence of value. If value is absent,
                    // the result equals the old list; removing the only handler yields null.
                    current = System.Threading.Interlocked.CompareExchange(ref onclickHandler, ((IWMPButtonCtrlEvents_onclickEventHandler)(System.Delegate.Remove(previous, value))), previous);
                } while ((current != previous));
            }
        }

        /// <summary>
        /// Called by the connection point when the control raises click; it runs each handler in
        /// subscription order and does nothing when none is attached.
        /// </summary>
        void IWMPButtonCtrlEvents.onclick()
        {
            if ((onclickHandler != null))
            {
                onclickHandler();
            }
        }

        /// <summary>
        /// Replaces the whole list rather than combining, so earlier subscriptions are dropped;
        /// passing null clears it.
        /// </summary>
        public void Set_onclickDelegate(IWMPButtonCtrlEvents_onclickEventHandler deleg)
        {
            this.onclickHandler = deleg;
        }

        /// <summary>
        /// Uses delegate equality, so a multicast list matches only a delegate with the same
        /// invocation list, and null matches when nothing is attached.
        /// </summary>
        public bool Is_onclickDelegate(IWMPButtonCtrlEvents_onclickEventHandler deleg)
        {
            if ((onclickHandler == deleg))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public void Clear_onclickDelegate()
        {
            this.onclickHandler = null;
        }
    }
    
    /// <summary>
    /// Implements the .NET event interface by attaching handlers to one lazily created sink;
    /// ConnectionPoint and EventSinkHelper are set together in Connect and cleared together in
    /// Disconnect.
    /// </summary>
    internal class IWMPButtonCtrlEvents_EventProvider : System.IDisposable, IWMPButtonCtrlEvents_Event 
    {
        
        private UCOMIConnectionPointContainer ConnectionPointContainer;

        private UCOMIConnectionPoint ConnectionPoint;

        private IWMPButtonCtrlEvents_SinkHelper EventSinkHelper;

        /// <summary>
        /// Completed adds minus removals that changed the sink; reset to 0 each time Connect makes
        /// a new connection.
        /// </summary>
        private int ConnectionCount;

        /// <summary>
        /// The argument must be castable to UCOMIConnectionPointContainer, or the cast throws
        /// InvalidCastException here.
        /// </summary>
        private IWMPButtonCtrlEvents_EventProvider(object CPContainer)
        {
            ConnectionPointContainer = ((UCOMIConnectionPointContainer)(CPContainer));
        }

        event IWMPButtonCtrlEvents_onclickEventHandler IWMPButtonCtrlEvents_Event.onclick {
            add {
                System.Threading.Monitor.Enter(this);
                try {
                    // Connect runs before subscribing so that EventSinkHelper exists. If Connect
                    // or the subscription throws, the catch skips the increment, so the count
                    // tracks only completed adds.
                    Connect();EventSinkHelper.onclickDelegate += value;
                    ConnectionCount = (ConnectionCount + 1);
                }
                catch {
                }
                // Exit follows an empty catch-all, so the lock is released whether or not the body
                // threw.
                System.Threading.Monitor.Exit(this);
            }
            remove {
                // With no sink there is nothing to remove, so the lock is never taken.
                if ((EventSinkHelper != null))
                {
                    System.Threading.Monitor.Enter(this);
                    try {
                        // Delegate.Remove leaves the list unchanged when value was never
                        // subscribed; such a removal leaves the count alone, so other handlers
                        // stay attached.
                        object[] before = EventSinkFields.Of(EventSinkHelper);
                        EventSinkHelper.onclickDelegate -= value;
                        // The before-and-after comparison decides whether this removal counts.
                        // CheckDisconnect may call Disconnect, which enters the monitor already
                        // held here; Monitor is reentrant, so that does not block.
                        if (!before.SequenceEqual(EventSinkFields.Of(EventSinkHelper))) CheckDisconnect();
                    }
                    catch {
                    }
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Detaches from the control first, then suppresses the finalizer because its work is
        /// already done.
        /// </summary>
        void System.IDisposable.Dispose()
        {
            Disconnect();ConnectionPointContainer = null;System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Runs only when Dispose was not called, and performs the same detach.
        /// </summary>
        ~IWMPButtonCtrlEvents_EventProvider()
        {
            Disconnect();ConnectionPointContainer = null;
        }

        /// <summary>
        /// Connects only when no connection point is held; later adds share the existing sink and
        /// cookie.
        /// </summary>
        private void Connect()
        {
            if ((ConnectionPoint == null))
            {
                ConnectionCount = 0;
                // Interface ID passed to FindConnectionPoint to select the connection point for
                // this event interface.
                System.Guid g = new System.Guid("BB17FFF7-1692-4555-918A-6AF7BFACEDD2");
                ConnectionPointContainer.FindConnectionPoint(ref g, out ConnectionPoint);
                EventSinkHelper = new IWMPButtonCtrlEvents_SinkHelper();
                // Advise registers the sink with the control and writes the cookie straight into
                // the helper's field.
                ConnectionPoint.Advise(EventSinkHelper, out EventSinkHelper.Cookie);
            }
        }

        private void Disconnect()
        {
            System.Threading.Monitor.Enter(this);
            try {
                // Unadvise needs the current sink's cookie. When no sink exists, only the fields
                // are reset.
                if ((EventSinkHelper != null))
                {
                    ConnectionPoint.Unadvise(EventSinkHelper.Cookie);
                }
                // Clearing both fields makes the next add go through Connect again and get a fresh
                // sink and cookie.
                ConnectionPoint = null;
                EventSinkHelper = null;
            }
            catch {
            }
            System.Threading.Monitor.Exit(this);
        }

        /// <summary>
        /// Example: two adds give a count of 2. The first counted removal leaves 1 and the sink
        /// stays connected; the second reaches 0 and disconnects. The &lt;= check also covers a
        /// count already at or below zero.
        /// </summary>
        private void CheckDisconnect()
        {
            ConnectionCount = (ConnectionCount - 1);
            if ((ConnectionCount <= 0))
            {
                Disconnect();
            }
        }
    }
    
    /// <summary>
    /// Same pattern as the button sink, with three independent delegate fields (one per callback)
    /// and one cookie for the single connection.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    internal class IWMPCustomSliderCtrlEvents_SinkHelper : IWMPCustomSliderCtrlEvents 
    {
        
        public int Cookie = 0;

        private IWMPCustomSliderCtrlEvents_ondragbeginEventHandler ondragbeginHandler = null;

        private IWMPCustomSliderCtrlEvents_ondragendEventHandler ondragendHandler = null;

        private IWMPCustomSliderCtrlEvents_onpositionchangeEventHandler onpositionchangeHandler = null;

        /// <summary>
        /// Each of the three events uses the compare-and-swap loop described on the button sink and
        /// touches only its own field.
        /// </summary>
        public event IWMPCustomSliderCtrlEvents_ondragbeginEventHandler ondragbeginDelegate {
            add {
                IWMPCustomSliderCtrlEvents_ondragbeginEventHandler current = ondragbeginHandler;
                IWMPCustomSliderCtrlEvents_ondragbeginEventHandler previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref ondragbeginHandler, ((IWMPCustomSliderCtrlEvents_ondragbeginEventHandler)(System.Delegate.Combine(previous, value))), previous);
                } while ((current != previous));
            }
            remove {
                IWMPCustomSliderCtrlEvents_ondragbeginEventHandler current = ondragbeginHandler;
                IWMPCustomSliderCtrlEvents_ondragbeginEventHandler previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref ondragbeginHandler, ((IWMPCustomSliderCtrlEvents_ondragbeginEventHandler)(System.Delegate.Remove(previous, value))), previous);
                } while ((current != previous));
            }
        }

        public event IWMPCustomSliderCtrlEvents_ondragendEventHandler ondragendDelegate {
            add {
                IWMPCustomSliderCtrlEvents_ondragendEventHandler current = ondragendHandler;
                IWMPCustomSliderCtrlEvents_ondragendEventHandler previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref ondragendHandler, ((IWMPCustomSliderCtrlEvents_ondragendEventHandler)(System.Delegate.Combine(previous, value))), previous);
                } while ((current != previous));
            }
            remove {
                IWMPCustomSliderCtrlEvents_ondragendEventHandler current = ondragendHandler;
                IWMPCustomSliderCtrlEvents_ondragendEventHandler previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref ondragendHandler, ((IWMPCustomSliderCtrlEvents_ondragendEventHandler)(System.Delegate.Remove(previous, value))), previous);
                } while ((current != previous));
            }
        }

        public event IWMPCustomSliderCtrlEvents_onpositionchangeEventHandler onpositionchangeDelegate {
            add {
                IWMPCustomSliderCtrlEvents_onpositionchangeEventHandler current = onpositionchangeHandler;
                IWMPCustomSliderCtrlEvents_onpositionchangeEventHandler previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref onpositionchangeHandler, ((IWMPCustomSliderCtrlEvents_onpositionchangeEventHandler)(System.Delegate.Combine(previous, value))), previous);
                } while ((current != previous));
            }
            remove {
                IWMPCustomSliderCtrlEvents_onpositionchangeEventHandler current = onpositionchangeHandler;
                IWMPCustomSliderCtrlEvents_onpositionchangeEventHandler previous;
                do {
                    previous = current;
                    current = System.Threading.Interlocked.CompareExchange(ref onpositionchangeHandler, ((IWMPCustomSliderCtrlEvents_onpositionchangeEventHandler)(System.Delegate.Remove(previous, value))), previous);
                } while ((current != previous));
            }
        }

        /// <summary>
        /// Each callback checks and runs only its own list, so a handler on one event is never
        /// called for another.
        /// </summary>
        void IWMPCustomSliderCtrlEvents.ondragbegin()
        {
            if ((ondragbeginHandler != null))
            {
                ondragbeginHandler();
            }
        }

        void IWMPCustomSliderCtrlEvents.ondragend()
        {
            if ((ondragendHandler != null))
            {
                ondragendHandler();
            }
        }

        void IWMPCustomSliderCtrlEvents.onpositionchange()
        {
            if ((onpositionchangeHandler != null))
            {
                onpositionchangeHandler();
            }
        }

        /// <summary>
        /// Set, Is and Clear act on one callback's field and leave the other two untouched.
        /// </summary>
        public void Set_ondragbeginDelegate(IWMPCustomSliderCtrlEvents_ondragbeginEventHandler deleg)
        {
            this.ondragbeginHandler = deleg;
        }

        public bool Is_ondragbeginDelegate(IWMPCustomSliderCtrlEvents_ondragbeginEventHandler deleg)
        {
            if ((ondragbeginHandler == deleg))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public void Clear_ondragbeginDelegate()
        {
            this.ondragbeginHandler = null;
        }

        public void Set_ondragendDelegate(IWMPCustomSliderCtrlEvents_ondragendEventHandler deleg)
        {
            this.ondragendHandler = deleg;
        }

        public bool Is_ondragendDelegate(IWMPCustomSliderCtrlEvents_ondragendEventHandler deleg)
        {
            if ((ondragendHandler == deleg))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public void Clear_ondragendDelegate()
        {
            this.ondragendHandler = null;
        }

        public void Set_onpositionchangeDelegate(IWMPCustomSliderCtrlEvents_onpositionchangeEventHandler deleg)
        {
            this.onpositionchangeHandler = deleg;
        }

        public bool Is_onpositionchangeDelegate(IWMPCustomSliderCtrlEvents_onpositionchangeEventHandler deleg)
        {
            if ((onpositionchangeHandler == deleg))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public void Clear_onpositionchangeDelegate()
        {
            this.onpositionchangeHandler = null;
        }
    }
    
    /// <summary>
    /// One connection and one ConnectionCount serve all three events, so the count is the total of
    /// handlers across them.
    /// </summary>
    internal class IWMPCustomSliderCtrlEvents_EventProvider : System.IDisposable, IWMPCustomSliderCtrlEvents_Event 
    {
        
        private UCOMIConnectionPointContainer ConnectionPointContainer;

        private UCOMIConnectionPoint ConnectionPoint;

        private IWMPCustomSliderCtrlEvents_SinkHelper EventSinkHelper;

        private int ConnectionCount;

        private IWMPCustomSliderCtrlEvents_EventProvider(object CPContainer)
        {
            ConnectionPointContainer = ((UCOMIConnectionPointContainer)(CPContainer));
        }

        /// <summary>
        /// Example: one drag-begin handler and one drag-end handler give a count of 2. Removing the
        /// drag-end handler brings it to 1, and the connection stays for the drag-begin handler.
        /// </summary>
        event IWMPCustomSliderCtrlEvents_ondragbeginEventHandler IWMPCustomSliderCtrlEvents_Event.ondragbegin {
            add {
                System.Threading.Monitor.Enter(this);
                try {
                    Connect();EventSinkHelper.ondragbeginDelegate += value;
                    ConnectionCount = (ConnectionCount + 1);
                }
                catch {
                }
                System.Threading.Monitor.Exit(this);
            }
            remove {
                if ((EventSinkHelper != null))
                {
                    System.Threading.Monitor.Enter(this);
                    try {
                        // As with the button provider, an unmatched removal leaves the shared
                        // count alone.
                        object[] before = EventSinkFields.Of(EventSinkHelper);
                        EventSinkHelper.ondragbeginDelegate -= value;
                        if (!before.SequenceEqual(EventSinkFields.Of(EventSinkHelper))) CheckDisconnect();
                    }
                    catch {
                    }
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        event IWMPCustomSliderCtrlEvents_ondragendEventHandler IWMPCustomSliderCtrlEvents_Event.ondragend {
            add {
                System.Threading.Monitor.Enter(this);
                try {
                    Connect();EventSinkHelper.ondragendDelegate += value;
                    ConnectionCount = (ConnectionCount + 1);
                }
                catch {
                }
                System.Threading.Monitor.Exit(this);
            }
            remove {
                if ((EventSinkHelper != null))
                {
                    System.Threading.Monitor.Enter(this);
                    try {
                        // Both snapshots are taken under the provider lock, so no other add or
                        // remove through this provider can change the sink between them.
                        object[] before = EventSinkFields.Of(EventSinkHelper);
                        EventSinkHelper.ondragendDelegate -= value;
                        if (!before.SequenceEqual(EventSinkFields.Of(EventSinkHelper))) CheckDisconnect();
                    }
                    catch {
                    }
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        event IWMPCustomSliderCtrlEvents_onpositionchangeEventHandler IWMPCustomSliderCtrlEvents_Event.onpositionchange {
            add {
                System.Threading.Monitor.Enter(this);
                try {
                    // A first add on any of the three events creates the shared connection; later
                    // adds on any event reuse it.
                    Connect();EventSinkHelper.onpositionchangeDelegate += value;
                    ConnectionCount = (ConnectionCount + 1);
                }
                catch {
                }
                System.Threading.Monitor.Exit(this);
            }
            remove {
                if ((EventSinkHelper != null))
                {
                    System.Threading.Monitor.Enter(this);
                    try {
                        object[] before = EventSinkFields.Of(EventSinkHelper);
                        EventSinkHelper.onpositionchangeDelegate -= value;
                        if (!before.SequenceEqual(EventSinkFields.Of(EventSinkHelper))) CheckDisconnect();
                    }
                    catch {
                    }
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Detaches the single connection, and with it the handlers of all three events, at once.
        /// </summary>
        void System.IDisposable.Dispose()
        {
            Disconnect();ConnectionPointContainer = null;System.GC.SuppressFinalize(this);
        }

        ~IWMPCustomSliderCtrlEvents_EventProvider()
        {
            Disconnect();ConnectionPointContainer = null;
        }

        private void Connect()
        {
            if ((ConnectionPoint == null))
            {
                ConnectionCount = 0;
                // A different interface ID from the button provider's, selecting this event
                // interface's connection point.
                System.Guid g = new System.Guid("95F45AA4-ED0A-11D2-BA67-0000F80855E6");
                ConnectionPointContainer.FindConnectionPoint(ref g, out ConnectionPoint);
                EventSinkHelper = new IWMPCustomSliderCtrlEvents_SinkHelper();
                ConnectionPoint.Advise(EventSinkHelper, out EventSinkHelper.Cookie);
            }
        }

        /// <summary>
        /// Takes the same monitor as the event accessors, so a detach cannot interleave with an add
        /// or remove on this provider.
        /// </summary>
        private void Disconnect()
        {
            System.Threading.Monitor.Enter(this);
            try {
                if ((EventSinkHelper != null))
                {
                    ConnectionPoint.Unadvise(EventSinkHelper.Cookie);
                }
                ConnectionPoint = null;
                EventSinkHelper = null;
            }
            catch {
            }
            System.Threading.Monitor.Exit(this);
        }

        /// <summary>
        /// Shared decrement for all three event removes; reaching zero from any of them detaches
        /// the sink for every event.
        /// </summary>
        private void CheckDisconnect()
        {
            ConnectionCount = (ConnectionCount - 1);
            if ((ConnectionCount <= 0))
            {
                Disconnect();
            }
        }
    }
}
