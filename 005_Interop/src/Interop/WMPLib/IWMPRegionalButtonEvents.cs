/*
 * Bridges a COM connection point's regional-button callbacks (blur, focus, click, mouse and key
 * notifications) to .NET delegates. The provider wraps an object cast to
 * UCOMIConnectionPointContainer. The first handler added through any of its twelve explicitly
 * implemented events finds the connection point, creates one sink helper and registers it with
 * Advise, which stores the cookie on the helper. Later adds only combine the handler into the
 * helper's matching delegate field and raise one count shared by all events. Removals that change
 * the helper lower that count; at zero the sink is unadvised and dropped, and the next add starts
 * a fresh connection.
 */
namespace Interop.WMPLib
{
    using System;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    
    /// <summary>Sink helper is a sink implementation that can be used in distributed event handling scenarios. Sink objects are passed to the Advise method to register the sink for events. </summary>
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    internal class IWMPRegionalButtonEvents_SinkHelper : IWMPRegionalButtonEvents
    {
        /// <summary>
        /// Filled by Advise's out parameter in Connect and handed back to Unadvise in Disconnect.
        /// It stays 0 until Advise succeeds, and each new helper made by Connect starts again at 0.
        /// </summary>
        public int Cookie = 0;
        
        /// <summary>
        /// Each of the twelve events holds the handlers for one callback, and the interface methods
        /// below invoke them. Outside this class they accept only += and -=, which is how the
        /// provider adds and removes handlers; the Set, Is and Clear members below give direct
        /// assignment and comparison instead.
        /// </summary>
        public event IWMPRegionalButtonEvents_onblurEventHandler onblurDelegate;
        
        public event IWMPRegionalButtonEvents_onfocusEventHandler onfocusDelegate;
        
        public event IWMPRegionalButtonEvents_onclickEventHandler onclickDelegate;
        
        public event IWMPRegionalButtonEvents_ondblclickEventHandler ondblclickDelegate;
        
        public event IWMPRegionalButtonEvents_onmousedownEventHandler onmousedownDelegate;
        
        public event IWMPRegionalButtonEvents_onmouseupEventHandler onmouseupDelegate;
        
        public event IWMPRegionalButtonEvents_onmousemoveEventHandler onmousemoveDelegate;
        
        public event IWMPRegionalButtonEvents_onmouseoverEventHandler onmouseoverDelegate;
        
        public event IWMPRegionalButtonEvents_onmouseoutEventHandler onmouseoutDelegate;
        
        public event IWMPRegionalButtonEvents_onkeypressEventHandler onkeypressDelegate;
        
        public event IWMPRegionalButtonEvents_onkeydownEventHandler onkeydownDelegate;
        
        public event IWMPRegionalButtonEvents_onkeyupEventHandler onkeyupDelegate;
        
        /// <summary>
        /// Called by the COM source through the sink interface. The null check covers a callback
        /// with no attached handler, since invoking a null delegate throws NullReferenceException;
        /// any exception a handler throws propagates out of this method.
        /// </summary>
        void IWMPRegionalButtonEvents.onblur()
        {
            if ((this.onblurDelegate != null))
            {
                this.onblurDelegate();
            }
        }
        
        void IWMPRegionalButtonEvents.onfocus()
        {
            if ((this.onfocusDelegate != null))
            {
                this.onfocusDelegate();
            }
        }
        
        /// <summary>
        /// When several handlers were combined into onclickDelegate, they run in the order they
        /// were added, and an exception from one stops the ones after it.
        /// </summary>
        void IWMPRegionalButtonEvents.onclick()
        {
            if ((this.onclickDelegate != null))
            {
                this.onclickDelegate();
            }
        }
        
        void IWMPRegionalButtonEvents.ondblclick()
        {
            if ((this.ondblclickDelegate != null))
            {
                this.ondblclickDelegate();
            }
        }
        
        void IWMPRegionalButtonEvents.onmousedown()
        {
            if ((this.onmousedownDelegate != null))
            {
                this.onmousedownDelegate();
            }
        }
        
        void IWMPRegionalButtonEvents.onmouseup()
        {
            if ((this.onmouseupDelegate != null))
            {
                this.onmouseupDelegate();
            }
        }
        
        /// <summary>
        /// No arguments are passed to any handler, so a handler learns only that this callback
        /// fired, not where the pointer is.
        /// </summary>
        void IWMPRegionalButtonEvents.onmousemove()
        {
            if ((this.onmousemoveDelegate != null))
            {
                this.onmousemoveDelegate();
            }
        }
        
        void IWMPRegionalButtonEvents.onmouseover()
        {
            if ((this.onmouseoverDelegate != null))
            {
                this.onmouseoverDelegate();
            }
        }
        
        void IWMPRegionalButtonEvents.onmouseout()
        {
            if ((this.onmouseoutDelegate != null))
            {
                this.onmouseoutDelegate();
            }
        }
        
        void IWMPRegionalButtonEvents.onkeypress()
        {
            if ((this.onkeypressDelegate != null))
            {
                this.onkeypressDelegate();
            }
        }
        
        void IWMPRegionalButtonEvents.onkeydown()
        {
            if ((this.onkeydownDelegate != null))
            {
                this.onkeydownDelegate();
            }
        }
        
        void IWMPRegionalButtonEvents.onkeyup()
        {
            if ((this.onkeyupDelegate != null))
            {
                this.onkeyupDelegate();
            }
        }
        
        /// <summary>
        /// Replaces every handler in onblurDelegate with deleg instead of combining it, so handlers
        /// added earlier through the provider's += are dropped. Passing null has the same effect as
        /// Clear_onblurDelegate.
        /// </summary>
        public void Set_onblurDelegate(IWMPRegionalButtonEvents_onblurEventHandler deleg)
        {
            this.onblurDelegate = deleg;
        }
        
        /// <summary>
        /// Delegate equality compares whole invocation lists. The result is true only when the
        /// field holds exactly deleg, and also when both are null; a field holding deleg plus
        /// another handler gives false.
        /// </summary>
        public bool Is_onblurDelegate(IWMPRegionalButtonEvents_onblurEventHandler deleg)
        {
            return (this.onblurDelegate == deleg);
        }
        
        /// <summary>
        /// Drops all handlers for this callback. The provider's ConnectionCount is not changed
        /// here, because it counts only adds and removals made through the provider's events.
        /// </summary>
        public void Clear_onblurDelegate()
        {
            this.onblurDelegate = null;
        }
        
        public void Set_onfocusDelegate(IWMPRegionalButtonEvents_onfocusEventHandler deleg)
        {
            this.onfocusDelegate = deleg;
        }
        
        public bool Is_onfocusDelegate(IWMPRegionalButtonEvents_onfocusEventHandler deleg)
        {
            return (this.onfocusDelegate == deleg);
        }
        
        public void Clear_onfocusDelegate()
        {
            this.onfocusDelegate = null;
        }
        
        public void Set_onclickDelegate(IWMPRegionalButtonEvents_onclickEventHandler deleg)
        {
            this.onclickDelegate = deleg;
        }
        
        public bool Is_onclickDelegate(IWMPRegionalButtonEvents_onclickEventHandler deleg)
        {
            return (this.onclickDelegate == deleg);
        }
        
        public void Clear_onclickDelegate()
        {
            this.onclickDelegate = null;
        }
        
        public void Set_ondblclickDelegate(IWMPRegionalButtonEvents_ondblclickEventHandler deleg)
        {
            this.ondblclickDelegate = deleg;
        }
        
        public bool Is_ondblclickDelegate(IWMPRegionalButtonEvents_ondblclickEventHandler deleg)
        {
            return (this.ondblclickDelegate == deleg);
        }
        
        public void Clear_ondblclickDelegate()
        {
            this.ondblclickDelegate = null;
        }
        
        public void Set_onmousedownDelegate(IWMPRegionalButtonEvents_onmousedownEventHandler deleg)
        {
            this.onmousedownDelegate = deleg;
        }
        
        public bool Is_onmousedownDelegate(IWMPRegionalButtonEvents_onmousedownEventHandler deleg)
        {
            return (this.onmousedownDelegate == deleg);
        }
        
        public void Clear_onmousedownDelegate()
        {
            this.onmousedownDelegate = null;
        }
        
        public void Set_onmouseupDelegate(IWMPRegionalButtonEvents_onmouseupEventHandler deleg)
        {
            this.onmouseupDelegate = deleg;
        }
        
        public bool Is_onmouseupDelegate(IWMPRegionalButtonEvents_onmouseupEventHandler deleg)
        {
            return (this.onmouseupDelegate == deleg);
        }
        
        public void Clear_onmouseupDelegate()
        {
            this.onmouseupDelegate = null;
        }
        
        public void Set_onmousemoveDelegate(IWMPRegionalButtonEvents_onmousemoveEventHandler deleg)
        {
            this.onmousemoveDelegate = deleg;
        }
        
        public bool Is_onmousemoveDelegate(IWMPRegionalButtonEvents_onmousemoveEventHandler deleg)
        {
            return (this.onmousemoveDelegate == deleg);
        }
        
        public void Clear_onmousemoveDelegate()
        {
            this.onmousemoveDelegate = null;
        }
        
        public void Set_onmouseoverDelegate(IWMPRegionalButtonEvents_onmouseoverEventHandler deleg)
        {
            this.onmouseoverDelegate = deleg;
        }
        
        public bool Is_onmouseoverDelegate(IWMPRegionalButtonEvents_onmouseoverEventHandler deleg)
        {
            return (this.onmouseoverDelegate == deleg);
        }
        
        public void Clear_onmouseoverDelegate()
        {
            this.onmouseoverDelegate = null;
        }
        
        public void Set_onmouseoutDelegate(IWMPRegionalButtonEvents_onmouseoutEventHandler deleg)
        {
            this.onmouseoutDelegate = deleg;
        }
        
        public bool Is_onmouseoutDelegate(IWMPRegionalButtonEvents_onmouseoutEventHandler deleg)
        {
            return (this.onmouseoutDelegate == deleg);
        }
        
        public void Clear_onmouseoutDelegate()
        {
            this.onmouseoutDelegate = null;
        }
        
        public void Set_onkeypressDelegate(IWMPRegionalButtonEvents_onkeypressEventHandler deleg)
        {
            this.onkeypressDelegate = deleg;
        }
        
        public bool Is_onkeypressDelegate(IWMPRegionalButtonEvents_onkeypressEventHandler deleg)
        {
            return (this.onkeypressDelegate == deleg);
        }
        
        public void Clear_onkeypressDelegate()
        {
            this.onkeypressDelegate = null;
        }
        
        public void Set_onkeydownDelegate(IWMPRegionalButtonEvents_onkeydownEventHandler deleg)
        {
            this.onkeydownDelegate = deleg;
        }
        
        public bool Is_onkeydownDelegate(IWMPRegionalButtonEvents_onkeydownEventHandler deleg)
        {
            return (this.onkeydownDelegate == deleg);
        }
        
        public void Clear_onkeydownDelegate()
        {
            this.onkeydownDelegate = null;
        }
        
        public void Set_onkeyupDelegate(IWMPRegionalButtonEvents_onkeyupEventHandler deleg)
        {
            this.onkeyupDelegate = deleg;
        }
        
        public bool Is_onkeyupDelegate(IWMPRegionalButtonEvents_onkeyupEventHandler deleg)
        {
            return (this.onkeyupDelegate == deleg);
        }
        
        /// <summary>
        /// As with the other Clear members, the sink stays advised afterwards; only the provider's
        /// Disconnect unregisters it from the connection point.
        /// </summary>
        public void Clear_onkeyupDelegate()
        {
            this.onkeyupDelegate = null;
        }
    }
    
