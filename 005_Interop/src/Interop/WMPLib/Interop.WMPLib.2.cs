/*
 * Bridges COM connection-point events from the slider and video controls to .NET delegates. For
 * each event interface, a sink helper implements that interface, holds one multicast delegate per
 * event, and invokes it when the COM source calls the matching method. An event provider wraps a
 * connection point container. On the first subscription it creates and advises a sink, then
 * forwards each add and remove to that sink's events while counting subscriptions across all of
 * its events. When removals bring that count to zero, or when the provider is disposed or
 * finalized, it unadvises the sink with the cookie saved at advise time and drops it, so the next
 * subscription advises a fresh sink.
 */
namespace Interop.WMPLib
{
    using System.Linq;
    using System.Runtime.InteropServices;

    /// <summary>
    /// With ClassInterfaceType.None no class interface is generated, so COM callers reach this sink
    /// only through the event interface it implements.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    internal class IWMPSliderCtrlEvents_SinkHelper : IWMPSliderCtrlEvents
    {   
        /// <summary>
        /// Written by ConnectionPoint.Advise in the provider's Connect and passed back to Unadvise
        /// in Disconnect; it stays 0 until the sink is advised.
        /// </summary>
        public int Cookie = 0;
    
        /// <summary>
        /// Each of these fields holds the multicast delegate for one event, or null when nothing is
        /// subscribed; the interface methods below invoke them.
        /// </summary>
        private IWMPSliderCtrlEvents_ondragbeginEventHandler ondragbeginHandler = null;
        private IWMPSliderCtrlEvents_ondragendEventHandler ondragendHandler = null;
        private IWMPSliderCtrlEvents_onpositionchangeEventHandler onpositionchangeHandler = null;
    
        public IWMPSliderCtrlEvents_SinkHelper()
        {
        }
    
        /// <summary>
        /// Add and remove update the field without a lock. Each pass reads the current delegate and
        /// builds the combined one, and CompareExchange stores it only if the field still holds the
        /// value that was read. If another thread changed the field meanwhile, CompareExchange
        /// returns that newer value and the loop retries with it. For example, with the field
        /// holding A, adding B gives A+B, and the store succeeds when the field is still A.
        /// </summary>
        public event IWMPSliderCtrlEvents_ondragbeginEventHandler ondragbeginDelegate
        {
            add
            {
                IWMPSliderCtrlEvents_ondragbeginEventHandler handler;
                IWMPSliderCtrlEvents_ondragbeginEventHandler handler2 = this.ondragbeginHandler;
                do
                {
                    handler = handler2;
                    IWMPSliderCtrlEvents_ondragbeginEventHandler handler3 = (IWMPSliderCtrlEvents_ondragbeginEventHandler) System.Delegate.Combine(handler, value);
                    handler2 = System.Threading.Interlocked.CompareExchange<IWMPSliderCtrlEvents_ondragbeginEventHandler>(ref this.ondragbeginHandler, handler3, handler);
                }
                while (handler2 != handler);
            }
            // Delegate.Remove drops the last occurrence of value's invocation list and returns the
            // list unchanged when value is absent, so removing a handler that was never added
            // leaves the field as it was, while removing the only handler yields null.
            remove
            {
                IWMPSliderCtrlEvents_ondragbeginEventHandler handler;
                IWMPSliderCtrlEvents_ondragbeginEventHandler handler2 = this.ondragbeginHandler;
                do
                {
                    handler = handler2;
                    IWMPSliderCtrlEvents_ondragbeginEventHandler handler3 = (IWMPSliderCtrlEvents_ondragbeginEventHandler) System.Delegate.Remove(handler, value);
                    handler2 = System.Threading.Interlocked.CompareExchange<IWMPSliderCtrlEvents_ondragbeginEventHandler>(ref this.ondragbeginHandler, handler3, handler);
                }
                while (handler2 != handler);
            }
        }
    
        /// <summary>
        /// Same compare-exchange retry loop as ondragbeginDelegate, applied to ondragendHandler.
        /// </summary>
        public event IWMPSliderCtrlEvents_ondragendEventHandler ondragendDelegate
        {
            add
            {
                IWMPSliderCtrlEvents_ondragendEventHandler handler;
                IWMPSliderCtrlEvents_ondragendEventHandler handler2 = this.ondragendHandler;
                do
                {
                    handler = handler2;
                    IWMPSliderCtrlEvents_ondragendEventHandler handler3 = (IWMPSliderCtrlEvents_ondragendEventHandler) System.Delegate.Combine(handler, value);
                    handler2 = System.Threading.Interlocked.CompareExchange<IWMPSliderCtrlEvents_ondragendEventHandler>(ref this.ondragendHandler, handler3, handler);
                }
                while (handler2 != handler);
            }
            remove
            {
                IWMPSliderCtrlEvents_ondragendEventHandler handler;
                IWMPSliderCtrlEvents_ondragendEventHandler handler2 = this.ondragendHandler;
                do
                {
                    handler = handler2;
                    IWMPSliderCtrlEvents_ondragendEventHandler handler3 = (IWMPSliderCtrlEvents_ondragendEventHandler) System.Delegate.Remove(handler, value);
                    handler2 = System.Threading.Interlocked.CompareExchange<IWMPSliderCtrlEvents_ondragendEventHandler>(ref this.ondragendHandler, handler3, handler);
                }
                while (handler2 != handler);
            }
        }
    
        /// <summary>
        /// Same compare-exchange retry loop, applied to onpositionchangeHandler.
        /// </summary>
        public event IWMPSliderCtrlEvents_onpositionchangeEventHandler onpositionchangeDelegate
        {
            add
            {
                IWMPSliderCtrlEvents_onpositionchangeEventHandler handler;
                IWMPSliderCtrlEvents_onpositionchangeEventHandler handler2 = this.onpositionchangeHandler;
                do
                {
                    handler = handler2;
                    IWMPSliderCtrlEvents_onpositionchangeEventHandler handler3 = (IWMPSliderCtrlEvents_onpositionchangeEventHandler) System.Delegate.Combine(handler, value);
                    handler2 = System.Threading.Interlocked.CompareExchange<IWMPSliderCtrlEvents_onpositionchangeEventHandler>(ref this.onpositionchangeHandler, handler3, handler);
                }
                while (handler2 != handler);
            }
            remove
            {
                IWMPSliderCtrlEvents_onpositionchangeEventHandler handler;
                IWMPSliderCtrlEvents_onpositionchangeEventHandler handler2 = this.onpositionchangeHandler;
                do
                {
                    handler = handler2;
                    IWMPSliderCtrlEvents_onpositionchangeEventHandler handler3 = (IWMPSliderCtrlEvents_onpositionchangeEventHandler) System.Delegate.Remove(handler, value);
                    handler2 = System.Threading.Interlocked.CompareExchange<IWMPSliderCtrlEvents_onpositionchangeEventHandler>(ref this.onpositionchangeHandler, handler3, handler);
                }
                while (handler2 != handler);
            }
        }
    
        /// <summary>
        /// Called by the COM source when the event fires. With no subscriber the field is null and
        /// the call does nothing; otherwise every combined handler runs in invocation-list order on
        /// the calling thread.
        /// </summary>
        void IWMPSliderCtrlEvents.ondragbegin()
        {
            if (this.ondragbeginHandler != null)
            {
                this.ondragbeginHandler();
            }
        }
    
        void IWMPSliderCtrlEvents.ondragend()
        {
            if (this.ondragendHandler != null)
            {
                this.ondragendHandler();
            }
        }
    
        /// <summary>
        /// As with the other two callbacks, a null handler makes this a no-op.
        /// </summary>
        void IWMPSliderCtrlEvents.onpositionchange()
        {
            if (this.onpositionchangeHandler != null)
            {
                this.onpositionchangeHandler();
            }
        }
    
        /// <summary>
        /// Replaces the whole handler list with deleg in one plain assignment rather than
        /// combining, so earlier handlers are dropped, and passing null has the same effect as
        /// Clear.
        /// </summary>
        public void Set_ondragbeginDelegate(IWMPSliderCtrlEvents_ondragbeginEventHandler deleg)
        {
            this.ondragbeginHandler = deleg;
        }
    
        /// <summary>
        /// Delegate equality compares invocation lists, so this is true only when the field holds
        /// exactly deleg's list, or when both are null.
        /// </summary>
        public bool Is_ondragbeginDelegate(IWMPSliderCtrlEvents_ondragbeginEventHandler deleg)
        {
            return (this.ondragbeginHandler == deleg);
        }
    
        public void Clear_ondragbeginDelegate()
        {
            this.ondragbeginHandler = null;
        }
    
        /// <summary>
        /// The same Set, Is and Clear trio as above, for the ondragend field.
        /// </summary>
        public void Set_ondragendDelegate(IWMPSliderCtrlEvents_ondragendEventHandler deleg)
        {
            this.ondragendHandler = deleg;
        }
    
        public bool Is_ondragendDelegate(IWMPSliderCtrlEvents_ondragendEventHandler deleg)
        {
            return (this.ondragendHandler == deleg);
        }
    
        public void Clear_ondragendDelegate()
        {
            this.ondragendHandler = null;
        }
    
        /// <summary>
        /// The same trio again, for the onpositionchange field.
        /// </summary>
        public void Set_onpositionchangeDelegate(IWMPSliderCtrlEvents_onpositionchangeEventHandler deleg)
        {
            this.onpositionchangeHandler = deleg;
        }
    
        public bool Is_onpositionchangeDelegate(IWMPSliderCtrlEvents_onpositionchangeEventHandler deleg)
        {
            return (this.onpositionchangeHandler == deleg);
        }
    
        public void Clear_onpositionchangeDelegate()
        {
            this.onpositionchangeHandler = null;
        }
    }