    /// <summary>
    /// Implements the delegate-style event interface on top of one connection point and one sink
    /// helper. Every add, every remove that finds a helper, and Disconnect take Monitor on this
    /// instance, so Connect's check-then-create, the delegate update and the count change happen as
    /// one step for each call.
    /// </summary>
    internal class IWMPRegionalButtonEvents_EventProvider : IWMPRegionalButtonEvents_Event, IDisposable 
    {
        
        // Connection point container object for IConnectionPoint processing
        private System.Runtime.InteropServices.UCOMIConnectionPointContainer ConnectionPointContainer;
        
        // IConnectionPoint for IWMPRegionalButtonEvents
        private System.Runtime.InteropServices.UCOMIConnectionPoint ConnectionPoint;
        
        // Sink helper instance
        private IWMPRegionalButtonEvents_SinkHelper EventSinkHelper;
        
        // Number of subscribed handlers.
        private int ConnectionCount;
        
        /// <summary>
        /// Only stores the container; nothing is found or advised until the first handler is added.
        /// The cast runs here, so an object that doesn't support the container interface fails at
        /// construction with InvalidCastException rather than at first subscription.
        /// </summary>
        private IWMPRegionalButtonEvents_EventProvider(object CPContainer)
        {
            this.ConnectionPointContainer = ((System.Runtime.InteropServices.UCOMIConnectionPointContainer)(CPContainer));
        }
        