    /// <summary>
    /// Exposes the slider events as .NET events through IWMPSliderCtrlEvents_Event; all three
    /// events share one sink and one subscription count.
    /// </summary>
    internal class IWMPSliderCtrlEvents_EventProvider : System.IDisposable, IWMPSliderCtrlEvents_Event
    {   
    
        /// <summary>
        /// Source of the connection point; it is cast from the constructor argument and set to null
        /// on Dispose or finalization.
        /// </summary>
        private UCOMIConnectionPointContainer ConnectionPointContainer;
        
        /// <summary>
        /// Null while no sink is advised; Connect treats null as the signal to advise, and
        /// Disconnect resets it.
        /// </summary>
        private UCOMIConnectionPoint ConnectionPoint;
        
        private IWMPSliderCtrlEvents_SinkHelper EventSinkHelper;
        
        /// <summary>
        /// Counts subscriptions across all three events together, not per event; Connect resets it
        /// to 0 each time it advises a new sink.
        /// </summary>
        private int ConnectionCount;
    
        /// <summary>
        /// The cast throws InvalidCastException if CPContainer does not implement
        /// UCOMIConnectionPointContainer, and nothing is connected until the first handler is
        /// added.
        /// </summary>
        private IWMPSliderCtrlEvents_EventProvider(object CPContainer)
        {
            ConnectionPointContainer = ((UCOMIConnectionPointContainer)(CPContainer));
        }
    