        /// <summary>
        /// The twelve event implementations that follow share the same add and remove steps, and
        /// each touches only its own delegate field on the shared helper.
        /// </summary>
        event IWMPRegionalButtonEvents_onblurEventHandler IWMPRegionalButtonEvents_Event.onblur
        {
            add
            {
                // Holds the lock so that another add or remove can't run between Connect's null
                // check and the count update. Exceptions from Connect, FindConnectionPoint or
                // Advise are caught and discarded, so a failed subscription returns quietly
                // without the handler and without raising the count.
                System.Threading.Monitor.Enter(this);
                try
                {
                    // Connect does work only while ConnectionPoint is null, that is for the first
                    // handler after construction or after a full disconnect, and it resets
                    // ConnectionCount to 0 at that point.
                    this.Connect();
                    EventSinkHelper.onblurDelegate += value;
                    // One count covers all events: adding a handler to onblur and then one to
                    // onclick gives 2. A null value leaves onblurDelegate unchanged but still adds
                    // one.
                    ConnectionCount++;
                }
                catch 
                {
                }
                // Reached on both paths, because the catch above absorbs every exception from the
                // try block.
                System.Threading.Monitor.Exit(this);
            }
            remove
            {
                // With no helper there is no connection and nothing to remove, so the call returns
                // without taking the lock; this also covers removals after Dispose.
                if ((this.EventSinkHelper != null))
                {
                    System.Threading.Monitor.Enter(this);
                    try
                    {
                        // A removal that changed no handler leaves the shared count alone.
                        object[] before = EventSinkFields.Of(EventSinkHelper);
                        EventSinkHelper.onblurDelegate -= value;
                        // Example: handler A on onblur and handler B on onclick give
                        // ConnectionCount 2. Removing A lowers it to 1 and the sink stays advised;
                        // removing B lowers it to 0 and Disconnect unadvises. Removing A again
                        // then finds EventSinkHelper null and does nothing.
                        if (!before.SequenceEqual(EventSinkFields.Of(EventSinkHelper))) this.CheckDisconnect();
                    }
                    catch 
                    {
                    }
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        event IWMPRegionalButtonEvents_onfocusEventHandler IWMPRegionalButtonEvents_Event.onfocus
        {
            add
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    this.Connect();
                    EventSinkHelper.onfocusDelegate += value;
                    ConnectionCount++;
                }
                catch 
                {
                }
                System.Threading.Monitor.Exit(this);
            }
            remove
            {
                if ((this.EventSinkHelper != null))
                {
                    System.Threading.Monitor.Enter(this);
                    try
                    {
                        // The snapshot is taken before -= under the same lock and from the same
                        // helper. SequenceEqual then compares the two arrays element by element
                        // using default equality.
                        object[] before = EventSinkFields.Of(EventSinkHelper);
                        EventSinkHelper.onfocusDelegate -= value;
                        if (!before.SequenceEqual(EventSinkFields.Of(EventSinkHelper))) this.CheckDisconnect();
                    }
                    catch 
                    {
                    }
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        event IWMPRegionalButtonEvents_onclickEventHandler IWMPRegionalButtonEvents_Event.onclick
        {
            add
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    this.Connect();
                    EventSinkHelper.onclickDelegate += value;
                    ConnectionCount++;
                }
                catch 
                {
                }
                System.Threading.Monitor.Exit(this);
            }
            remove
            {
                if ((this.EventSinkHelper != null))
                {
                    System.Threading.Monitor.Enter(this);
                    try
                    {
                        object[] before = EventSinkFields.Of(EventSinkHelper);
                        // Delegate subtraction removes only the last occurrence of value, so a
                        // handler added twice needs two removals before it is gone from
                        // onclickDelegate.
                        EventSinkHelper.onclickDelegate -= value;
                        if (!before.SequenceEqual(EventSinkFields.Of(EventSinkHelper))) this.CheckDisconnect();
                    }
                    catch 
                    {
                    }
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        event IWMPRegionalButtonEvents_ondblclickEventHandler IWMPRegionalButtonEvents_Event.ondblclick
        {
            add
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    this.Connect();
                    EventSinkHelper.ondblclickDelegate += value;
                    ConnectionCount++;
                }
                catch 
                {
                }
                System.Threading.Monitor.Exit(this);
            }
            remove
            {
                if ((this.EventSinkHelper != null))
                {
                    System.Threading.Monitor.Enter(this);
                    try
                    {
                        object[] before = EventSinkFields.Of(EventSinkHelper);
                        EventSinkHelper.ondblclickDelegate -= value;
                        if (!before.SequenceEqual(EventSinkFields.Of(EventSinkHelper))) this.CheckDisconnect();
                    }
                    catch 
                    {
                    }
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        event IWMPRegionalButtonEvents_onmousedownEventHandler IWMPRegionalButtonEvents_Event.onmousedown
        {
            add
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    this.Connect();
                    EventSinkHelper.onmousedownDelegate += value;
                    ConnectionCount++;
                }
                catch 
                {
                }
                System.Threading.Monitor.Exit(this);
            }
            remove
            {
                if ((this.EventSinkHelper != null))
                {
                    System.Threading.Monitor.Enter(this);
                    try
                    {
                        object[] before = EventSinkFields.Of(EventSinkHelper);
                        EventSinkHelper.onmousedownDelegate -= value;
                        if (!before.SequenceEqual(EventSinkFields.Of(EventSinkHelper))) this.CheckDisconnect();
                    }
                    catch 
                    {
                    }
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        event IWMPRegionalButtonEvents_onmouseupEventHandler IWMPRegionalButtonEvents_Event.onmouseup
        {
            add
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    this.Connect();
                    EventSinkHelper.onmouseupDelegate += value;
                    ConnectionCount++;
                }
                catch 
                {
                }
                System.Threading.Monitor.Exit(this);
            }
            remove
            {
                if ((this.EventSinkHelper != null))
                {
                    System.Threading.Monitor.Enter(this);
                    try
                    {
                        object[] before = EventSinkFields.Of(EventSinkHelper);
                        EventSinkHelper.onmouseupDelegate -= value;
                        if (!before.SequenceEqual(EventSinkFields.Of(EventSinkHelper))) this.CheckDisconnect();
                    }
                    catch 
                    {
                    }
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        event IWMPRegionalButtonEvents_onmousemoveEventHandler IWMPRegionalButtonEvents_Event.onmousemove
        {
            add
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    this.Connect();
                    // A handler on any one event keeps the whole sink advised, so the COM source
                    // keeps calling every helper method. Callbacks with no handler are skipped by
                    // the helper's null checks.
                    EventSinkHelper.onmousemoveDelegate += value;
                    ConnectionCount++;
                }
                catch 
                {
                }
                System.Threading.Monitor.Exit(this);
            }
            remove
            {
                if ((this.EventSinkHelper != null))
                {
                    System.Threading.Monitor.Enter(this);
                    try
                    {
                        object[] before = EventSinkFields.Of(EventSinkHelper);
                        EventSinkHelper.onmousemoveDelegate -= value;
                        if (!before.SequenceEqual(EventSinkFields.Of(EventSinkHelper))) this.CheckDisconnect();
                    }
                    catch 
                    {
                    }
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        event IWMPRegionalButtonEvents_onmouseoverEventHandler IWMPRegionalButtonEvents_Event.onmouseover
        {
            add
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    this.Connect();
                    EventSinkHelper.onmouseoverDelegate += value;
                    ConnectionCount++;
                }
                catch 
                {
                }
                System.Threading.Monitor.Exit(this);
            }
            remove
            {
                if ((this.EventSinkHelper != null))
                {
                    System.Threading.Monitor.Enter(this);
                    try
                    {
                        object[] before = EventSinkFields.Of(EventSinkHelper);
                        EventSinkHelper.onmouseoverDelegate -= value;
                        if (!before.SequenceEqual(EventSinkFields.Of(EventSinkHelper))) this.CheckDisconnect();
                    }
                    catch 
                    {
                    }
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        event IWMPRegionalButtonEvents_onmouseoutEventHandler IWMPRegionalButtonEvents_Event.onmouseout
        {
            add
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    this.Connect();
                    EventSinkHelper.onmouseoutDelegate += value;
                    ConnectionCount++;
                }
                catch 
                {
                }
                System.Threading.Monitor.Exit(this);
            }
            remove
            {
                if ((this.EventSinkHelper != null))
                {
                    System.Threading.Monitor.Enter(this);
                    try
                    {
                        object[] before = EventSinkFields.Of(EventSinkHelper);
                        EventSinkHelper.onmouseoutDelegate -= value;
                        if (!before.SequenceEqual(EventSinkFields.Of(EventSinkHelper))) this.CheckDisconnect();
                    }
                    catch 
                    {
                    }
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        event IWMPRegionalButtonEvents_onkeypressEventHandler IWMPRegionalButtonEvents_Event.onkeypress
        {
            add
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    this.Connect();
                    EventSinkHelper.onkeypressDelegate += value;
                    ConnectionCount++;
                }
                catch 
                {
                }
                System.Threading.Monitor.Exit(this);
            }
            remove
            {
                if ((this.EventSinkHelper != null))
                {
                    System.Threading.Monitor.Enter(this);
                    try
                    {
                        object[] before = EventSinkFields.Of(EventSinkHelper);
                        EventSinkHelper.onkeypressDelegate -= value;
                        if (!before.SequenceEqual(EventSinkFields.Of(EventSinkHelper))) this.CheckDisconnect();
                    }
                    catch 
                    {
                    }
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        event IWMPRegionalButtonEvents_onkeydownEventHandler IWMPRegionalButtonEvents_Event.onkeydown
        {
            add
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    this.Connect();
                    EventSinkHelper.onkeydownDelegate += value;
                    ConnectionCount++;
                }
                catch 
                {
                }
                System.Threading.Monitor.Exit(this);
            }
            remove
            {
                if ((this.EventSinkHelper != null))
                {
                    System.Threading.Monitor.Enter(this);
                    try
                    {
                        object[] before = EventSinkFields.Of(EventSinkHelper);
                        EventSinkHelper.onkeydownDelegate -= value;
                        if (!before.SequenceEqual(EventSinkFields.Of(EventSinkHelper))) this.CheckDisconnect();
                    }
                    catch 
                    {
                    }
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        event IWMPRegionalButtonEvents_onkeyupEventHandler IWMPRegionalButtonEvents_Event.onkeyup
        {
            add
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    this.Connect();
                    EventSinkHelper.onkeyupDelegate += value;
                    ConnectionCount++;
                }
                catch 
                {
                }
                System.Threading.Monitor.Exit(this);
            }
            remove
            {
                if ((this.EventSinkHelper != null))
                {
                    System.Threading.Monitor.Enter(this);
                    try
                    {
                        object[] before = EventSinkFields.Of(EventSinkHelper);
                        EventSinkHelper.onkeyupDelegate -= value;
                        if (!before.SequenceEqual(EventSinkFields.Of(EventSinkHelper))) this.CheckDisconnect();
                    }
                    catch 
                    {
                    }
                    System.Threading.Monitor.Exit(this);
                }
            }
        }
        
        /// <summary>
        /// Unregisters the sink and drops the container reference; GC.SuppressFinalize then keeps
        /// the finalizer from running Disconnect a second time. Afterwards removes do nothing
        /// because EventSinkHelper is null. A new add calls Connect against a null container, and
        /// add's catch swallows the resulting exception.
        /// </summary>
        void System.IDisposable.Dispose()
        {
            this.Disconnect();
            this.ConnectionPointContainer = null;
			GC.SuppressFinalize(this);
        }
        
        /// <summary>
        /// Runs only when Dispose wasn't called, and performs the same unregistration on the
        /// finalizer thread. Disconnect catches its own exceptions, so a failing Unadvise doesn't
        /// escape the finalizer.
        /// </summary>
        ~IWMPRegionalButtonEvents_EventProvider()
        {
            this.Disconnect();
            this.ConnectionPointContainer = null;
        }
        
        /// <summary>
        /// Called only from the add accessors, with the lock already held. The fixed GUID tells
        /// FindConnectionPoint which connection point to return. A fresh helper is then created and
        /// registered, and resetting ConnectionCount makes each new connection count from zero.
        /// </summary>
        private void Connect()
        {
            if ((this.ConnectionPoint == null))
            {
                this.ConnectionCount = 0;
                System.Guid tempAux = new System.Guid("50FC8D31-67AC-11D3-BD4C-00C04F6EA5AE");
                this.ConnectionPointContainer.FindConnectionPoint(ref tempAux, out this.ConnectionPoint);
                EventSinkHelper = new IWMPRegionalButtonEvents_SinkHelper();
                // Advise writes the cookie straight into the helper's Cookie field, and Disconnect
                // later passes that same value to Unadvise.
                this.ConnectionPoint.Advise(EventSinkHelper, out EventSinkHelper.Cookie);
            }
        }
        
        /// <summary>
        /// Called from Dispose, the finalizer and CheckDisconnect. From CheckDisconnect the lock is
        /// already held by the same thread; Monitor is reentrant for its owner, so this nested
        /// Enter doesn't block. ConnectionCount is left as is here, and Connect resets it on the
        /// next add.
        /// </summary>
        private void Disconnect()
        {
            System.Threading.Monitor.Enter(this);
			try
			{
				if ((EventSinkHelper != null))
				{
					// If Unadvise throws, control jumps to the catch and the two assignments below
					// are skipped, so ConnectionPoint and EventSinkHelper keep their values.
					ConnectionPoint.Unadvise(EventSinkHelper.Cookie);
				}
				// Clearing both references makes the next add's Connect find a null
				// ConnectionPoint and build a new helper and registration.
				ConnectionPoint = null;
				EventSinkHelper = null;
			}
			catch 
			{
			}
			System.Threading.Monitor.Exit(this);
        }
        
        /// <summary>
        /// Called from the remove accessors under the lock, once for each removal that changed the
        /// helper's snapshot. With a count of 1 the decrement gives 0 and Disconnect runs; the
        /// &lt;= test also disconnects when the count is already below zero.
        /// </summary>
        private void CheckDisconnect()
        {
            ConnectionCount--;
            if ((ConnectionCount <= 0))
            {
                this.Disconnect();
            }
        }
    }
}