        event IWMPSliderCtrlEvents_ondragbeginEventHandler IWMPSliderCtrlEvents_Event.ondragbegin
        {
            // Under the lock, Connect advises a sink if none is active, then the handler goes onto
            // that sink and the count rises by one. Any exception in the block is caught and
            // dropped, so the subscriber sees no error; if Connect throws, the two following lines
            // do not run, and the handler is neither added nor counted.
            add
            {
                lock (this)
                {
                    try
                    {
                        this.Connect();
                        this.EventSinkHelper.ondragbeginDelegate += value;
                        this.ConnectionCount = (this.ConnectionCount + 1);
                    }
                    catch (System.Exception)
                    {
                    }
                }
            }
            remove
            {
                // A provider with no sink has nothing to remove, so the call returns without
                // taking the lock.
                if ((this.EventSinkHelper != null))
                {
                    lock (this)
                    {
                        try
                        {
                            // CheckDisconnect runs only when the snapshot taken before removal and
                            // the one taken after differ under SequenceEqual, so a removal that
                            // leaves the snapshot equal does not lower the count.
                            object[] before = EventSinkFields.Of(EventSinkHelper);
                            this.EventSinkHelper.ondragbeginDelegate -= value;
                            // Every removal that detached a handler counts down one, and the one
                            // that brings the count to zero unadvises the sink.
                            if (!before.SequenceEqual(EventSinkFields.Of(EventSinkHelper))) this.CheckDisconnect();
                        }
                        catch (System.Exception)
                        {
                        }
                    }
                }
            }
        }
    
        event IWMPSliderCtrlEvents_ondragendEventHandler IWMPSliderCtrlEvents_Event.ondragend
        {
            // Same connect, attach and count steps as ondragbegin, against the shared sink and
            // count.
            add
            {
                lock (this)
                {
                    try
                    {
                        this.Connect();
                        this.EventSinkHelper.ondragendDelegate += value;
                        this.ConnectionCount = (this.ConnectionCount + 1);
                    }
                    catch (System.Exception)
                    {
                    }
                }
            }
            // Same guarded, snapshot-compared removal as ondragbegin.
            remove
            {
                if ((this.EventSinkHelper != null))
                {
                    lock (this)
                    {
                        try
                        {
                            object[] before = EventSinkFields.Of(EventSinkHelper);
                            this.EventSinkHelper.ondragendDelegate -= value;
                            if (!before.SequenceEqual(EventSinkFields.Of(EventSinkHelper))) this.CheckDisconnect();
                        }
                        catch (System.Exception)
                        {
                        }
                    }
                }
            }
        }
    
        event IWMPSliderCtrlEvents_onpositionchangeEventHandler IWMPSliderCtrlEvents_Event.onpositionchange
        {
            // Same connect, attach and count steps, for onpositionchange.
            add
            {
                lock (this)
                {
                    try
                    {
                        this.Connect();
                        this.EventSinkHelper.onpositionchangeDelegate += value;
                        this.ConnectionCount = (this.ConnectionCount + 1);
                    }
                    catch (System.Exception)
                    {
                    }
                }
            }
            // Same guarded, snapshot-compared removal, for onpositionchange.
            remove
            {
                if ((this.EventSinkHelper != null))
                {
                    lock (this)
                    {
                        try
                        {
                            object[] before = EventSinkFields.Of(EventSinkHelper);
                            this.EventSinkHelper.onpositionchangeDelegate -= value;
                            if (!before.SequenceEqual(EventSinkFields.Of(EventSinkHelper))) this.CheckDisconnect();
                        }
                        catch (System.Exception)
                        {
                        }
                    }
                }
            }
        }
    
        /// <summary>
        /// Unadvises and drops the sink and the container, then suppresses finalization so the
        /// finalizer does not repeat the disconnect.
        /// </summary>
        void System.IDisposable.Dispose()
        {
            this.Disconnect();
            ConnectionPointContainer = null;
            System.GC.SuppressFinalize(this);
        }
    
        /// <summary>
        /// Runs for providers that were not disposed, performing the same disconnect on the
        /// finalizer thread.
        /// </summary>
        ~IWMPSliderCtrlEvents_EventProvider()
        {
            this.Disconnect();
            ConnectionPointContainer = null;
        }
    
        /// <summary>
        /// Does nothing while a connection point is held, so only the first subscription after
        /// construction or after a disconnect advises. It resets the count, asks the container for
        /// the connection point of the IID below, creates a fresh sink and advises it; Advise
        /// writes the cookie straight into the sink's Cookie field.
        /// </summary>
        private void Connect()
        {
            if ((this.ConnectionPoint == null))
            {
                this.ConnectionCount = 0;
                System.Guid iid = new System.Guid("CDAC14D2-8BE4-11d3-BB48-00A0C93CA73A");
                ConnectionPointContainer.FindConnectionPoint(ref iid, out ConnectionPoint);
                EventSinkHelper = new IWMPSliderCtrlEvents_SinkHelper();
                ConnectionPoint.Advise(EventSinkHelper, out EventSinkHelper.Cookie);
            }
        }
    
        private void Disconnect()
        {
            // Monitor.Enter on this takes the same lock the accessors take with lock(this), and
            // the lock is reentrant, so CheckDisconnect can call this method while a remove
            // already holds it.
            System.Threading.Monitor.Enter(this);
            try
            {
                // Unadvise runs only when a sink exists, since the cookie lives on the sink. If
                // Unadvise throws, the catch skips the two assignments below, so both fields keep
                // their values.
                if ((this.EventSinkHelper != null))
                {
                    ConnectionPoint.Unadvise(EventSinkHelper.Cookie);
                }
                // Clearing ConnectionPoint lets the next Connect advise again.
                ConnectionPoint = null;
                EventSinkHelper = null;
            }
            catch (System.Exception)
            {
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
    
        /// <summary>
        /// Example: adding one ondragbegin handler and one onpositionchange handler gives a count
        /// of 2. Removing one leaves 1, and the sink stays advised; removing the other reaches 0,
        /// and Disconnect unadvises. Because the test is &lt;= 0, a count already below zero also
        /// disconnects.
        /// </summary>
        private void CheckDisconnect()
        {
            this.ConnectionCount = (this.ConnectionCount - 1);
            if ((this.ConnectionCount <= 0))
            {
                this.Disconnect();
            }
        }
    }

    /// <summary>
    /// Same sink design as the slider sink, with two events: the COM source calls onvideostart and
    /// onvideoend, and each invokes its delegate if one is set.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    internal class IWMPVideoCtrlEvents_SinkHelper : IWMPVideoCtrlEvents
    {   
        /// <summary>
        /// Filled by Advise in the video provider's Connect and used by its Disconnect to unadvise.
        /// </summary>
        public int Cookie = 0;
    
        private IWMPVideoCtrlEvents_onvideostartEventHandler onvideostartHandler = null;
        private IWMPVideoCtrlEvents_onvideoendEventHandler onvideoendHandler = null;
    
        public IWMPVideoCtrlEvents_SinkHelper()
        {
        }
    
        /// <summary>
        /// Lock-free add using the same read, Combine, CompareExchange and retry loop as the slider
        /// sink.
        /// </summary>
        public event IWMPVideoCtrlEvents_onvideostartEventHandler onvideostartDelegate
        {
            add
            {
                IWMPVideoCtrlEvents_onvideostartEventHandler handler;
                IWMPVideoCtrlEvents_onvideostartEventHandler handler2 = this.onvideostartHandler;
                do
                {
                    handler = handler2;
                    IWMPVideoCtrlEvents_onvideostartEventHandler handler3 = (IWMPVideoCtrlEvents_onvideostartEventHandler) System.Delegate.Combine(handler, value);
                    handler2 = System.Threading.Interlocked.CompareExchange<IWMPVideoCtrlEvents_onvideostartEventHandler>(ref this.onvideostartHandler, handler3, handler);
                }
                while (handler2 != handler);
            }
            // Delegate.Remove leaves the list unchanged when value is absent and yields null when
            // the last handler is removed.
            remove
            {
                IWMPVideoCtrlEvents_onvideostartEventHandler handler;
                IWMPVideoCtrlEvents_onvideostartEventHandler handler2 = this.onvideostartHandler;
                do
                {
                    handler = handler2;
                    IWMPVideoCtrlEvents_onvideostartEventHandler handler3 = (IWMPVideoCtrlEvents_onvideostartEventHandler) System.Delegate.Remove(handler, value);
                    handler2 = System.Threading.Interlocked.CompareExchange<IWMPVideoCtrlEvents_onvideostartEventHandler>(ref this.onvideostartHandler, handler3, handler);
                }
                while (handler2 != handler);
            }
        }
    
        /// <summary>
        /// Same retry loops as onvideostartDelegate, applied to onvideoendHandler.
        /// </summary>
        public event IWMPVideoCtrlEvents_onvideoendEventHandler onvideoendDelegate
        {
            add
            {
                IWMPVideoCtrlEvents_onvideoendEventHandler handler;
                IWMPVideoCtrlEvents_onvideoendEventHandler handler2 = this.onvideoendHandler;
                do
                {
                    handler = handler2;
                    IWMPVideoCtrlEvents_onvideoendEventHandler handler3 = (IWMPVideoCtrlEvents_onvideoendEventHandler) System.Delegate.Combine(handler, value);
                    handler2 = System.Threading.Interlocked.CompareExchange<IWMPVideoCtrlEvents_onvideoendEventHandler>(ref this.onvideoendHandler, handler3, handler);
                }
                while (handler2 != handler);
            }
            remove
            {
                IWMPVideoCtrlEvents_onvideoendEventHandler handler;
                IWMPVideoCtrlEvents_onvideoendEventHandler handler2 = this.onvideoendHandler;
                do
                {
                    handler = handler2;
                    IWMPVideoCtrlEvents_onvideoendEventHandler handler3 = (IWMPVideoCtrlEvents_onvideoendEventHandler) System.Delegate.Remove(handler, value);
                    handler2 = System.Threading.Interlocked.CompareExchange<IWMPVideoCtrlEvents_onvideoendEventHandler>(ref this.onvideoendHandler, handler3, handler);
                }
                while (handler2 != handler);
            }
        }
    
        /// <summary>
        /// A no-op when nothing is subscribed; otherwise the handlers run synchronously on the COM
        /// caller's thread.
        /// </summary>
        void IWMPVideoCtrlEvents.onvideostart()
        {
            if (this.onvideostartHandler != null)
            {
                this.onvideostartHandler();
            }
        }
    
        void IWMPVideoCtrlEvents.onvideoend()
        {
            if (this.onvideoendHandler != null)
            {
                this.onvideoendHandler();
            }
        }
    
        /// <summary>
        /// Assigns the field directly, replacing every attached handler, whereas Is compares
        /// invocation lists and Clear sets null.
        /// </summary>
        public void Set_onvideostartDelegate(IWMPVideoCtrlEvents_onvideostartEventHandler deleg)
        {
            this.onvideostartHandler = deleg;
        }
    
        public bool Is_onvideostartDelegate(IWMPVideoCtrlEvents_onvideostartEventHandler deleg)
        {
            return (this.onvideostartHandler == deleg);
        }
    
        public void Clear_onvideostartDelegate()
        {
            this.onvideostartHandler = null;
        }
    
        /// <summary>
        /// The same direct Set, Is and Clear trio, for onvideoend.
        /// </summary>
        public void Set_onvideoendDelegate(IWMPVideoCtrlEvents_onvideoendEventHandler deleg)
        {
            this.onvideoendHandler = deleg;
        }
    
        public bool Is_onvideoendDelegate(IWMPVideoCtrlEvents_onvideoendEventHandler deleg)
        {
            return (this.onvideoendHandler == deleg);
        }
    
        public void Clear_onvideoendDelegate()
        {
            this.onvideoendHandler = null;
        }
    }

    /// <summary>
    /// Connection-point provider for the two video events; it follows the slider provider step for
    /// step, with one sink and one count shared by both events.
    /// </summary>
    internal class IWMPVideoCtrlEvents_EventProvider : System.IDisposable, IWMPVideoCtrlEvents_Event
    {   
    
        private UCOMIConnectionPointContainer ConnectionPointContainer;

        private UCOMIConnectionPoint ConnectionPoint;
        
        private IWMPVideoCtrlEvents_SinkHelper EventSinkHelper;
        
        /// <summary>
        /// Counts subscriptions to both events together and is reset to 0 whenever Connect advises
        /// a new sink.
        /// </summary>
        private int ConnectionCount;
    
        /// <summary>
        /// The cast throws InvalidCastException when the argument is not a
        /// UCOMIConnectionPointContainer; no connection is made here.
        /// </summary>
        private IWMPVideoCtrlEvents_EventProvider(object CPContainer)
        {
            ConnectionPointContainer = ((UCOMIConnectionPointContainer)(CPContainer));
        }
    
        event IWMPVideoCtrlEvents_onvideostartEventHandler IWMPVideoCtrlEvents_Event.onvideostart
        {
            // Connects if needed, attaches the handler and counts it, all under the lock.
            // Exceptions are swallowed, and if Connect throws, neither the handler nor the count
            // changes.
            add
            {
                lock (this)
                {
                    try
                    {
                        this.Connect();
                        this.EventSinkHelper.onvideostartDelegate += value;
                        this.ConnectionCount = (this.ConnectionCount + 1);
                    }
                    catch (System.Exception)
                    {
                    }
                }
            }
            remove
            {
                // Without a sink there is nothing to remove, so the lock is skipped.
                if ((this.EventSinkHelper != null))
                {
                    lock (this)
                    {
                        try
                        {
                            // The count drops only when the before and after snapshots differ
                            // under SequenceEqual.
                            object[] before = EventSinkFields.Of(EventSinkHelper);
                            this.EventSinkHelper.onvideostartDelegate -= value;
                            if (!before.SequenceEqual(EventSinkFields.Of(EventSinkHelper))) this.CheckDisconnect();
                        }
                        catch (System.Exception)
                        {
                        }
                    }
                }
            }
        }
    
        event IWMPVideoCtrlEvents_onvideoendEventHandler IWMPVideoCtrlEvents_Event.onvideoend
        {
            // Same connect, attach and count sequence, for onvideoend.
            add
            {
                lock (this)
                {
                    try
                    {
                        this.Connect();
                        this.EventSinkHelper.onvideoendDelegate += value;
                        this.ConnectionCount = (this.ConnectionCount + 1);
                    }
                    catch (System.Exception)
                    {
                    }
                }
            }
            remove
            {
                // Same guarded, snapshot-compared removal, for onvideoend.
                if ((this.EventSinkHelper != null))
                {
                    lock (this)
                    {
                        try
                        {
                            object[] before = EventSinkFields.Of(EventSinkHelper);
                            this.EventSinkHelper.onvideoendDelegate -= value;
                            if (!before.SequenceEqual(EventSinkFields.Of(EventSinkHelper))) this.CheckDisconnect();
                        }
                        catch (System.Exception)
                        {
                        }
                    }
                }
            }
        }
    
        /// <summary>
        /// Disconnects, drops the container and suppresses finalization, so the finalizer does not
        /// disconnect a second time.
        /// </summary>
        void System.IDisposable.Dispose()
        {
            this.Disconnect();
            ConnectionPointContainer = null;
            System.GC.SuppressFinalize(this);
        }
    
        /// <summary>
        /// Runs only for providers that were not disposed and performs the same cleanup.
        /// </summary>
        ~IWMPVideoCtrlEvents_EventProvider()
        {
            this.Disconnect();
            ConnectionPointContainer = null;
        }
    
        /// <summary>
        /// Advises only when no connection point is held, resetting the count first; the cookie
        /// lands in the new sink's Cookie field.
        /// </summary>
        private void Connect()
        {
            if ((this.ConnectionPoint == null))
            {
                this.ConnectionCount = 0;
                System.Guid iid = new System.Guid("A85C0477-714C-4a06-B9F6-7C8CA38B45DC");
                ConnectionPointContainer.FindConnectionPoint(ref iid, out ConnectionPoint);
                EventSinkHelper = new IWMPVideoCtrlEvents_SinkHelper();
                ConnectionPoint.Advise(EventSinkHelper, out EventSinkHelper.Cookie);
            }
        }
    
        private void Disconnect()
        {
            // Reentrant lock on this, shared with the event accessors, so CheckDisconnect can call
            // in while a remove holds it.
            System.Threading.Monitor.Enter(this);
            try
            {
                // If Unadvise throws, the catch skips the nulling below, and the fields keep their
                // values.
                if ((this.EventSinkHelper != null))
                {
                    ConnectionPoint.Unadvise(EventSinkHelper.Cookie);
                }
                ConnectionPoint = null;
                EventSinkHelper = null;
            }
            catch (System.Exception)
            {
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }

        /// <summary>
        /// Example: one onvideostart handler and two onvideoend handlers give a count of 3; three
        /// removals that change the snapshot bring it to 0, and only the third unadvises.
        /// </summary>
        private void CheckDisconnect()
        {
            this.ConnectionCount = (this.ConnectionCount - 1);
            if ((this.ConnectionCount <= 0))
            {
                this.Disconnect();
            }
        }
    }
}
