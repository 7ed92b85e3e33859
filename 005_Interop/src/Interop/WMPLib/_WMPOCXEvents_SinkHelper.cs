/*
 * Receives notifications through the _WMPOCXEvents interface and republishes each one as an
 * ordinary .NET multicast event. Every notification has its own private delegate field, shared by
 * four paths: a public event whose add and remove accessors change that field with a
 * compare-and-swap retry loop, an explicit interface method that invokes the field when it is not
 * null, and Set_, Is_ and Clear_ helpers that overwrite, compare or null the field directly. Data
 * flows from the interface call, through that field, into whatever handlers are attached at that
 * moment; no other state connects the notifications. Handlers must be attached before a
 * notification arrives to receive it, and a Set_ or Clear_ call discards everything added through
 * the event accessors. Because the class is marked ClassInterfaceType.None, the runtime exposes no
 * class interface to COM, only the interfaces the class implements.
 */
namespace Interop.WMPLib {
    
    
    /// <summary>
    ///  Handles Event Wrappers
    /// </summary>
    [global::System.Runtime.InteropServices.ClassInterfaceAttribute(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
    internal class _WMPOCXEvents_SinkHelper : Interop.WMPLib._WMPOCXEvents {
        
        /// <summary>
        /// Public integer slot that starts at 0; nothing in this class assigns or reads it
        /// afterwards, so any other value it holds is written by code outside this class.
        /// </summary>
        public int Cookie = 0;
        
        /// <summary>
        /// Head of the multicast list for OpenStateChange; null means no subscribers. The event
        /// accessors and the Set_ and Clear_ helpers write it, and the interface method and the Is_
        /// helper read it, in the same way as every handler field below.
        /// </summary>
        private _WMPOCXEvents_OpenStateChangeEventHandler openStateChangeHandler = null;
        
        private _WMPOCXEvents_PlayStateChangeEventHandler playStateChangeHandler = null;
        
        private _WMPOCXEvents_AudioLanguageChangeEventHandler audioLanguageChangeHandler = null;
        
        private _WMPOCXEvents_StatusChangeEventHandler statusChangeHandler = null;
        
        private _WMPOCXEvents_ScriptCommandEventHandler scriptCommandHandler = null;
        
        private _WMPOCXEvents_NewStreamEventHandler newStreamHandler = null;
        
        private _WMPOCXEvents_DisconnectEventHandler disconnectHandler = null;
        
        private _WMPOCXEvents_BufferingEventHandler bufferingHandler = null;
        
        private _WMPOCXEvents_ErrorEventHandler errorHandler = null;
        
        private _WMPOCXEvents_WarningEventHandler warningHandler = null;
        
        private _WMPOCXEvents_EndOfStreamEventHandler endOfStreamHandler = null;
        
        private _WMPOCXEvents_PositionChangeEventHandler positionChangeHandler = null;
        
        private _WMPOCXEvents_MarkerHitEventHandler markerHitHandler = null;
        
        private _WMPOCXEvents_DurationUnitChangeEventHandler durationUnitChangeHandler = null;
        
        private _WMPOCXEvents_CdromMediaChangeEventHandler cdromMediaChangeHandler = null;
        
        private _WMPOCXEvents_PlaylistChangeEventHandler playlistChangeHandler = null;
        
        private _WMPOCXEvents_CurrentPlaylistChangeEventHandler currentPlaylistChangeHandler = null;
        
        private _WMPOCXEvents_CurrentPlaylistItemAvailableEventHandler currentPlaylistItemAvailableHandler = null;
        
        private _WMPOCXEvents_MediaChangeEventHandler mediaChangeHandler = null;
        
        private _WMPOCXEvents_CurrentMediaItemAvailableEventHandler currentMediaItemAvailableHandler = null;
        
        private _WMPOCXEvents_CurrentItemChangeEventHandler currentItemChangeHandler = null;
        
        private _WMPOCXEvents_MediaCollectionChangeEventHandler mediaCollectionChangeHandler = null;
        
        private _WMPOCXEvents_MediaCollectionAttributeStringAddedEventHandler mediaCollectionAttributeStringAddedHandler = null;
        
        private _WMPOCXEvents_MediaCollectionAttributeStringRemovedEventHandler mediaCollectionAttributeStringRemovedHandler = null;
        
        private _WMPOCXEvents_MediaCollectionAttributeStringChangedEventHandler mediaCollectionAttributeStringChangedHandler = null;

        /// <summary>
        /// From here on the event accessors pass an explicit type argument to CompareExchange, but
        /// they call the same generic overload that the inferred calls above resolve to, so
        /// behaviour is identical.
        /// </summary>
        private _WMPOCXEvents_PlaylistCollectionChangeEventHandler playlistCollectionChangeHandler = null;

        private _WMPOCXEvents_PlaylistCollectionPlaylistAddedEventHandler playlistCollectionPlaylistAddedHandler = null;

        private _WMPOCXEvents_PlaylistCollectionPlaylistRemovedEventHandler playlistCollectionPlaylistRemovedHandler = null;

        private _WMPOCXEvents_PlaylistCollectionPlaylistSetAsDeletedEventHandler playlistCollectionPlaylistSetAsDeletedHandler = null;

        private _WMPOCXEvents_ModeChangeEventHandler modeChangeHandler = null;
        
        private _WMPOCXEvents_MediaErrorEventHandler mediaErrorHandler = null;

        private _WMPOCXEvents_OpenPlaylistSwitchEventHandler openPlaylistSwitchHandler = null;
        
        private _WMPOCXEvents_DomainChangeEventHandler domainChangeHandler = null;
        
        private _WMPOCXEvents_SwitchedToPlayerApplicationEventHandler switchedToPlayerApplicationHandler = null;
        
        private _WMPOCXEvents_SwitchedToControlEventHandler switchedToControlHandler = null;
        
        private _WMPOCXEvents_PlayerDockedStateChangeEventHandler playerDockedStateChangeHandler = null;
        
        private _WMPOCXEvents_PlayerReconnectEventHandler playerReconnectHandler = null;
        
        private _WMPOCXEvents_ClickEventHandler clickHandler = null;
        
        private _WMPOCXEvents_DoubleClickEventHandler doubleClickHandler = null;

        private _WMPOCXEvents_KeyDownEventHandler keyDownHandler = null;

        private _WMPOCXEvents_KeyPressEventHandler keyPressHandler = null;

        private _WMPOCXEvents_KeyUpEventHandler keyUpHandler = null;

        private _WMPOCXEvents_MouseDownEventHandler mouseDownHandler = null;

        private _WMPOCXEvents_MouseMoveEventHandler mouseMoveHandler = null;

        private _WMPOCXEvents_MouseUpEventHandler mouseUpHandler = null;

        private _WMPOCXEvents_DeviceConnectEventHandler deviceConnectHandler = null;

        private _WMPOCXEvents_DeviceDisconnectEventHandler deviceDisconnectHandler = null;
        
        private _WMPOCXEvents_DeviceStatusChangeEventHandler deviceStatusChangeHandler = null;

        private _WMPOCXEvents_DeviceSyncStateChangeEventHandler deviceSyncStateChangeHandler = null;

        private _WMPOCXEvents_DeviceSyncErrorEventHandler deviceSyncErrorHandler = null;

        private _WMPOCXEvents_CreatePartnershipCompleteEventHandler createPartnershipCompleteHandler = null;

        private _WMPOCXEvents_DeviceEstimationEventHandler deviceEstimationHandler = null;

        private _WMPOCXEvents_CdromRipStateChangeEventHandler cdromRipStateChangeHandler = null;

        private _WMPOCXEvents_CdromRipMediaErrorEventHandler cdromRipMediaErrorHandler = null;

        private _WMPOCXEvents_CdromBurnStateChangeEventHandler cdromBurnStateChangeHandler = null;
        
        private _WMPOCXEvents_CdromBurnMediaErrorEventHandler cdromBurnMediaErrorHandler = null;

        private _WMPOCXEvents_CdromBurnErrorEventHandler cdromBurnErrorHandler = null;

        private _WMPOCXEvents_LibraryConnectEventHandler libraryConnectHandler = null;

        private _WMPOCXEvents_LibraryDisconnectEventHandler libraryDisconnectHandler = null;

        private _WMPOCXEvents_FolderScanStateChangeEventHandler folderScanStateChangeHandler = null;

        private _WMPOCXEvents_StringCollectionChangeEventHandler stringCollectionChangeHandler = null;

        private _WMPOCXEvents_MediaCollectionMediaAddedEventHandler mediaCollectionMediaAddedHandler = null;

        private _WMPOCXEvents_MediaCollectionMediaRemovedEventHandler mediaCollectionMediaRemovedHandler = null;

        /// <summary>
        ///  Default constructor.
        /// </summary>
        public _WMPOCXEvents_SinkHelper() {
        }
        
        /// <summary>
        /// Multicast subscription point for OpenStateChange. Handlers added here are stored in
        /// openStateChangeHandler and run in the order they were added each time the interface
        /// method fires.
        /// </summary>
        public event _WMPOCXEvents_OpenStateChangeEventHandler OpenStateChangeDelegate {
            // Lock-free add: take a snapshot of the field, build a new combined delegate, and
            // publish it only if the field still holds the snapshot. Delegates are immutable, so
            // Combine always returns a new object when it adds something, and the reference test
            // in the loop condition reliably shows whether another thread wrote the field in
            // between.
            add {
                // Initial snapshot; later passes take their snapshot from the value
                // CompareExchange returns instead of reading the field again.
                _WMPOCXEvents_OpenStateChangeEventHandler prev = this.openStateChangeHandler;
                _WMPOCXEvents_OpenStateChangeEventHandler cur;
                do {
                    // cur is the value this pass expects to replace; it must stay the same through
                    // the Combine and the exchange so the comparison is meaningful.
                    cur = prev;
                    // Combine treats a null cur as an empty list, so the first subscriber becomes
                    // the whole list. Combining with a null value returns cur itself, and the loop
                    // then ends with nothing changed. Adding the same handler twice makes it run
                    // twice for each notification.
                    _WMPOCXEvents_OpenStateChangeEventHandler v = ((_WMPOCXEvents_OpenStateChangeEventHandler)(global::System.Delegate.Combine(cur, value)));
                    // Stores v only if the field still equals cur, and returns what was there.
                    // Example: this thread takes null as its snapshot while another thread stores
                    // h2 first; the exchange returns h2, prev differs from cur, and the retry
                    // combines onto h2, so the result is h2 then h1 and h2 is not lost.
                    prev = global::System.Threading.Interlocked.CompareExchange(ref this.openStateChangeHandler,
                            v, cur);
                }
                while ((prev != cur));
            }
            // Lock-free remove that uses the same snapshot-and-exchange retry as add, so a removal
            // racing with an add or with another removal is applied again to the newest list.
            remove {
                _WMPOCXEvents_OpenStateChangeEventHandler prev = this.openStateChangeHandler;
                _WMPOCXEvents_OpenStateChangeEventHandler cur;
                do {
                    cur = prev;
                    // Remove drops the last occurrence of value in the list. Example: from h1, h2,
                    // h1, removing h1 leaves h1, h2. Removing a handler that is absent returns cur
                    // unchanged, and removing the only handler yields null, which the interface
                    // method treats as having no subscribers.
                    _WMPOCXEvents_OpenStateChangeEventHandler v = ((_WMPOCXEvents_OpenStateChangeEventHandler)(global::System.Delegate.Remove(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange(ref this.openStateChangeHandler,
                            v, cur);
                }
                while ((prev != cur));
            }
        }
        
        /// <summary>
        /// Subscription point for PlayStateChange. It is built exactly like OpenStateChangeDelegate
        /// but over its own field, so subscribers of one notification never receive another's
        /// calls.
        /// </summary>
        public event _WMPOCXEvents_PlayStateChangeEventHandler PlayStateChangeDelegate {
            add {
                _WMPOCXEvents_PlayStateChangeEventHandler prev = this.playStateChangeHandler;
                _WMPOCXEvents_PlayStateChangeEventHandler cur;
                do {
                    cur = prev;
                    _WMPOCXEvents_PlayStateChangeEventHandler v = ((_WMPOCXEvents_PlayStateChangeEventHandler)(global::System.Delegate.Combine(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange(ref this.playStateChangeHandler,
                            v, cur);
                }
                while ((prev != cur));
            }
            // A handler that removes itself while a PlayStateChange is being delivered does not
            // stop the others in that delivery. The list being invoked is an immutable object that
            // the interface method has already read, so the removal affects only later
            // notifications.
            remove {
                _WMPOCXEvents_PlayStateChangeEventHandler prev = this.playStateChangeHandler;
                _WMPOCXEvents_PlayStateChangeEventHandler cur;
                do {
                    cur = prev;
                    _WMPOCXEvents_PlayStateChangeEventHandler v = ((_WMPOCXEvents_PlayStateChangeEventHandler)(global::System.Delegate.Remove(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange(ref this.playStateChangeHandler,
                            v, cur);
                }
                while ((prev != cur));
            }
        }
        /// <summary>
        /// Event for AudioLanguageChange; handlers take a single int, LangID.
        /// </summary>
        public event _WMPOCXEvents_AudioLanguageChangeEventHandler AudioLanguageChangeDelegate {
            add {
                _WMPOCXEvents_AudioLanguageChangeEventHandler prev = this.audioLanguageChangeHandler;
                _WMPOCXEvents_AudioLanguageChangeEventHandler cur;
                do {
                    cur = prev;
                    _WMPOCXEvents_AudioLanguageChangeEventHandler v = ((_WMPOCXEvents_AudioLanguageChangeEventHandler)(global::System.Delegate.Combine(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange(ref this.audioLanguageChangeHandler,
                            v, cur);
                }
                while ((prev != cur));
            }
            // Removing a multicast value drops it only where its handlers appear as a contiguous
            // run in the same order. From a, b, c, removing a+b leaves c, while removing a+c finds
            // no such run and leaves the list unchanged.
            remove {
                _WMPOCXEvents_AudioLanguageChangeEventHandler prev = this.audioLanguageChangeHandler;
                _WMPOCXEvents_AudioLanguageChangeEventHandler cur;
                do {
                    cur = prev;
                    _WMPOCXEvents_AudioLanguageChangeEventHandler v = ((_WMPOCXEvents_AudioLanguageChangeEventHandler)(global::System.Delegate.Remove(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange(ref this.audioLanguageChangeHandler,
                            v, cur);
                }
                while ((prev != cur));
            }
        }
        /// <summary>
        /// Event for StatusChange, a notification with no arguments, so subscribers learn only that
        /// it happened.
        /// </summary>
        public event _WMPOCXEvents_StatusChangeEventHandler StatusChangeDelegate {
            add {
                _WMPOCXEvents_StatusChangeEventHandler prev = this.statusChangeHandler;
                _WMPOCXEvents_StatusChangeEventHandler cur;
                do {
                    cur = prev;
                    // Combine returns the base Delegate type, so the cast restores the handler
                    // type the field needs; it cannot fail, because cur and value share that type.
                    _WMPOCXEvents_StatusChangeEventHandler v = ((_WMPOCXEvents_StatusChangeEventHandler)(global::System.Delegate.Combine(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange(ref this.statusChangeHandler,
                            v, cur);
                }
                while ((prev != cur));
            }
            remove {
                _WMPOCXEvents_StatusChangeEventHandler prev = this.statusChangeHandler;
                _WMPOCXEvents_StatusChangeEventHandler cur;
                do {
                    cur = prev;
                    _WMPOCXEvents_StatusChangeEventHandler v = ((_WMPOCXEvents_StatusChangeEventHandler)(global::System.Delegate.Remove(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange(ref this.statusChangeHandler,
                            v, cur);
                }
                while ((prev != cur));
            }
        }
        /// <summary>
        /// Event for ScriptCommand; handlers receive two strings, scType first and Param second.
        /// </summary>
        public event _WMPOCXEvents_ScriptCommandEventHandler ScriptCommandDelegate {
            add {
                _WMPOCXEvents_ScriptCommandEventHandler prev = this.scriptCommandHandler;
                _WMPOCXEvents_ScriptCommandEventHandler cur;
                do {
                    cur = prev;
                    _WMPOCXEvents_ScriptCommandEventHandler v = ((_WMPOCXEvents_ScriptCommandEventHandler)(global::System.Delegate.Combine(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange(ref this.scriptCommandHandler,
                            v, cur);
                }
                while ((prev != cur));
            }
            remove {
                _WMPOCXEvents_ScriptCommandEventHandler prev = this.scriptCommandHandler;
                _WMPOCXEvents_ScriptCommandEventHandler cur;
                do {
                    cur = prev;
                    _WMPOCXEvents_ScriptCommandEventHandler v = ((_WMPOCXEvents_ScriptCommandEventHandler)(global::System.Delegate.Remove(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange(ref this.scriptCommandHandler,
                            v, cur);
                }
                while ((prev != cur));
            }
        }
        /// <summary>
        /// Event for NewStream, which carries no arguments.
        /// </summary>
        public event _WMPOCXEvents_NewStreamEventHandler NewStreamDelegate {
            add {
                _WMPOCXEvents_NewStreamEventHandler prev = this.newStreamHandler;
                _WMPOCXEvents_NewStreamEventHandler cur;
                do {
                    cur = prev;
                    _WMPOCXEvents_NewStreamEventHandler v = ((_WMPOCXEvents_NewStreamEventHandler)(global::System.Delegate.Combine(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange(ref this.newStreamHandler,
                            v, cur);
                }
                while ((prev != cur));
            }
            // Removing a handler that was never added, or removing from an empty list, leaves the
            // field as it was. Remove returns cur, the exchange writes the same reference back,
            // and the loop exits after one pass.
            remove {
                _WMPOCXEvents_NewStreamEventHandler prev = this.newStreamHandler;
                _WMPOCXEvents_NewStreamEventHandler cur;
                do {
                    cur = prev;
                    _WMPOCXEvents_NewStreamEventHandler v = ((_WMPOCXEvents_NewStreamEventHandler)(global::System.Delegate.Remove(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange(ref this.newStreamHandler,
                            v, cur);
                }
                while ((prev != cur));
            }
        }
        /// <summary>
        /// Event for Disconnect; handlers receive the int Result that the interface call supplies.
        /// </summary>
        public event _WMPOCXEvents_DisconnectEventHandler DisconnectDelegate {
            add {
                _WMPOCXEvents_DisconnectEventHandler prev = this.disconnectHandler;
                _WMPOCXEvents_DisconnectEventHandler cur;
                do {
                    cur = prev;
                    _WMPOCXEvents_DisconnectEventHandler v = ((_WMPOCXEvents_DisconnectEventHandler)(global::System.Delegate.Combine(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange(ref this.disconnectHandler,
                            v, cur);
                }
                while ((prev != cur));
            }
            // Removals here and additions from other threads can interleave freely: each side
            // retries until its exchange sees the exact list it based its change on, so both edits
            // end up in the field.
            remove {
                _WMPOCXEvents_DisconnectEventHandler prev = this.disconnectHandler;
                _WMPOCXEvents_DisconnectEventHandler cur;
                do {
                    cur = prev;
                    _WMPOCXEvents_DisconnectEventHandler v = ((_WMPOCXEvents_DisconnectEventHandler)(global::System.Delegate.Remove(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange(ref this.disconnectHandler,
                            v, cur);
                }
                while ((prev != cur));
            }
        }
        /// <summary>
        /// Event for Buffering; handlers receive a single bool, Start.
        /// </summary>
        public event _WMPOCXEvents_BufferingEventHandler BufferingDelegate {
            add {
                _WMPOCXEvents_BufferingEventHandler prev = this.bufferingHandler;
                _WMPOCXEvents_BufferingEventHandler cur;
                do {
                    cur = prev;
                    _WMPOCXEvents_BufferingEventHandler v = ((_WMPOCXEvents_BufferingEventHandler)(global::System.Delegate.Combine(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange(ref this.bufferingHandler,
                            v, cur);
                }
                while ((prev != cur));
            }
            remove {
                _WMPOCXEvents_BufferingEventHandler prev = this.bufferingHandler;
                _WMPOCXEvents_BufferingEventHandler cur;
                do {
                    cur = prev;
                    _WMPOCXEvents_BufferingEventHandler v = ((_WMPOCXEvents_BufferingEventHandler)(global::System.Delegate.Remove(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange(ref this.bufferingHandler,
                            v, cur);
                }
                while ((prev != cur));
            }
        }
        /// <summary>
        /// Event for Error, a notification with no arguments; handlers get no details through this
        /// path.
        /// </summary>
        public event _WMPOCXEvents_ErrorEventHandler ErrorDelegate {
            add {
                _WMPOCXEvents_ErrorEventHandler prev = this.errorHandler;
                _WMPOCXEvents_ErrorEventHandler cur;
                do {
                    cur = prev;
                    _WMPOCXEvents_ErrorEventHandler v = ((_WMPOCXEvents_ErrorEventHandler)(global::System.Delegate.Combine(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange(ref this.errorHandler,
                            v, cur);
                }
                while ((prev != cur));
            }
            // If two threads remove the same single handler at once, the first removal leaves
            // null. The second then retries with null as its snapshot, Remove returns null, and
            // the loop ends with no error and no double removal.
            remove {
                _WMPOCXEvents_ErrorEventHandler prev = this.errorHandler;
                _WMPOCXEvents_ErrorEventHandler cur;
                do {
                    cur = prev;
                    _WMPOCXEvents_ErrorEventHandler v = ((_WMPOCXEvents_ErrorEventHandler)(global::System.Delegate.Remove(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange(ref this.errorHandler,
                            v, cur);
                }
                while ((prev != cur));
            }
        }
        /// <summary>
        /// Event for Warning; handlers take WarningType, Param and Description, in that order.
        /// </summary>
        public event _WMPOCXEvents_WarningEventHandler WarningDelegate {
            add {
                _WMPOCXEvents_WarningEventHandler prev = this.warningHandler;
                _WMPOCXEvents_WarningEventHandler cur;
                do {
                    cur = prev;
                    _WMPOCXEvents_WarningEventHandler v = ((_WMPOCXEvents_WarningEventHandler)(global::System.Delegate.Combine(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange(ref this.warningHandler,
                            v, cur);
                }
                while ((prev != cur));
            }
            remove {
                _WMPOCXEvents_WarningEventHandler prev = this.warningHandler;
                _WMPOCXEvents_WarningEventHandler cur;
                do {
                    cur = prev;
                    _WMPOCXEvents_WarningEventHandler v = ((_WMPOCXEvents_WarningEventHandler)(global::System.Delegate.Remove(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange(ref this.warningHandler,
                            v, cur);
                }
                while ((prev != cur));
            }
        }
        /// <summary>
        /// Event for EndOfStream; handlers receive the int Result from the interface call.
        /// </summary>
        public event _WMPOCXEvents_EndOfStreamEventHandler EndOfStreamDelegate {
            add {
                _WMPOCXEvents_EndOfStreamEventHandler prev = this.endOfStreamHandler;
                _WMPOCXEvents_EndOfStreamEventHandler cur;
                do {
                    cur = prev;
                    _WMPOCXEvents_EndOfStreamEventHandler v = ((_WMPOCXEvents_EndOfStreamEventHandler)(global::System.Delegate.Combine(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange(ref this.endOfStreamHandler,
                            v, cur);
                }
                while ((prev != cur));
            }
            remove {
                _WMPOCXEvents_EndOfStreamEventHandler prev = this.endOfStreamHandler;
                _WMPOCXEvents_EndOfStreamEventHandler cur;
                do {
                    cur = prev;
                    _WMPOCXEvents_EndOfStreamEventHandler v = ((_WMPOCXEvents_EndOfStreamEventHandler)(global::System.Delegate.Remove(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange(ref this.endOfStreamHandler,
                            v, cur);
                }
                while ((prev != cur));
            }
        }
        /// <summary>
        /// Event for PositionChange; handlers receive two doubles, the old position followed by the
        /// new one.
        /// </summary>
        public event _WMPOCXEvents_PositionChangeEventHandler PositionChangeDelegate {
            add {
                _WMPOCXEvents_PositionChangeEventHandler prev = this.positionChangeHandler;
                _WMPOCXEvents_PositionChangeEventHandler cur;
                do {
                    cur = prev;
                    _WMPOCXEvents_PositionChangeEventHandler v = ((_WMPOCXEvents_PositionChangeEventHandler)(global::System.Delegate.Combine(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange(ref this.positionChangeHandler,
                            v, cur);
                }
                while ((prev != cur));
            }
            remove {
                _WMPOCXEvents_PositionChangeEventHandler prev = this.positionChangeHandler;
                _WMPOCXEvents_PositionChangeEventHandler cur;
                do {
                    cur = prev;
                    _WMPOCXEvents_PositionChangeEventHandler v = ((_WMPOCXEvents_PositionChangeEventHandler)(global::System.Delegate.Remove(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange(ref this.positionChangeHandler,
                            v, cur);
                }
                while ((prev != cur));
            }
        }
        /// <summary>
        /// Event for MarkerHit; handlers receive the int MarkerNum.
        /// </summary>
        public event _WMPOCXEvents_MarkerHitEventHandler MarkerHitDelegate {
            add {
                _WMPOCXEvents_MarkerHitEventHandler prev = this.markerHitHandler;
                _WMPOCXEvents_MarkerHitEventHandler cur;
                do {
                    cur = prev;
                    _WMPOCXEvents_MarkerHitEventHandler v = ((_WMPOCXEvents_MarkerHitEventHandler)(global::System.Delegate.Combine(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange(ref this.markerHitHandler,
                            v, cur);
                }
                while ((prev != cur));
            }
            remove {
                _WMPOCXEvents_MarkerHitEventHandler prev = this.markerHitHandler;
                _WMPOCXEvents_MarkerHitEventHandler cur;
                do {
                    cur = prev;
                    _WMPOCXEvents_MarkerHitEventHandler v = ((_WMPOCXEvents_MarkerHitEventHandler)(global::System.Delegate.Remove(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange(ref this.markerHitHandler,
                            v, cur);
                }
                while ((prev != cur));
            }
        }
        /// <summary>
        /// Event for DurationUnitChange; handlers receive the int NewDurationUnit.
        /// </summary>
        public event _WMPOCXEvents_DurationUnitChangeEventHandler DurationUnitChangeDelegate {
            add {
                _WMPOCXEvents_DurationUnitChangeEventHandler prev = this.durationUnitChangeHandler;
                _WMPOCXEvents_DurationUnitChangeEventHandler cur;
                do {
                    cur = prev;
                    _WMPOCXEvents_DurationUnitChangeEventHandler v = ((_WMPOCXEvents_DurationUnitChangeEventHandler)(global::System.Delegate.Combine(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange(ref this.durationUnitChangeHandler,
                            v, cur);
                }
                while ((prev != cur));
            }
            remove {
                _WMPOCXEvents_DurationUnitChangeEventHandler prev = this.durationUnitChangeHandler;
                _WMPOCXEvents_DurationUnitChangeEventHandler cur;
                do {
                    cur = prev;
                    _WMPOCXEvents_DurationUnitChangeEventHandler v = ((_WMPOCXEvents_DurationUnitChangeEventHandler)(global::System.Delegate.Remove(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange(ref this.durationUnitChangeHandler,
                            v, cur);
                }
                while ((prev != cur));
            }
        }
        /// <summary>
        /// Event for CdromMediaChange; handlers receive the int CdromNum.
        /// </summary>
        public event _WMPOCXEvents_CdromMediaChangeEventHandler CdromMediaChangeDelegate {
            add {
                _WMPOCXEvents_CdromMediaChangeEventHandler prev = this.cdromMediaChangeHandler;
                _WMPOCXEvents_CdromMediaChangeEventHandler cur;
                do {
                    cur = prev;
                    _WMPOCXEvents_CdromMediaChangeEventHandler v = ((_WMPOCXEvents_CdromMediaChangeEventHandler)(global::System.Delegate.Combine(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange(ref this.cdromMediaChangeHandler,
                            v, cur);
                }
                while ((prev != cur));
            }
            remove {
                _WMPOCXEvents_CdromMediaChangeEventHandler prev = this.cdromMediaChangeHandler;
                _WMPOCXEvents_CdromMediaChangeEventHandler cur;
                do {
                    cur = prev;
                    _WMPOCXEvents_CdromMediaChangeEventHandler v = ((_WMPOCXEvents_CdromMediaChangeEventHandler)(global::System.Delegate.Remove(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange(ref this.cdromMediaChangeHandler,
                            v, cur);
                }
                while ((prev != cur));
            }
        }
        /// <summary>
        /// Event for PlaylistChange; handlers receive the Playlist object and a
        /// WMPPlaylistChangeEventType value.
        /// </summary>
        public event _WMPOCXEvents_PlaylistChangeEventHandler PlaylistChangeDelegate {
            add {
                _WMPOCXEvents_PlaylistChangeEventHandler prev = this.playlistChangeHandler;
                _WMPOCXEvents_PlaylistChangeEventHandler cur;
                do {
                    cur = prev;
                    _WMPOCXEvents_PlaylistChangeEventHandler v = ((_WMPOCXEvents_PlaylistChangeEventHandler)(global::System.Delegate.Combine(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange(ref this.playlistChangeHandler,
                            v, cur);
                }
                while ((prev != cur));
            }
            remove {
                _WMPOCXEvents_PlaylistChangeEventHandler prev = this.playlistChangeHandler;
                _WMPOCXEvents_PlaylistChangeEventHandler cur;
                do {
                    cur = prev;
                    _WMPOCXEvents_PlaylistChangeEventHandler v = ((_WMPOCXEvents_PlaylistChangeEventHandler)(global::System.Delegate.Remove(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange(ref this.playlistChangeHandler,
                            v, cur);
                }
                while ((prev != cur));
            }
        }
        /// <summary>
        /// Event for CurrentPlaylistChange; handlers receive only the WMPPlaylistChangeEventType
        /// value, with no playlist object.
        /// </summary>
        public event _WMPOCXEvents_CurrentPlaylistChangeEventHandler CurrentPlaylistChangeDelegate {
            add {
                _WMPOCXEvents_CurrentPlaylistChangeEventHandler prev = this.currentPlaylistChangeHandler;
                _WMPOCXEvents_CurrentPlaylistChangeEventHandler cur;
                do {
                    cur = prev;
                    _WMPOCXEvents_CurrentPlaylistChangeEventHandler v = ((_WMPOCXEvents_CurrentPlaylistChangeEventHandler)(global::System.Delegate.Combine(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange(ref this.currentPlaylistChangeHandler,
                            v, cur);
                }
                while ((prev != cur));
            }
            remove {
                _WMPOCXEvents_CurrentPlaylistChangeEventHandler prev = this.currentPlaylistChangeHandler;
                _WMPOCXEvents_CurrentPlaylistChangeEventHandler cur;
                do {
                    cur = prev;
                    _WMPOCXEvents_CurrentPlaylistChangeEventHandler v = ((_WMPOCXEvents_CurrentPlaylistChangeEventHandler)(global::System.Delegate.Remove(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange(ref this.currentPlaylistChangeHandler,
                            v, cur);
                }
                while ((prev != cur));
            }
        }
        /// <summary>
        /// Event for CurrentPlaylistItemAvailable; handlers receive the string bstrItemName.
        /// </summary>
        public event _WMPOCXEvents_CurrentPlaylistItemAvailableEventHandler CurrentPlaylistItemAvailableDelegate {
            add {
                _WMPOCXEvents_CurrentPlaylistItemAvailableEventHandler prev = this.currentPlaylistItemAvailableHandler;
                _WMPOCXEvents_CurrentPlaylistItemAvailableEventHandler cur;
                do {
                    cur = prev;
                    _WMPOCXEvents_CurrentPlaylistItemAvailableEventHandler v = ((_WMPOCXEvents_CurrentPlaylistItemAvailableEventHandler)(global::System.Delegate.Combine(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange(ref this.currentPlaylistItemAvailableHandler,
                            v, cur);
                }
                while ((prev != cur));
            }
            remove {
                _WMPOCXEvents_CurrentPlaylistItemAvailableEventHandler prev = this.currentPlaylistItemAvailableHandler;
                _WMPOCXEvents_CurrentPlaylistItemAvailableEventHandler cur;
                do {
                    cur = prev;
                    _WMPOCXEvents_CurrentPlaylistItemAvailableEventHandler v = ((_WMPOCXEvents_CurrentPlaylistItemAvailableEventHandler)(global::System.Delegate.Remove(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange(ref this.currentPlaylistItemAvailableHandler,
                            v, cur);
                }
                while ((prev != cur));
            }
        }
        /// <summary>
        /// Event for MediaChange; handlers receive the changed item as a plain object.
        /// </summary>
        public event _WMPOCXEvents_MediaChangeEventHandler MediaChangeDelegate {
            add {
                _WMPOCXEvents_MediaChangeEventHandler prev = this.mediaChangeHandler;
                _WMPOCXEvents_MediaChangeEventHandler cur;
                do {
                    cur = prev;
                    _WMPOCXEvents_MediaChangeEventHandler v = ((_WMPOCXEvents_MediaChangeEventHandler)(global::System.Delegate.Combine(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange(ref this.mediaChangeHandler,
                            v, cur);
                }
                while ((prev != cur));
            }
            remove {
                _WMPOCXEvents_MediaChangeEventHandler prev = this.mediaChangeHandler;
                _WMPOCXEvents_MediaChangeEventHandler cur;
                do {
                    cur = prev;
                    _WMPOCXEvents_MediaChangeEventHandler v = ((_WMPOCXEvents_MediaChangeEventHandler)(global::System.Delegate.Remove(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange(ref this.mediaChangeHandler,
                            v, cur);
                }
                while ((prev != cur));
            }
        }
        /// <summary>
        /// Event for CurrentMediaItemAvailable; handlers receive the string bstrItemName, just as
        /// CurrentPlaylistItemAvailable does, but through a separate field and list.
        /// </summary>
        public event _WMPOCXEvents_CurrentMediaItemAvailableEventHandler CurrentMediaItemAvailableDelegate {
            add {
                _WMPOCXEvents_CurrentMediaItemAvailableEventHandler prev = this.currentMediaItemAvailableHandler;
                _WMPOCXEvents_CurrentMediaItemAvailableEventHandler cur;
                do {
                    cur = prev;
                    _WMPOCXEvents_CurrentMediaItemAvailableEventHandler v = ((_WMPOCXEvents_CurrentMediaItemAvailableEventHandler)(global::System.Delegate.Combine(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange(ref this.currentMediaItemAvailableHandler,
                            v, cur);
                }
                while ((prev != cur));
            }
            remove {
                _WMPOCXEvents_CurrentMediaItemAvailableEventHandler prev = this.currentMediaItemAvailableHandler;
                _WMPOCXEvents_CurrentMediaItemAvailableEventHandler cur;
                do {
                    cur = prev;
                    _WMPOCXEvents_CurrentMediaItemAvailableEventHandler v = ((_WMPOCXEvents_CurrentMediaItemAvailableEventHandler)(global::System.Delegate.Remove(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange(ref this.currentMediaItemAvailableHandler,
                            v, cur);
                }
                while ((prev != cur));
            }
        }
        /// <summary>
        /// Event for CurrentItemChange; handlers receive pdispMedia as a plain object.
        /// </summary>
        public event _WMPOCXEvents_CurrentItemChangeEventHandler CurrentItemChangeDelegate {
            add {
                _WMPOCXEvents_CurrentItemChangeEventHandler prev = this.currentItemChangeHandler;
                _WMPOCXEvents_CurrentItemChangeEventHandler cur;
                do {
                    cur = prev;
                    _WMPOCXEvents_CurrentItemChangeEventHandler v = ((_WMPOCXEvents_CurrentItemChangeEventHandler)(global::System.Delegate.Combine(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange(ref this.currentItemChangeHandler,
                            v, cur);
                }
                while ((prev != cur));
            }
            remove {
                _WMPOCXEvents_CurrentItemChangeEventHandler prev = this.currentItemChangeHandler;
                _WMPOCXEvents_CurrentItemChangeEventHandler cur;
                do {
                    cur = prev;
                    _WMPOCXEvents_CurrentItemChangeEventHandler v = ((_WMPOCXEvents_CurrentItemChangeEventHandler)(global::System.Delegate.Remove(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange(ref this.currentItemChangeHandler,
                            v, cur);
                }
                while ((prev != cur));
            }
        }
        /// <summary>
        /// Event for MediaCollectionChange, a notification with no arguments.
        /// </summary>
        public event _WMPOCXEvents_MediaCollectionChangeEventHandler MediaCollectionChangeDelegate {
            add {
                _WMPOCXEvents_MediaCollectionChangeEventHandler prev = this.mediaCollectionChangeHandler;
                _WMPOCXEvents_MediaCollectionChangeEventHandler cur;
                do {
                    cur = prev;
                    _WMPOCXEvents_MediaCollectionChangeEventHandler v = ((_WMPOCXEvents_MediaCollectionChangeEventHandler)(global::System.Delegate.Combine(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange(ref this.mediaCollectionChangeHandler,
                            v, cur);
                }
                while ((prev != cur));
            }
            remove {
                _WMPOCXEvents_MediaCollectionChangeEventHandler prev = this.mediaCollectionChangeHandler;
                _WMPOCXEvents_MediaCollectionChangeEventHandler cur;
                do {
                    cur = prev;
                    _WMPOCXEvents_MediaCollectionChangeEventHandler v = ((_WMPOCXEvents_MediaCollectionChangeEventHandler)(global::System.Delegate.Remove(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange(ref this.mediaCollectionChangeHandler,
                            v, cur);
                }
                while ((prev != cur));
            }
        }
        /// <summary>
        /// Event for MediaCollectionAttributeStringAdded; handlers receive an attribute name and a
        /// value, both strings.
        /// </summary>
        public event _WMPOCXEvents_MediaCollectionAttributeStringAddedEventHandler MediaCollectionAttributeStringAddedDelegate {
            add {
                _WMPOCXEvents_MediaCollectionAttributeStringAddedEventHandler prev = this.mediaCollectionAttributeStringAddedHandler;
                _WMPOCXEvents_MediaCollectionAttributeStringAddedEventHandler cur;
                do {
                    cur = prev;
                    _WMPOCXEvents_MediaCollectionAttributeStringAddedEventHandler v = ((_WMPOCXEvents_MediaCollectionAttributeStringAddedEventHandler)(global::System.Delegate.Combine(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange(ref this.mediaCollectionAttributeStringAddedHandler,
                            v, cur);
                }
                while ((prev != cur));
            }
            remove {
                _WMPOCXEvents_MediaCollectionAttributeStringAddedEventHandler prev = this.mediaCollectionAttributeStringAddedHandler;
                _WMPOCXEvents_MediaCollectionAttributeStringAddedEventHandler cur;
                do {
                    cur = prev;
                    _WMPOCXEvents_MediaCollectionAttributeStringAddedEventHandler v = ((_WMPOCXEvents_MediaCollectionAttributeStringAddedEventHandler)(global::System.Delegate.Remove(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange(ref this.mediaCollectionAttributeStringAddedHandler,
                            v, cur);
                }
                while ((prev != cur));
            }
        }
        /// <summary>
        /// Event for MediaCollectionAttributeStringRemoved; it has the same two-string shape as the
        /// Added event but keeps a separate list.
        /// </summary>
        public event _WMPOCXEvents_MediaCollectionAttributeStringRemovedEventHandler MediaCollectionAttributeStringRemovedDelegate {
            add {
                _WMPOCXEvents_MediaCollectionAttributeStringRemovedEventHandler prev = this.mediaCollectionAttributeStringRemovedHandler;
                _WMPOCXEvents_MediaCollectionAttributeStringRemovedEventHandler cur;
                do {
                    cur = prev;
                    _WMPOCXEvents_MediaCollectionAttributeStringRemovedEventHandler v = ((_WMPOCXEvents_MediaCollectionAttributeStringRemovedEventHandler)(global::System.Delegate.Combine(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange(ref this.mediaCollectionAttributeStringRemovedHandler,
                            v, cur);
                }
                while ((prev != cur));
            }
            remove {
                _WMPOCXEvents_MediaCollectionAttributeStringRemovedEventHandler prev = this.mediaCollectionAttributeStringRemovedHandler;
                _WMPOCXEvents_MediaCollectionAttributeStringRemovedEventHandler cur;
                do {
                    cur = prev;
                    _WMPOCXEvents_MediaCollectionAttributeStringRemovedEventHandler v = ((_WMPOCXEvents_MediaCollectionAttributeStringRemovedEventHandler)(global::System.Delegate.Remove(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange(ref this.mediaCollectionAttributeStringRemovedHandler,
                            v, cur);
                }
                while ((prev != cur));
            }
        }
        /// <summary>
        /// Event for MediaCollectionAttributeStringChanged; handlers receive the name, then the old
        /// value, then the new value.
        /// </summary>
        public event _WMPOCXEvents_MediaCollectionAttributeStringChangedEventHandler MediaCollectionAttributeStringChangedDelegate {
            add {
                _WMPOCXEvents_MediaCollectionAttributeStringChangedEventHandler prev = this.mediaCollectionAttributeStringChangedHandler;
                _WMPOCXEvents_MediaCollectionAttributeStringChangedEventHandler cur;
                do {
                    cur = prev;
                    _WMPOCXEvents_MediaCollectionAttributeStringChangedEventHandler v = ((_WMPOCXEvents_MediaCollectionAttributeStringChangedEventHandler)(global::System.Delegate.Combine(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange(ref this.mediaCollectionAttributeStringChangedHandler,
                            v, cur);
                }
                while ((prev != cur));
            }
            remove {
                _WMPOCXEvents_MediaCollectionAttributeStringChangedEventHandler prev = this.mediaCollectionAttributeStringChangedHandler;
                _WMPOCXEvents_MediaCollectionAttributeStringChangedEventHandler cur;
                do {
                    cur = prev;
                    _WMPOCXEvents_MediaCollectionAttributeStringChangedEventHandler v = ((_WMPOCXEvents_MediaCollectionAttributeStringChangedEventHandler)(global::System.Delegate.Remove(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange(ref this.mediaCollectionAttributeStringChangedHandler,
                            v, cur);
                }
                while ((prev != cur));
            }
        }
        /// <summary>
        /// Event for PlaylistCollectionChange, a notification with no arguments.
        /// </summary>
        public event _WMPOCXEvents_PlaylistCollectionChangeEventHandler PlaylistCollectionChangeDelegate {
            add {
                _WMPOCXEvents_PlaylistCollectionChangeEventHandler prev = this.playlistCollectionChangeHandler;
                _WMPOCXEvents_PlaylistCollectionChangeEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_PlaylistCollectionChangeEventHandler v = ((_WMPOCXEvents_PlaylistCollectionChangeEventHandler)
                        (global::System.Delegate.Combine(cur, value)));
                    // Same compare-exchange step as the earlier events; the explicit type argument
                    // only spells out the generic overload the compiler would infer.
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_PlaylistCollectionChangeEventHandler>(ref this.playlistCollectionChangeHandler, v, cur);
                } while ((prev != cur));
            }
            remove {
                _WMPOCXEvents_PlaylistCollectionChangeEventHandler prev = this.playlistCollectionChangeHandler;
                _WMPOCXEvents_PlaylistCollectionChangeEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_PlaylistCollectionChangeEventHandler v = ((_WMPOCXEvents_PlaylistCollectionChangeEventHandler)
                        (global::System.Delegate.Remove(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_PlaylistCollectionChangeEventHandler>(ref this.playlistCollectionChangeHandler, v, cur);
                } while ((prev != cur));
            }
        }

        /// <summary>
        /// Event for PlaylistCollectionPlaylistAdded; handlers receive the string bstrPlaylistName.
        /// </summary>
        public event _WMPOCXEvents_PlaylistCollectionPlaylistAddedEventHandler PlaylistCollectionPlaylistAddedDelegate {
            add {
                _WMPOCXEvents_PlaylistCollectionPlaylistAddedEventHandler prev = this.playlistCollectionPlaylistAddedHandler;
                _WMPOCXEvents_PlaylistCollectionPlaylistAddedEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_PlaylistCollectionPlaylistAddedEventHandler v = ((_WMPOCXEvents_PlaylistCollectionPlaylistAddedEventHandler)
                        (global::System.Delegate.Combine(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_PlaylistCollectionPlaylistAddedEventHandler>(ref this.playlistCollectionPlaylistAddedHandler, v, cur);
                } while ((prev != cur));
            }
            remove {
                _WMPOCXEvents_PlaylistCollectionPlaylistAddedEventHandler prev = this.playlistCollectionPlaylistAddedHandler;
                _WMPOCXEvents_PlaylistCollectionPlaylistAddedEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_PlaylistCollectionPlaylistAddedEventHandler v = ((_WMPOCXEvents_PlaylistCollectionPlaylistAddedEventHandler)
                        (global::System.Delegate.Remove(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_PlaylistCollectionPlaylistAddedEventHandler>(ref this.playlistCollectionPlaylistAddedHandler, v, cur);
                } while ((prev != cur));
            }
        }

        /// <summary>
        /// Event for PlaylistCollectionPlaylistRemoved; handlers receive the string
        /// bstrPlaylistName.
        /// </summary>
        public event _WMPOCXEvents_PlaylistCollectionPlaylistRemovedEventHandler PlaylistCollectionPlaylistRemovedDelegate {
            add {
                _WMPOCXEvents_PlaylistCollectionPlaylistRemovedEventHandler prev = this.playlistCollectionPlaylistRemovedHandler;
                _WMPOCXEvents_PlaylistCollectionPlaylistRemovedEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_PlaylistCollectionPlaylistRemovedEventHandler v = ((_WMPOCXEvents_PlaylistCollectionPlaylistRemovedEventHandler)
                        (global::System.Delegate.Combine(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_PlaylistCollectionPlaylistRemovedEventHandler>(ref this.playlistCollectionPlaylistRemovedHandler, v, cur);
                } while ((prev != cur));
            }
            remove {
                _WMPOCXEvents_PlaylistCollectionPlaylistRemovedEventHandler prev = this.playlistCollectionPlaylistRemovedHandler;
                _WMPOCXEvents_PlaylistCollectionPlaylistRemovedEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_PlaylistCollectionPlaylistRemovedEventHandler v = ((_WMPOCXEvents_PlaylistCollectionPlaylistRemovedEventHandler)
                        (global::System.Delegate.Remove(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_PlaylistCollectionPlaylistRemovedEventHandler>(ref this.playlistCollectionPlaylistRemovedHandler, v, cur);
                } while ((prev != cur));
            }
        }

        /// <summary>
        /// Event for PlaylistCollectionPlaylistSetAsDeleted; handlers receive the playlist name and
        /// the bool varfIsDeleted.
        /// </summary>
        public event _WMPOCXEvents_PlaylistCollectionPlaylistSetAsDeletedEventHandler PlaylistCollectionPlaylistSetAsDeletedDelegate {
            add {
                _WMPOCXEvents_PlaylistCollectionPlaylistSetAsDeletedEventHandler prev = this.playlistCollectionPlaylistSetAsDeletedHandler;
                _WMPOCXEvents_PlaylistCollectionPlaylistSetAsDeletedEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_PlaylistCollectionPlaylistSetAsDeletedEventHandler v = ((_WMPOCXEvents_PlaylistCollectionPlaylistSetAsDeletedEventHandler)
                        (global::System.Delegate.Combine(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_PlaylistCollectionPlaylistSetAsDeletedEventHandler>(ref this.playlistCollectionPlaylistSetAsDeletedHandler, v, cur);
                } while ((prev != cur));
            }
            remove {
                _WMPOCXEvents_PlaylistCollectionPlaylistSetAsDeletedEventHandler prev = this.playlistCollectionPlaylistSetAsDeletedHandler;
                _WMPOCXEvents_PlaylistCollectionPlaylistSetAsDeletedEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_PlaylistCollectionPlaylistSetAsDeletedEventHandler v = ((_WMPOCXEvents_PlaylistCollectionPlaylistSetAsDeletedEventHandler)
                        (global::System.Delegate.Remove(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_PlaylistCollectionPlaylistSetAsDeletedEventHandler>(ref this.playlistCollectionPlaylistSetAsDeletedHandler, v, cur);
                } while ((prev != cur));
            }
        }
        /// <summary>
        /// Event for ModeChange; handlers receive the string ModeName and the bool NewValue.
        /// </summary>
        public event _WMPOCXEvents_ModeChangeEventHandler ModeChangeDelegate {
            add {
                _WMPOCXEvents_ModeChangeEventHandler prev = this.modeChangeHandler;
                _WMPOCXEvents_ModeChangeEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_ModeChangeEventHandler v = ((_WMPOCXEvents_ModeChangeEventHandler)
                        (global::System.Delegate.Combine(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_ModeChangeEventHandler>(ref this.modeChangeHandler, v, cur);
                } while ((prev != cur));
            }
            remove {
                _WMPOCXEvents_ModeChangeEventHandler prev = this.modeChangeHandler;
                _WMPOCXEvents_ModeChangeEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_ModeChangeEventHandler v = ((_WMPOCXEvents_ModeChangeEventHandler)
                        (global::System.Delegate.Remove(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_ModeChangeEventHandler>(ref this.modeChangeHandler, v, cur);
                } while ((prev != cur));
            }
        }
        /// <summary>
        /// Event for MediaError; handlers receive pMediaObject as a plain object.
        /// </summary>
        public event _WMPOCXEvents_MediaErrorEventHandler MediaErrorDelegate {
            add {
                _WMPOCXEvents_MediaErrorEventHandler prev = this.mediaErrorHandler;
                _WMPOCXEvents_MediaErrorEventHandler cur;
                do {
                    cur = prev;
                    _WMPOCXEvents_MediaErrorEventHandler v = ((_WMPOCXEvents_MediaErrorEventHandler)(global::System.Delegate.Combine(cur, value)));
                    // This add uses the inferred CompareExchange form while the matching remove
                    // spells out the type argument; both resolve to the same generic overload on
                    // the same field, so the two accessors still cooperate.
                    prev = global::System.Threading.Interlocked.CompareExchange(ref this.mediaErrorHandler,
                            v, cur);
                }
                while ((prev != cur));
            }
            remove {
                _WMPOCXEvents_MediaErrorEventHandler prev = this.mediaErrorHandler;
                _WMPOCXEvents_MediaErrorEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_MediaErrorEventHandler v = ((_WMPOCXEvents_MediaErrorEventHandler)
                        (global::System.Delegate.Remove(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_MediaErrorEventHandler>(ref this.mediaErrorHandler, v, cur);
                } while ((prev != cur));
            }
        }
        
        /// <summary>
        /// Event for OpenPlaylistSwitch; handlers receive pItem as a plain object.
        /// </summary>
        public event _WMPOCXEvents_OpenPlaylistSwitchEventHandler OpenPlaylistSwitchDelegate {
            add {
                _WMPOCXEvents_OpenPlaylistSwitchEventHandler prev = this.openPlaylistSwitchHandler;
                _WMPOCXEvents_OpenPlaylistSwitchEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_OpenPlaylistSwitchEventHandler v = ((_WMPOCXEvents_OpenPlaylistSwitchEventHandler)
                        (global::System.Delegate.Combine(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_OpenPlaylistSwitchEventHandler>(ref this.openPlaylistSwitchHandler, v, cur);
                } while ((prev != cur));
            }
            remove {
                _WMPOCXEvents_OpenPlaylistSwitchEventHandler prev = this.openPlaylistSwitchHandler;
                _WMPOCXEvents_OpenPlaylistSwitchEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_OpenPlaylistSwitchEventHandler v = ((_WMPOCXEvents_OpenPlaylistSwitchEventHandler)
                        (global::System.Delegate.Remove(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_OpenPlaylistSwitchEventHandler>(ref this.openPlaylistSwitchHandler, v, cur);
                } while ((prev != cur));
            }
        }
        /// <summary>
        /// Event for DomainChange; handlers receive the string strDomain.
        /// </summary>
        public event _WMPOCXEvents_DomainChangeEventHandler DomainChangeDelegate {
            add {
                _WMPOCXEvents_DomainChangeEventHandler prev = this.domainChangeHandler;
                _WMPOCXEvents_DomainChangeEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_DomainChangeEventHandler v = ((_WMPOCXEvents_DomainChangeEventHandler)
                        (global::System.Delegate.Combine(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_DomainChangeEventHandler>(ref this.domainChangeHandler, v, cur);
                } while ((prev != cur));
            }
            remove {
                _WMPOCXEvents_DomainChangeEventHandler prev = this.domainChangeHandler;
                _WMPOCXEvents_DomainChangeEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_DomainChangeEventHandler v = ((_WMPOCXEvents_DomainChangeEventHandler)
                        (global::System.Delegate.Remove(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_DomainChangeEventHandler>(ref this.domainChangeHandler, v, cur);
                } while ((prev != cur));
            }
        }

        /// <summary>
        /// Event for SwitchedToPlayerApplication, a notification with no arguments.
        /// </summary>
        public event _WMPOCXEvents_SwitchedToPlayerApplicationEventHandler SwitchedToPlayerApplicationDelegate {
            add {
                _WMPOCXEvents_SwitchedToPlayerApplicationEventHandler prev = this.switchedToPlayerApplicationHandler;
                _WMPOCXEvents_SwitchedToPlayerApplicationEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_SwitchedToPlayerApplicationEventHandler v = ((_WMPOCXEvents_SwitchedToPlayerApplicationEventHandler)
                        (global::System.Delegate.Combine(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_SwitchedToPlayerApplicationEventHandler>(ref this.switchedToPlayerApplicationHandler, v, cur);
                } while ((prev != cur));
            }
            remove {
                _WMPOCXEvents_SwitchedToPlayerApplicationEventHandler prev = this.switchedToPlayerApplicationHandler;
                _WMPOCXEvents_SwitchedToPlayerApplicationEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_SwitchedToPlayerApplicationEventHandler v = ((_WMPOCXEvents_SwitchedToPlayerApplicationEventHandler)
                        (global::System.Delegate.Remove(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_SwitchedToPlayerApplicationEventHandler>(ref this.switchedToPlayerApplicationHandler, v, cur);
                } while ((prev != cur));
            }
        }

        /// <summary>
        /// Event for SwitchedToControl, a notification with no arguments; its list is separate from
        /// that of SwitchedToPlayerApplication.
        /// </summary>
        public event _WMPOCXEvents_SwitchedToControlEventHandler SwitchedToControlDelegate {
            add {
                _WMPOCXEvents_SwitchedToControlEventHandler prev = this.switchedToControlHandler;
                _WMPOCXEvents_SwitchedToControlEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_SwitchedToControlEventHandler v = ((_WMPOCXEvents_SwitchedToControlEventHandler)
                        (global::System.Delegate.Combine(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_SwitchedToControlEventHandler>(ref this.switchedToControlHandler, v, cur);
                } while ((prev != cur));
            }
            remove {
                _WMPOCXEvents_SwitchedToControlEventHandler prev = this.switchedToControlHandler;
                _WMPOCXEvents_SwitchedToControlEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_SwitchedToControlEventHandler v = ((_WMPOCXEvents_SwitchedToControlEventHandler)
                        (global::System.Delegate.Remove(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_SwitchedToControlEventHandler>(ref this.switchedToControlHandler, v, cur);
                } while ((prev != cur));
            }
        }

        /// <summary>
        /// Event for PlayerDockedStateChange, a notification with no arguments.
        /// </summary>
        public event _WMPOCXEvents_PlayerDockedStateChangeEventHandler PlayerDockedStateChangeDelegate {
            add {
                _WMPOCXEvents_PlayerDockedStateChangeEventHandler prev = this.playerDockedStateChangeHandler;
                _WMPOCXEvents_PlayerDockedStateChangeEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_PlayerDockedStateChangeEventHandler v = ((_WMPOCXEvents_PlayerDockedStateChangeEventHandler)
                        (global::System.Delegate.Combine(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_PlayerDockedStateChangeEventHandler>(ref this.playerDockedStateChangeHandler, v, cur);
                } while ((prev != cur));
            }
            remove {
                _WMPOCXEvents_PlayerDockedStateChangeEventHandler prev = this.playerDockedStateChangeHandler;
                _WMPOCXEvents_PlayerDockedStateChangeEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_PlayerDockedStateChangeEventHandler v = ((_WMPOCXEvents_PlayerDockedStateChangeEventHandler)
                        (global::System.Delegate.Remove(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_PlayerDockedStateChangeEventHandler>(ref this.playerDockedStateChangeHandler, v, cur);
                } while ((prev != cur));
            }
        }

        /// <summary>
        /// Event for PlayerReconnect, a notification with no arguments.
        /// </summary>
        public event _WMPOCXEvents_PlayerReconnectEventHandler PlayerReconnectDelegate {
            add {
                _WMPOCXEvents_PlayerReconnectEventHandler prev = this.playerReconnectHandler;
                _WMPOCXEvents_PlayerReconnectEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_PlayerReconnectEventHandler v = ((_WMPOCXEvents_PlayerReconnectEventHandler)
                        (global::System.Delegate.Combine(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_PlayerReconnectEventHandler>(ref this.playerReconnectHandler, v, cur);
                } while ((prev != cur));
            }
            remove {
                _WMPOCXEvents_PlayerReconnectEventHandler prev = this.playerReconnectHandler;
                _WMPOCXEvents_PlayerReconnectEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_PlayerReconnectEventHandler v = ((_WMPOCXEvents_PlayerReconnectEventHandler)
                        (global::System.Delegate.Remove(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_PlayerReconnectEventHandler>(ref this.playerReconnectHandler, v, cur);
                } while ((prev != cur));
            }
        }
        
        /// <summary>
        /// Event for Click; handlers receive nButton and nShiftState as shorts, then fX and fY as
        /// ints.
        /// </summary>
        public event _WMPOCXEvents_ClickEventHandler ClickDelegate {
            add {
                _WMPOCXEvents_ClickEventHandler prev = this.clickHandler;
                _WMPOCXEvents_ClickEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_ClickEventHandler v = ((_WMPOCXEvents_ClickEventHandler)
                        (global::System.Delegate.Combine(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_ClickEventHandler>(ref this.clickHandler, v, cur);
                } while ((prev != cur));
            }
            remove {
                _WMPOCXEvents_ClickEventHandler prev = this.clickHandler;
                _WMPOCXEvents_ClickEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_ClickEventHandler v = ((_WMPOCXEvents_ClickEventHandler)
                        (global::System.Delegate.Remove(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_ClickEventHandler>(ref this.clickHandler, v, cur);
                } while ((prev != cur));
            }
        }

        /// <summary>
        /// Event for DoubleClick; it has the same four parameters as Click, but a double click
        /// reaches only the handlers attached here.
        /// </summary>
        public event _WMPOCXEvents_DoubleClickEventHandler DoubleClickDelegate {
            add {
                _WMPOCXEvents_DoubleClickEventHandler prev = this.doubleClickHandler;
                _WMPOCXEvents_DoubleClickEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_DoubleClickEventHandler v = ((_WMPOCXEvents_DoubleClickEventHandler)
                        (global::System.Delegate.Combine(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_DoubleClickEventHandler>(ref this.doubleClickHandler, v, cur);
                } while ((prev != cur));
            }
            remove {
                _WMPOCXEvents_DoubleClickEventHandler prev = this.doubleClickHandler;
                _WMPOCXEvents_DoubleClickEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_DoubleClickEventHandler v = ((_WMPOCXEvents_DoubleClickEventHandler)
                        (global::System.Delegate.Remove(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_DoubleClickEventHandler>(ref this.doubleClickHandler, v, cur);
                } while ((prev != cur));
            }
        }

        /// <summary>
        /// Event for KeyDown; handlers receive nKeyCode and nShiftState, both shorts.
        /// </summary>
        public event _WMPOCXEvents_KeyDownEventHandler KeyDownDelegate {
            add {
                _WMPOCXEvents_KeyDownEventHandler prev = this.keyDownHandler;
                _WMPOCXEvents_KeyDownEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_KeyDownEventHandler v = ((_WMPOCXEvents_KeyDownEventHandler)
                        (global::System.Delegate.Combine(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_KeyDownEventHandler>(ref this.keyDownHandler, v, cur);
                } while ((prev != cur));
            }
            remove {
                _WMPOCXEvents_KeyDownEventHandler prev = this.keyDownHandler;
                _WMPOCXEvents_KeyDownEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_KeyDownEventHandler v = ((_WMPOCXEvents_KeyDownEventHandler)
                        (global::System.Delegate.Remove(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_KeyDownEventHandler>(ref this.keyDownHandler, v, cur);
                } while ((prev != cur));
            }
        }

        /// <summary>
        /// Event for KeyPress; handlers receive a single short, nKeyAscii.
        /// </summary>
        public event _WMPOCXEvents_KeyPressEventHandler KeyPressDelegate {
            add {
                _WMPOCXEvents_KeyPressEventHandler prev = this.keyPressHandler;
                _WMPOCXEvents_KeyPressEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_KeyPressEventHandler v = ((_WMPOCXEvents_KeyPressEventHandler)
                        (global::System.Delegate.Combine(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_KeyPressEventHandler>(ref this.keyPressHandler, v, cur);
                } while ((prev != cur));
            }
            remove {
                _WMPOCXEvents_KeyPressEventHandler prev = this.keyPressHandler;
                _WMPOCXEvents_KeyPressEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_KeyPressEventHandler v = ((_WMPOCXEvents_KeyPressEventHandler)
                        (global::System.Delegate.Remove(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_KeyPressEventHandler>(ref this.keyPressHandler, v, cur);
                } while ((prev != cur));
            }
        }

        /// <summary>
        /// Event for KeyUp; it has the same two shorts as KeyDown.
        /// </summary>
        public event _WMPOCXEvents_KeyUpEventHandler KeyUpDelegate {
            add {
                _WMPOCXEvents_KeyUpEventHandler prev = this.keyUpHandler;
                _WMPOCXEvents_KeyUpEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_KeyUpEventHandler v = ((_WMPOCXEvents_KeyUpEventHandler)
                        (global::System.Delegate.Combine(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_KeyUpEventHandler>(ref this.keyUpHandler, v, cur);
                } while ((prev != cur));
            }
            remove {
                _WMPOCXEvents_KeyUpEventHandler prev = this.keyUpHandler;
                _WMPOCXEvents_KeyUpEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_KeyUpEventHandler v = ((_WMPOCXEvents_KeyUpEventHandler)
                        (global::System.Delegate.Remove(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_KeyUpEventHandler>(ref this.keyUpHandler, v, cur);
                } while ((prev != cur));
            }
        }

        /// <summary>
        /// Event for MouseDown; it has the same four parameters as Click.
        /// </summary>
        public event _WMPOCXEvents_MouseDownEventHandler MouseDownDelegate {
            add {
                _WMPOCXEvents_MouseDownEventHandler prev = this.mouseDownHandler;
                _WMPOCXEvents_MouseDownEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_MouseDownEventHandler v = ((_WMPOCXEvents_MouseDownEventHandler)
                        (global::System.Delegate.Combine(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_MouseDownEventHandler>(ref this.mouseDownHandler, v, cur);
                } while ((prev != cur));
            }
            remove {
                _WMPOCXEvents_MouseDownEventHandler prev = this.mouseDownHandler;
                _WMPOCXEvents_MouseDownEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_MouseDownEventHandler v = ((_WMPOCXEvents_MouseDownEventHandler)
                        (global::System.Delegate.Remove(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_MouseDownEventHandler>(ref this.mouseDownHandler, v, cur);
                } while ((prev != cur));
            }
        }

        /// <summary>
        /// Event for MouseMove; it has the same four parameters as Click. The add and remove loops
        /// cost the same however often the notification fires, since they run only on subscription
        /// changes.
        /// </summary>
        public event _WMPOCXEvents_MouseMoveEventHandler MouseMoveDelegate {
            add {
                _WMPOCXEvents_MouseMoveEventHandler prev = this.mouseMoveHandler;
                _WMPOCXEvents_MouseMoveEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_MouseMoveEventHandler v = ((_WMPOCXEvents_MouseMoveEventHandler)
                        (global::System.Delegate.Combine(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_MouseMoveEventHandler>(ref this.mouseMoveHandler, v, cur);
                } while ((prev != cur));
            }
            remove {
                _WMPOCXEvents_MouseMoveEventHandler prev = this.mouseMoveHandler;
                _WMPOCXEvents_MouseMoveEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_MouseMoveEventHandler v = ((_WMPOCXEvents_MouseMoveEventHandler)
                        (global::System.Delegate.Remove(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_MouseMoveEventHandler>(ref this.mouseMoveHandler, v, cur);
                } while ((prev != cur));
            }
        }

        /// <summary>
        /// Event for MouseUp; it has the same four parameters as Click.
        /// </summary>
        public event _WMPOCXEvents_MouseUpEventHandler MouseUpDelegate {
            add {
                _WMPOCXEvents_MouseUpEventHandler prev = this.mouseUpHandler;
                _WMPOCXEvents_MouseUpEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_MouseUpEventHandler v = ((_WMPOCXEvents_MouseUpEventHandler)
                        (global::System.Delegate.Combine(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_MouseUpEventHandler>(ref this.mouseUpHandler, v, cur);
                } while ((prev != cur));
            }
            remove {
                _WMPOCXEvents_MouseUpEventHandler prev = this.mouseUpHandler;
                _WMPOCXEvents_MouseUpEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_MouseUpEventHandler v = ((_WMPOCXEvents_MouseUpEventHandler)
                        (global::System.Delegate.Remove(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_MouseUpEventHandler>(ref this.mouseUpHandler, v, cur);
                } while ((prev != cur));
            }
        }

        /// <summary>
        /// Event for DeviceConnect; handlers receive an IWMPSyncDevice reference.
        /// </summary>
        public event _WMPOCXEvents_DeviceConnectEventHandler DeviceConnectDelegate {
            add {
                _WMPOCXEvents_DeviceConnectEventHandler prev = this.deviceConnectHandler;
                _WMPOCXEvents_DeviceConnectEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_DeviceConnectEventHandler v = ((_WMPOCXEvents_DeviceConnectEventHandler)
                        (global::System.Delegate.Combine(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_DeviceConnectEventHandler>(ref this.deviceConnectHandler, v, cur);
                } while ((prev != cur));
            }
            remove {
                _WMPOCXEvents_DeviceConnectEventHandler prev = this.deviceConnectHandler;
                _WMPOCXEvents_DeviceConnectEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_DeviceConnectEventHandler v = ((_WMPOCXEvents_DeviceConnectEventHandler)
                        (global::System.Delegate.Remove(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_DeviceConnectEventHandler>(ref this.deviceConnectHandler, v, cur);
                } while ((prev != cur));
            }
        }

        /// <summary>
        /// Event for DeviceDisconnect; handlers receive an IWMPSyncDevice reference, like
        /// DeviceConnect, but the two lists are kept apart.
        /// </summary>
        public event _WMPOCXEvents_DeviceDisconnectEventHandler DeviceDisconnectDelegate {
            add {
                _WMPOCXEvents_DeviceDisconnectEventHandler prev = this.deviceDisconnectHandler;
                _WMPOCXEvents_DeviceDisconnectEventHandler cur;
                do {
                    cur = prev;
                    _WMPOCXEvents_DeviceDisconnectEventHandler v = ((_WMPOCXEvents_DeviceDisconnectEventHandler)
                        (global::System.Delegate.Combine(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_DeviceDisconnectEventHandler>(ref this.deviceDisconnectHandler, v, cur);
                } while ((prev != cur));
            }
            remove {
                _WMPOCXEvents_DeviceDisconnectEventHandler prev = this.deviceDisconnectHandler;
                _WMPOCXEvents_DeviceDisconnectEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_DeviceDisconnectEventHandler v = ((_WMPOCXEvents_DeviceDisconnectEventHandler)
                        (global::System.Delegate.Remove(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_DeviceDisconnectEventHandler>(ref this.deviceDisconnectHandler, v, cur);
                } while ((prev != cur));
            }
        }
        
        /// <summary>
        /// Event for DeviceStatusChange; handlers receive the device and a WMPDeviceStatus value.
        /// </summary>
        public event _WMPOCXEvents_DeviceStatusChangeEventHandler DeviceStatusChangeDelegate {
            add {
                _WMPOCXEvents_DeviceStatusChangeEventHandler prev = this.deviceStatusChangeHandler;
                _WMPOCXEvents_DeviceStatusChangeEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_DeviceStatusChangeEventHandler v = ((_WMPOCXEvents_DeviceStatusChangeEventHandler)
                        (global::System.Delegate.Combine(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_DeviceStatusChangeEventHandler>(ref this.deviceStatusChangeHandler, v, cur);
                } while ((prev != cur));
            }
            remove {
                _WMPOCXEvents_DeviceStatusChangeEventHandler prev = this.deviceStatusChangeHandler;
                _WMPOCXEvents_DeviceStatusChangeEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_DeviceStatusChangeEventHandler v = ((_WMPOCXEvents_DeviceStatusChangeEventHandler)
                        (global::System.Delegate.Remove(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_DeviceStatusChangeEventHandler>(ref this.deviceStatusChangeHandler, v, cur);
                } while ((prev != cur));
            }
        }

        /// <summary>
        /// Event for DeviceSyncStateChange; handlers receive the device and a WMPSyncState value.
        /// </summary>
        public event _WMPOCXEvents_DeviceSyncStateChangeEventHandler DeviceSyncStateChangeDelegate {
            add {
                _WMPOCXEvents_DeviceSyncStateChangeEventHandler prev = this.deviceSyncStateChangeHandler;
                _WMPOCXEvents_DeviceSyncStateChangeEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_DeviceSyncStateChangeEventHandler v = ((_WMPOCXEvents_DeviceSyncStateChangeEventHandler)
                        (global::System.Delegate.Combine(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_DeviceSyncStateChangeEventHandler>(ref this.deviceSyncStateChangeHandler, v, cur);
                } while ((prev != cur));
            }
            remove {
                _WMPOCXEvents_DeviceSyncStateChangeEventHandler prev = this.deviceSyncStateChangeHandler;
                _WMPOCXEvents_DeviceSyncStateChangeEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_DeviceSyncStateChangeEventHandler v = ((_WMPOCXEvents_DeviceSyncStateChangeEventHandler)
                        (global::System.Delegate.Remove(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_DeviceSyncStateChangeEventHandler>(ref this.deviceSyncStateChangeHandler, v, cur);
                } while ((prev != cur));
            }
        }

        /// <summary>
        /// Event for DeviceSyncError; handlers receive the device and pMedia as a plain object.
        /// </summary>
        public event _WMPOCXEvents_DeviceSyncErrorEventHandler DeviceSyncErrorDelegate {
            add {
                _WMPOCXEvents_DeviceSyncErrorEventHandler prev = this.deviceSyncErrorHandler;
                _WMPOCXEvents_DeviceSyncErrorEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_DeviceSyncErrorEventHandler v = ((_WMPOCXEvents_DeviceSyncErrorEventHandler)
                        (global::System.Delegate.Combine(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_DeviceSyncErrorEventHandler>(ref this.deviceSyncErrorHandler, v, cur);
                } while ((prev != cur));
            }
            remove {
                _WMPOCXEvents_DeviceSyncErrorEventHandler prev = this.deviceSyncErrorHandler;
                _WMPOCXEvents_DeviceSyncErrorEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_DeviceSyncErrorEventHandler v = ((_WMPOCXEvents_DeviceSyncErrorEventHandler)
                        (global::System.Delegate.Remove(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_DeviceSyncErrorEventHandler>(ref this.deviceSyncErrorHandler, v, cur);
                } while ((prev != cur));
            }
        }

        /// <summary>
        /// Event for CreatePartnershipComplete; handlers receive the device and a uint hrResult.
        /// </summary>
        public event _WMPOCXEvents_CreatePartnershipCompleteEventHandler CreatePartnershipCompleteDelegate {
            add {
                _WMPOCXEvents_CreatePartnershipCompleteEventHandler prev = this.createPartnershipCompleteHandler;
                _WMPOCXEvents_CreatePartnershipCompleteEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_CreatePartnershipCompleteEventHandler v = ((_WMPOCXEvents_CreatePartnershipCompleteEventHandler)
                        (global::System.Delegate.Combine(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_CreatePartnershipCompleteEventHandler>(ref this.createPartnershipCompleteHandler, v, cur);
                } while ((prev != cur));
            }
            remove {
                _WMPOCXEvents_CreatePartnershipCompleteEventHandler prev = this.createPartnershipCompleteHandler;
                _WMPOCXEvents_CreatePartnershipCompleteEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_CreatePartnershipCompleteEventHandler v = ((_WMPOCXEvents_CreatePartnershipCompleteEventHandler)
                        (global::System.Delegate.Remove(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_CreatePartnershipCompleteEventHandler>(ref this.createPartnershipCompleteHandler, v, cur);
                } while ((prev != cur));
            }
        }

        /// <summary>
        /// Event for DeviceEstimation; handlers receive the device, a uint hrResult and two long
        /// values.
        /// </summary>
        public event _WMPOCXEvents_DeviceEstimationEventHandler DeviceEstimationDelegate {
            add {
                _WMPOCXEvents_DeviceEstimationEventHandler prev = this.deviceEstimationHandler;
                _WMPOCXEvents_DeviceEstimationEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_DeviceEstimationEventHandler v = ((_WMPOCXEvents_DeviceEstimationEventHandler)
                        (global::System.Delegate.Combine(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_DeviceEstimationEventHandler>(ref this.deviceEstimationHandler, v, cur);
                } while ((prev != cur));
            }
            remove {
                _WMPOCXEvents_DeviceEstimationEventHandler prev = this.deviceEstimationHandler;
                _WMPOCXEvents_DeviceEstimationEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_DeviceEstimationEventHandler v = ((_WMPOCXEvents_DeviceEstimationEventHandler)
                        (global::System.Delegate.Remove(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_DeviceEstimationEventHandler>(ref this.deviceEstimationHandler, v, cur);
                } while ((prev != cur));
            }
        }

        /// <summary>
        /// Event for CdromRipStateChange; handlers receive an IWMPCdromRip reference and a
        /// WMPRipState value.
        /// </summary>
        public event _WMPOCXEvents_CdromRipStateChangeEventHandler CdromRipStateChangeDelegate {
            add {
                _WMPOCXEvents_CdromRipStateChangeEventHandler prev = this.cdromRipStateChangeHandler;
                _WMPOCXEvents_CdromRipStateChangeEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_CdromRipStateChangeEventHandler v = ((_WMPOCXEvents_CdromRipStateChangeEventHandler)
                        (global::System.Delegate.Combine(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_CdromRipStateChangeEventHandler>(ref this.cdromRipStateChangeHandler, v, cur);
                } while ((prev != cur));
            }
            remove {
                _WMPOCXEvents_CdromRipStateChangeEventHandler prev = this.cdromRipStateChangeHandler;
                _WMPOCXEvents_CdromRipStateChangeEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_CdromRipStateChangeEventHandler v = ((_WMPOCXEvents_CdromRipStateChangeEventHandler)
                        (global::System.Delegate.Remove(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_CdromRipStateChangeEventHandler>(ref this.cdromRipStateChangeHandler, v, cur);
                } while ((prev != cur));
            }
        }

        /// <summary>
        /// Event for CdromRipMediaError; handlers receive the IWMPCdromRip reference and pMedia as
        /// a plain object.
        /// </summary>
        public event _WMPOCXEvents_CdromRipMediaErrorEventHandler CdromRipMediaErrorDelegate {
            add {
                _WMPOCXEvents_CdromRipMediaErrorEventHandler prev = this.cdromRipMediaErrorHandler;
                _WMPOCXEvents_CdromRipMediaErrorEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_CdromRipMediaErrorEventHandler v = ((_WMPOCXEvents_CdromRipMediaErrorEventHandler)
                        (global::System.Delegate.Combine(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_CdromRipMediaErrorEventHandler>(ref this.cdromRipMediaErrorHandler, v, cur);
                } while ((prev != cur));
            }
            remove {
                _WMPOCXEvents_CdromRipMediaErrorEventHandler prev = this.cdromRipMediaErrorHandler;
                _WMPOCXEvents_CdromRipMediaErrorEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_CdromRipMediaErrorEventHandler v = ((_WMPOCXEvents_CdromRipMediaErrorEventHandler)
                        (global::System.Delegate.Remove(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_CdromRipMediaErrorEventHandler>(ref this.cdromRipMediaErrorHandler, v, cur);
                } while ((prev != cur));
            }
        }

        /// <summary>
        /// Event for CdromBurnStateChange; handlers receive an IWMPCdromBurn reference and a
        /// WMPBurnState value.
        /// </summary>
        public event _WMPOCXEvents_CdromBurnStateChangeEventHandler CdromBurnStateChangeDelegate {
            add {
                _WMPOCXEvents_CdromBurnStateChangeEventHandler prev = this.cdromBurnStateChangeHandler;
                _WMPOCXEvents_CdromBurnStateChangeEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_CdromBurnStateChangeEventHandler v = ((_WMPOCXEvents_CdromBurnStateChangeEventHandler)
                        (global::System.Delegate.Combine(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_CdromBurnStateChangeEventHandler>(ref this.cdromBurnStateChangeHandler, v, cur);
                } while ((prev != cur));
            }
            remove {
                _WMPOCXEvents_CdromBurnStateChangeEventHandler prev = this.cdromBurnStateChangeHandler;
                _WMPOCXEvents_CdromBurnStateChangeEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_CdromBurnStateChangeEventHandler v = ((_WMPOCXEvents_CdromBurnStateChangeEventHandler)
                        (global::System.Delegate.Remove(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_CdromBurnStateChangeEventHandler>(ref this.cdromBurnStateChangeHandler, v, cur);
                } while ((prev != cur));
            }
        }
        
        /// <summary>
        /// Event for CdromBurnMediaError; handlers receive the IWMPCdromBurn reference and pMedia
        /// as a plain object.
        /// </summary>
        public event _WMPOCXEvents_CdromBurnMediaErrorEventHandler CdromBurnMediaErrorDelegate {
            add {
                _WMPOCXEvents_CdromBurnMediaErrorEventHandler prev = this.cdromBurnMediaErrorHandler;
                _WMPOCXEvents_CdromBurnMediaErrorEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_CdromBurnMediaErrorEventHandler v = ((_WMPOCXEvents_CdromBurnMediaErrorEventHandler)
                        (global::System.Delegate.Combine(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_CdromBurnMediaErrorEventHandler>(ref this.cdromBurnMediaErrorHandler, v, cur);
                } while ((prev != cur));
            }
            remove {
                _WMPOCXEvents_CdromBurnMediaErrorEventHandler prev = this.cdromBurnMediaErrorHandler;
                _WMPOCXEvents_CdromBurnMediaErrorEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_CdromBurnMediaErrorEventHandler v = ((_WMPOCXEvents_CdromBurnMediaErrorEventHandler)
                        (global::System.Delegate.Remove(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_CdromBurnMediaErrorEventHandler>(ref this.cdromBurnMediaErrorHandler, v, cur);
                } while ((prev != cur));
            }
        }

        /// <summary>
        /// Event for CdromBurnError; handlers receive the IWMPCdromBurn reference and a uint
        /// hrError.
        /// </summary>
        public event _WMPOCXEvents_CdromBurnErrorEventHandler CdromBurnErrorDelegate {
            add {
                _WMPOCXEvents_CdromBurnErrorEventHandler prev = this.cdromBurnErrorHandler;
                _WMPOCXEvents_CdromBurnErrorEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_CdromBurnErrorEventHandler v = ((_WMPOCXEvents_CdromBurnErrorEventHandler)
                        (global::System.Delegate.Combine(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_CdromBurnErrorEventHandler>(ref this.cdromBurnErrorHandler, v, cur);
                } while ((prev != cur));
            }
            remove {
                _WMPOCXEvents_CdromBurnErrorEventHandler prev = this.cdromBurnErrorHandler;
                _WMPOCXEvents_CdromBurnErrorEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_CdromBurnErrorEventHandler v = ((_WMPOCXEvents_CdromBurnErrorEventHandler)
                        (global::System.Delegate.Remove(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_CdromBurnErrorEventHandler>(ref this.cdromBurnErrorHandler, v, cur);
                } while ((prev != cur));
            }
        }

        /// <summary>
        /// Event for LibraryConnect; handlers receive an IWMPLibrary reference.
        /// </summary>
        public event _WMPOCXEvents_LibraryConnectEventHandler LibraryConnectDelegate {
            add {
                _WMPOCXEvents_LibraryConnectEventHandler prev = this.libraryConnectHandler;
                _WMPOCXEvents_LibraryConnectEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_LibraryConnectEventHandler v = ((_WMPOCXEvents_LibraryConnectEventHandler)
                        (global::System.Delegate.Combine(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_LibraryConnectEventHandler>(ref this.libraryConnectHandler, v, cur);
                } while ((prev != cur));
            }
            remove {
                _WMPOCXEvents_LibraryConnectEventHandler prev = this.libraryConnectHandler;
                _WMPOCXEvents_LibraryConnectEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_LibraryConnectEventHandler v = ((_WMPOCXEvents_LibraryConnectEventHandler)
                        (global::System.Delegate.Remove(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_LibraryConnectEventHandler>(ref this.libraryConnectHandler, v, cur);
                } while ((prev != cur));
            }
        }

        /// <summary>
        /// Event for LibraryDisconnect; handlers receive an IWMPLibrary reference through a list
        /// separate from LibraryConnect's.
        /// </summary>
        public event _WMPOCXEvents_LibraryDisconnectEventHandler LibraryDisconnectDelegate {
            add {
                _WMPOCXEvents_LibraryDisconnectEventHandler prev = this.libraryDisconnectHandler;
                _WMPOCXEvents_LibraryDisconnectEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_LibraryDisconnectEventHandler v = ((_WMPOCXEvents_LibraryDisconnectEventHandler)
                        (global::System.Delegate.Combine(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_LibraryDisconnectEventHandler>(ref this.libraryDisconnectHandler, v, cur);
                } while ((prev != cur));
            }
            remove {
                _WMPOCXEvents_LibraryDisconnectEventHandler prev = this.libraryDisconnectHandler;
                _WMPOCXEvents_LibraryDisconnectEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_LibraryDisconnectEventHandler v = ((_WMPOCXEvents_LibraryDisconnectEventHandler)
                        (global::System.Delegate.Remove(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_LibraryDisconnectEventHandler>(ref this.libraryDisconnectHandler, v, cur);
                } while ((prev != cur));
            }
        }

        /// <summary>
        /// Event for FolderScanStateChange; handlers receive a WMPFolderScanState value.
        /// </summary>
        public event _WMPOCXEvents_FolderScanStateChangeEventHandler FolderScanStateChangeDelegate {
            add {
                _WMPOCXEvents_FolderScanStateChangeEventHandler prev = this.folderScanStateChangeHandler;
                _WMPOCXEvents_FolderScanStateChangeEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_FolderScanStateChangeEventHandler v = ((_WMPOCXEvents_FolderScanStateChangeEventHandler)
                        (global::System.Delegate.Combine(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_FolderScanStateChangeEventHandler>(ref this.folderScanStateChangeHandler, v, cur);
                } while ((prev != cur));
            }
            remove {
                _WMPOCXEvents_FolderScanStateChangeEventHandler prev = this.folderScanStateChangeHandler;
                _WMPOCXEvents_FolderScanStateChangeEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_FolderScanStateChangeEventHandler v = ((_WMPOCXEvents_FolderScanStateChangeEventHandler)
                        (global::System.Delegate.Remove(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_FolderScanStateChangeEventHandler>(ref this.folderScanStateChangeHandler, v, cur);
                } while ((prev != cur));
            }
        }

        /// <summary>
        /// Event for StringCollectionChange; handlers receive the collection object, a
        /// WMPStringCollectionChangeEventType value and an int index.
        /// </summary>
        public event _WMPOCXEvents_StringCollectionChangeEventHandler StringCollectionChangeDelegate {
            add {
                _WMPOCXEvents_StringCollectionChangeEventHandler prev = this.stringCollectionChangeHandler;
                _WMPOCXEvents_StringCollectionChangeEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_StringCollectionChangeEventHandler v = ((_WMPOCXEvents_StringCollectionChangeEventHandler)
                        (global::System.Delegate.Combine(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_StringCollectionChangeEventHandler>(ref this.stringCollectionChangeHandler, v, cur);
                } while ((prev != cur));
            }
            remove {
                _WMPOCXEvents_StringCollectionChangeEventHandler prev = this.stringCollectionChangeHandler;
                _WMPOCXEvents_StringCollectionChangeEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_StringCollectionChangeEventHandler v = ((_WMPOCXEvents_StringCollectionChangeEventHandler)
                        (global::System.Delegate.Remove(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_StringCollectionChangeEventHandler>(ref this.stringCollectionChangeHandler, v, cur);
                } while ((prev != cur));
            }
        }

        /// <summary>
        /// Event for MediaCollectionMediaAdded; handlers receive pdispMedia as a plain object.
        /// </summary>
        public event _WMPOCXEvents_MediaCollectionMediaAddedEventHandler MediaCollectionMediaAddedDelegate {
            add {
                _WMPOCXEvents_MediaCollectionMediaAddedEventHandler prev = this.mediaCollectionMediaAddedHandler;
                _WMPOCXEvents_MediaCollectionMediaAddedEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_MediaCollectionMediaAddedEventHandler v = ((_WMPOCXEvents_MediaCollectionMediaAddedEventHandler)
                        (global::System.Delegate.Combine(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_MediaCollectionMediaAddedEventHandler>(ref this.mediaCollectionMediaAddedHandler, v, cur);
                } while ((prev != cur));
            }
            remove {
                _WMPOCXEvents_MediaCollectionMediaAddedEventHandler prev = this.mediaCollectionMediaAddedHandler;
                _WMPOCXEvents_MediaCollectionMediaAddedEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_MediaCollectionMediaAddedEventHandler v = ((_WMPOCXEvents_MediaCollectionMediaAddedEventHandler)
                        (global::System.Delegate.Remove(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_MediaCollectionMediaAddedEventHandler>(ref this.mediaCollectionMediaAddedHandler, v, cur);
                } while ((prev != cur));
            }
        }

        /// <summary>
        /// Event for MediaCollectionMediaRemoved; handlers receive pdispMedia as a plain object,
        /// through a list separate from the Added event's.
        /// </summary>
        public event _WMPOCXEvents_MediaCollectionMediaRemovedEventHandler MediaCollectionMediaRemovedDelegate {
            add {
                _WMPOCXEvents_MediaCollectionMediaRemovedEventHandler prev = this.mediaCollectionMediaRemovedHandler;
                _WMPOCXEvents_MediaCollectionMediaRemovedEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_MediaCollectionMediaRemovedEventHandler v = ((_WMPOCXEvents_MediaCollectionMediaRemovedEventHandler)
                        (global::System.Delegate.Combine(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_MediaCollectionMediaRemovedEventHandler>(ref this.mediaCollectionMediaRemovedHandler, v, cur);
                } while ((prev != cur));
            }
            remove {
                _WMPOCXEvents_MediaCollectionMediaRemovedEventHandler prev = this.mediaCollectionMediaRemovedHandler;
                _WMPOCXEvents_MediaCollectionMediaRemovedEventHandler cur;
                do
                {
                    cur = prev;
                    _WMPOCXEvents_MediaCollectionMediaRemovedEventHandler v = ((_WMPOCXEvents_MediaCollectionMediaRemovedEventHandler)
                        (global::System.Delegate.Remove(cur, value)));
                    prev = global::System.Threading.Interlocked.CompareExchange<global::Interop.WMPLib._WMPOCXEvents_MediaCollectionMediaRemovedEventHandler>(ref this.mediaCollectionMediaRemovedHandler, v, cur);
                } while ((prev != cur));
            }
        }
        
        /// <summary>
        /// Explicit implementation, reachable only through an _WMPOCXEvents reference to this
        /// object. NewState is passed through unchanged. With no subscribers the call returns doing
        /// nothing; otherwise every handler in the list runs synchronously on the calling thread,
        /// and an exception from one skips the rest and propagates to the caller.
        /// </summary>
        void Interop.WMPLib._WMPOCXEvents.OpenStateChange(int NewState) {
            if ((this.openStateChangeHandler != null)) {
                this.openStateChangeHandler(NewState);
            }
        }
        
        /// <summary>
        /// Delivers NewState unchanged to each PlayStateChange subscriber; the null check means a
        /// notification nobody subscribed to is dropped rather than raising an error back to the
        /// caller.
        /// </summary>
        void Interop.WMPLib._WMPOCXEvents.PlayStateChange(int NewState) {
            if ((this.playStateChangeHandler != null)) {
                this.playStateChangeHandler(NewState);
            }
        }
        
        /// <summary>
        /// Passes LangID through without checking or mapping it, so any int the caller sends
        /// reaches the handlers as it is.
        /// </summary>
        void Interop.WMPLib._WMPOCXEvents.AudioLanguageChange(int LangID) {
            if ((this.audioLanguageChangeHandler != null)) {
                this.audioLanguageChangeHandler(LangID);
            }
        }
        
        /// <summary>
        /// Invokes each StatusChange subscriber with no arguments, in subscription order; an
        /// exception thrown by one propagates back to the interface caller and skips the handlers
        /// after it.
        /// </summary>
        void Interop.WMPLib._WMPOCXEvents.StatusChange() {
            if ((this.statusChangeHandler != null)) {
                this.statusChangeHandler();
            }
        }
        
        /// <summary>
        /// Forwards scType and Param in that order without inspecting them; null or empty strings
        /// pass through unchanged, so handlers see exactly what the caller sent.
        /// </summary>
        void Interop.WMPLib._WMPOCXEvents.ScriptCommand(string scType, string Param) {
            if ((this.scriptCommandHandler != null)) {
                this.scriptCommandHandler(scType, Param);
            }
        }
        
        /// <summary>
        /// Runs every NewStream subscriber once per call. A handler added twice through the event
        /// runs twice here.
        /// </summary>
        void Interop.WMPLib._WMPOCXEvents.NewStream() {
            if ((this.newStreamHandler != null)) {
                this.newStreamHandler();
            }
        }
        
        /// <summary>
        /// Hands Result to each Disconnect subscriber unchanged; this class does not interpret or
        /// record the value.
        /// </summary>
        void Interop.WMPLib._WMPOCXEvents.Disconnect(int Result) {
            if ((this.disconnectHandler != null)) {
                this.disconnectHandler(Result);
            }
        }
        
        /// <summary>
        /// Forwards Start as it arrives, so handlers can tell the true and false calls apart.
        /// </summary>
        void Interop.WMPLib._WMPOCXEvents.Buffering(bool Start) {
            if ((this.bufferingHandler != null)) {
                this.bufferingHandler(Start);
            }
        }

        /// <summary>
        /// Invokes the Error subscribers with no data. When none are attached the call does
        /// nothing, so an Error with no handler leaves no trace in this class.
        /// </summary>
        void Interop.WMPLib._WMPOCXEvents.Error() {
            if ((this.errorHandler != null)) {
                this.errorHandler();
            }
        }
        
        /// <summary>
        /// Passes WarningType, Param and Description through in declared order; the integers are
        /// not range-checked and the string may be null.
        /// </summary>
        void Interop.WMPLib._WMPOCXEvents.Warning(int WarningType, int Param, string Description) {
            if ((this.warningHandler != null)) {
                this.warningHandler(WarningType, Param, Description);
            }
        }
        
        /// <summary>
        /// Forwards Result to every EndOfStream subscriber unchanged.
        /// </summary>
        void Interop.WMPLib._WMPOCXEvents.EndOfStream(int Result) {
            if ((this.endOfStreamHandler != null)) {
                this.endOfStreamHandler(Result);
            }
        }
        
        /// <summary>
        /// Preserves argument order: a call with oldPosition 12.5 and newPosition 30.0 reaches each
        /// handler as (12.5, 30.0). Nothing here compares or clamps the two values.
        /// </summary>
        void Interop.WMPLib._WMPOCXEvents.PositionChange(double oldPosition, double newPosition) {
            if ((this.positionChangeHandler != null)) {
                this.positionChangeHandler(oldPosition, newPosition);
            }
        }
        
        /// <summary>
        /// Passes MarkerNum unchanged; any int, including zero or a negative value, reaches the
        /// handlers.
        /// </summary>
        void Interop.WMPLib._WMPOCXEvents.MarkerHit(int MarkerNum) {
            if ((this.markerHitHandler != null)) {
                this.markerHitHandler(MarkerNum);
            }
        }
        
        /// <summary>
        /// Forwards NewDurationUnit to the DurationUnitChange subscribers as is.
        /// </summary>
        void Interop.WMPLib._WMPOCXEvents.DurationUnitChange(int NewDurationUnit) {
            if ((this.durationUnitChangeHandler != null)) {
                this.durationUnitChangeHandler(NewDurationUnit);
            }
        }
        
        /// <summary>
        /// Forwards CdromNum as is; no lookup or validation happens here.
        /// </summary>
        void Interop.WMPLib._WMPOCXEvents.CdromMediaChange(int CdromNum) {
            if ((this.cdromMediaChangeHandler != null)) {
                this.cdromMediaChangeHandler(CdromNum);
            }
        }
        
        /// <summary>
        /// Passes the Playlist object reference and the change value straight through. Nothing
        /// casts the object or checks that change is a defined member of its enum.
        /// </summary>
        void Interop.WMPLib._WMPOCXEvents.PlaylistChange(object Playlist, WMPPlaylistChangeEventType change) {
            if ((this.playlistChangeHandler != null)) {
                this.playlistChangeHandler(Playlist, change);
            }
        }
        
        /// <summary>
        /// Forwards the change value alone to CurrentPlaylistChange subscribers.
        /// </summary>
        void Interop.WMPLib._WMPOCXEvents.CurrentPlaylistChange(WMPPlaylistChangeEventType change) {
            if ((this.currentPlaylistChangeHandler != null)) {
                this.currentPlaylistChangeHandler(change);
            }
        }
        
        /// <summary>
        /// Forwards bstrItemName unchanged, including a null or empty string.
        /// </summary>
        void Interop.WMPLib._WMPOCXEvents.CurrentPlaylistItemAvailable(string bstrItemName) {
            if ((this.currentPlaylistItemAvailableHandler != null)) {
                this.currentPlaylistItemAvailableHandler(bstrItemName);
            }
        }
        
        /// <summary>
        /// Passes Item as the same object reference it received; this class keeps no copy or
        /// reference after the call returns.
        /// </summary>
        void Interop.WMPLib._WMPOCXEvents.MediaChange(object Item) {
            if ((this.mediaChangeHandler != null)) {
                this.mediaChangeHandler(Item);
            }
        }
        
        /// <summary>
        /// Forwards bstrItemName to the CurrentMediaItemAvailable subscribers, a different list
        /// from CurrentPlaylistItemAvailable even though the signature matches.
        /// </summary>
        void Interop.WMPLib._WMPOCXEvents.CurrentMediaItemAvailable(string bstrItemName) {
            if ((this.currentMediaItemAvailableHandler != null)) {
                this.currentMediaItemAvailableHandler(bstrItemName);
            }
        }
        
        /// <summary>
        /// Passes pdispMedia straight to each CurrentItemChange subscriber.
        /// </summary>
        void Interop.WMPLib._WMPOCXEvents.CurrentItemChange(object pdispMedia) {
            if ((this.currentItemChangeHandler != null)) {
                this.currentItemChangeHandler(pdispMedia);
            }
        }
        
        /// <summary>
        /// Invokes the MediaCollectionChange subscribers with no arguments.
        /// </summary>
        void Interop.WMPLib._WMPOCXEvents.MediaCollectionChange() {
            if ((this.mediaCollectionChangeHandler != null)) {
                this.mediaCollectionChangeHandler();
            }
        }
        
        /// <summary>
        /// Forwards the attribute name and value in that order.
        /// </summary>
        void Interop.WMPLib._WMPOCXEvents.MediaCollectionAttributeStringAdded(string bstrAttribName, string bstrAttribVal) {
            if ((this.mediaCollectionAttributeStringAddedHandler != null)) {
                this.mediaCollectionAttributeStringAddedHandler(bstrAttribName, bstrAttribVal);
            }
        }
        
        /// <summary>
        /// Forwards the attribute name and the removed value in that order.
        /// </summary>
        void Interop.WMPLib._WMPOCXEvents.MediaCollectionAttributeStringRemoved(string bstrAttribName, string bstrAttribVal) {
            if ((this.mediaCollectionAttributeStringRemovedHandler != null)) {
                this.mediaCollectionAttributeStringRemovedHandler(bstrAttribName, bstrAttribVal);
            }
        }
        
        /// <summary>
        /// Preserves the order name, old value, new value: a call with a name and the values "x"
        /// and "y" reaches handlers with "x" second and "y" third.
        /// </summary>
        void Interop.WMPLib._WMPOCXEvents.MediaCollectionAttributeStringChanged(string bstrAttribName, string bstrOldAttribVal, string bstrNewAttribVal) {
            if ((this.mediaCollectionAttributeStringChangedHandler != null)) {
                this.mediaCollectionAttributeStringChangedHandler(bstrAttribName, bstrOldAttribVal, bstrNewAttribVal);
            }
        }

        /// <summary>
        /// Invokes the PlaylistCollectionChange subscribers with no arguments.
        /// </summary>
        void Interop.WMPLib._WMPOCXEvents.PlaylistCollectionChange() {
            if ((this.playlistCollectionChangeHandler != null)) {
                this.playlistCollectionChangeHandler();
            }
        }

        /// <summary>
        /// Forwards bstrPlaylistName to each PlaylistCollectionPlaylistAdded subscriber.
        /// </summary>
        void Interop.WMPLib._WMPOCXEvents.PlaylistCollectionPlaylistAdded(string bstrPlaylistName) {
            if ((this.playlistCollectionPlaylistAddedHandler != null)) {
                this.playlistCollectionPlaylistAddedHandler(bstrPlaylistName);
            }
        }

        /// <summary>
        /// Forwards bstrPlaylistName to each PlaylistCollectionPlaylistRemoved subscriber.
        /// </summary>
        void Interop.WMPLib._WMPOCXEvents.PlaylistCollectionPlaylistRemoved(string bstrPlaylistName) {
            if ((this.playlistCollectionPlaylistRemovedHandler != null)) {
                this.playlistCollectionPlaylistRemovedHandler(bstrPlaylistName);
            }
        }

        /// <summary>
        /// Forwards the name and the bool flag in that order; the same handler list receives both
        /// true and false calls.
        /// </summary>
        void Interop.WMPLib._WMPOCXEvents.PlaylistCollectionPlaylistSetAsDeleted(string bstrPlaylistName, bool varfIsDeleted) {
            if ((this.playlistCollectionPlaylistSetAsDeletedHandler != null)) {
                this.playlistCollectionPlaylistSetAsDeletedHandler(bstrPlaylistName, varfIsDeleted);
            }
        }
        
        /// <summary>
        /// Forwards ModeName and NewValue unchanged.
        /// </summary>
        void Interop.WMPLib._WMPOCXEvents.ModeChange(string ModeName, bool NewValue) {
            if ((this.modeChangeHandler != null)) {
                this.modeChangeHandler(ModeName, NewValue);
            }
        }
        
        /// <summary>
        /// Passes pMediaObject through as a plain object; any casting to a richer type is left to
        /// the handlers.
        /// </summary>
        void Interop.WMPLib._WMPOCXEvents.MediaError(object pMediaObject) {
            if ((this.mediaErrorHandler != null)) {
                this.mediaErrorHandler(pMediaObject);
            }
        }

        /// <summary>
        /// Passes pItem unchanged to each OpenPlaylistSwitch subscriber.
        /// </summary>
        void Interop.WMPLib._WMPOCXEvents.OpenPlaylistSwitch(object pItem) {
            if ((this.openPlaylistSwitchHandler != null)) {
                this.openPlaylistSwitchHandler(pItem);
            }
        }
        
        /// <summary>
        /// Forwards strDomain unchanged.
        /// </summary>
        void Interop.WMPLib._WMPOCXEvents.DomainChange(string strDomain) {
            if ((this.domainChangeHandler != null)) {
                this.domainChangeHandler(strDomain);
            }
        }
        
        /// <summary>
        /// Invokes the SwitchedToPlayerApplication subscribers with no arguments.
        /// </summary>
        void Interop.WMPLib._WMPOCXEvents.SwitchedToPlayerApplication() {
            if ((this.switchedToPlayerApplicationHandler != null)) {
                this.switchedToPlayerApplicationHandler();
            }
        }
        
        /// <summary>
        /// Invokes the SwitchedToControl subscribers with no arguments.
        /// </summary>
        void Interop.WMPLib._WMPOCXEvents.SwitchedToControl() {
            if ((this.switchedToControlHandler != null)) {
                this.switchedToControlHandler();
            }
        }
        
        /// <summary>
        /// Invokes the PlayerDockedStateChange subscribers with no arguments.
        /// </summary>
        void Interop.WMPLib._WMPOCXEvents.PlayerDockedStateChange() {
            if ((this.playerDockedStateChangeHandler != null)) {
                this.playerDockedStateChangeHandler();
            }
        }
        
        /// <summary>
        /// Invokes the PlayerReconnect subscribers with no arguments.
        /// </summary>
        void Interop.WMPLib._WMPOCXEvents.PlayerReconnect() {
            if ((this.playerReconnectHandler != null)) {
                this.playerReconnectHandler();
            }
        }
        
        /// <summary>
        /// Forwards all four values in declared order: nButton, nShiftState, fX, fY. The
        /// coordinates are not translated or bounded here.
        /// </summary>
        void Interop.WMPLib._WMPOCXEvents.Click(short nButton, short nShiftState, int fX, int fY) {
            if ((this.clickHandler != null)) {
                this.clickHandler(nButton, nShiftState, fX, fY);
            }
        }
        
        /// <summary>
        /// Same forwarding as Click, into the separate DoubleClick list.
        /// </summary>
        void Interop.WMPLib._WMPOCXEvents.DoubleClick(short nButton, short nShiftState, int fX, int fY) {
            if ((this.doubleClickHandler != null)) {
                this.doubleClickHandler(nButton, nShiftState, fX, fY);
            }
        }

        /// <summary>
        /// Forwards nKeyCode and nShiftState unchanged.
        /// </summary>
        void Interop.WMPLib._WMPOCXEvents.KeyDown(short nKeyCode, short nShiftState) {
            if ((this.keyDownHandler != null)) {
                this.keyDownHandler(nKeyCode, nShiftState);
            }
        }

        /// <summary>
        /// Forwards the single short unchanged; no character conversion happens here.
        /// </summary>
        void Interop.WMPLib._WMPOCXEvents.KeyPress(short nKeyAscii) {
            if ((this.keyPressHandler != null)) {
                this.keyPressHandler(nKeyAscii);
            }
        }

        /// <summary>
        /// Forwards nKeyCode and nShiftState unchanged, to the KeyUp list rather than the KeyDown
        /// one.
        /// </summary>
        void Interop.WMPLib._WMPOCXEvents.KeyUp(short nKeyCode, short nShiftState) {
            if ((this.keyUpHandler != null)) {
                this.keyUpHandler(nKeyCode, nShiftState);
            }
        }

        /// <summary>
        /// Forwards the four mouse values in declared order to the MouseDown list.
        /// </summary>
        void Interop.WMPLib._WMPOCXEvents.MouseDown(short nButton, short nShiftState, int fX, int fY) {
            if ((this.mouseDownHandler != null)) {
                this.mouseDownHandler(nButton, nShiftState, fX, fY);
            }
        }

        /// <summary>
        /// Forwards the four mouse values to the MouseMove list. Each call runs the whole list
        /// synchronously, so slow handlers delay the caller on every call.
        /// </summary>
        void Interop.WMPLib._WMPOCXEvents.MouseMove(short nButton, short nShiftState, int fX, int fY) {
            if ((this.mouseMoveHandler != null)) {
                this.mouseMoveHandler(nButton, nShiftState, fX, fY);
            }
        }

        /// <summary>
        /// Forwards the four mouse values to the MouseUp list.
        /// </summary>
        void Interop.WMPLib._WMPOCXEvents.MouseUp(short nButton, short nShiftState, int fX, int fY) {
            if ((this.mouseUpHandler != null)) {
                this.mouseUpHandler(nButton, nShiftState, fX, fY);
            }
        }

        /// <summary>
        /// Passes the IWMPSyncDevice reference through as received; null is not checked.
        /// </summary>
        void Interop.WMPLib._WMPOCXEvents.DeviceConnect(Interop.WMPLib.IWMPSyncDevice pDevice) {
            if ((this.deviceConnectHandler != null)) {
                this.deviceConnectHandler(pDevice);
            }
        }

        /// <summary>
        /// Passes the IWMPSyncDevice reference to the DeviceDisconnect subscribers as received.
        /// </summary>
        void Interop.WMPLib._WMPOCXEvents.DeviceDisconnect(Interop.WMPLib.IWMPSyncDevice pDevice) {
            if ((this.deviceDisconnectHandler != null)) {
                this.deviceDisconnectHandler(pDevice);
            }
        }
        
        /// <summary>
        /// Forwards the device and NewStatus; the enum value is not validated.
        /// </summary>
        void Interop.WMPLib._WMPOCXEvents.DeviceStatusChange(Interop.WMPLib.IWMPSyncDevice pDevice, WMPDeviceStatus NewStatus) {
            if ((this.deviceStatusChangeHandler != null)) {
                this.deviceStatusChangeHandler(pDevice, NewStatus);
            }
        }

        /// <summary>
        /// Forwards the device and NewState; the enum value is not validated.
        /// </summary>
        void Interop.WMPLib._WMPOCXEvents.DeviceSyncStateChange(Interop.WMPLib.IWMPSyncDevice pDevice, WMPSyncState NewState) {
            if ((this.deviceSyncStateChangeHandler != null)) {
                this.deviceSyncStateChangeHandler(pDevice, NewState);
            }
        }

        /// <summary>
        /// Forwards the device and the pMedia object unchanged.
        /// </summary>
        void Interop.WMPLib._WMPOCXEvents.DeviceSyncError(Interop.WMPLib.IWMPSyncDevice pDevice, object pMedia) {
            if ((this.deviceSyncErrorHandler != null)) {
                this.deviceSyncErrorHandler(pDevice, pMedia);
            }
        }

        /// <summary>
        /// Forwards the device and hrResult unchanged; this class does not test hrResult for any
        /// particular value.
        /// </summary>
        void Interop.WMPLib._WMPOCXEvents.CreatePartnershipComplete(Interop.WMPLib.IWMPSyncDevice pDevice, uint hrResult) {
            if ((this.createPartnershipCompleteHandler != null)) {
                this.createPartnershipCompleteHandler(pDevice, hrResult);
            }
        }

        /// <summary>
        /// Forwards all four arguments in order. The two long values are passed as they are, with
        /// no arithmetic, so this method involves no overflow or unit conversion.
        /// </summary>
        void Interop.WMPLib._WMPOCXEvents.DeviceEstimation(Interop.WMPLib.IWMPSyncDevice pDevice, uint hrResult, long qwEstimatedUsedSpace, long qwEstimatedSpace) {
            if ((this.deviceEstimationHandler != null)) {
                this.deviceEstimationHandler(pDevice, hrResult, qwEstimatedUsedSpace, qwEstimatedSpace);
            }
        }

        /// <summary>
        /// Forwards the IWMPCdromRip reference and the WMPRipState value unchanged.
        /// </summary>
        void Interop.WMPLib._WMPOCXEvents.CdromRipStateChange(Interop.WMPLib.IWMPCdromRip pCdromRip, WMPRipState wmprs) {
            if ((this.cdromRipStateChangeHandler != null)) {
                this.cdromRipStateChangeHandler(pCdromRip, wmprs);
            }
        }

        /// <summary>
        /// Forwards the rip reference and the pMedia object unchanged.
        /// </summary>
        void Interop.WMPLib._WMPOCXEvents.CdromRipMediaError(Interop.WMPLib.IWMPCdromRip pCdromRip, object pMedia) {
            if ((this.cdromRipMediaErrorHandler != null)) {
                this.cdromRipMediaErrorHandler(pCdromRip, pMedia);
            }
        }

        /// <summary>
        /// Forwards the IWMPCdromBurn reference and the WMPBurnState value unchanged.
        /// </summary>
        void Interop.WMPLib._WMPOCXEvents.CdromBurnStateChange(Interop.WMPLib.IWMPCdromBurn pCdromBurn, WMPBurnState wmpbs) {
            if ((this.cdromBurnStateChangeHandler != null)) {
                this.cdromBurnStateChangeHandler(pCdromBurn, wmpbs);
            }
        }
        
        /// <summary>
        /// Forwards the burn reference and the pMedia object unchanged.
        /// </summary>
        void Interop.WMPLib._WMPOCXEvents.CdromBurnMediaError(Interop.WMPLib.IWMPCdromBurn pCdromBurn, object pMedia) {
            if ((this.cdromBurnMediaErrorHandler != null)) {
                this.cdromBurnMediaErrorHandler(pCdromBurn, pMedia);
            }
        }

        /// <summary>
        /// Forwards the burn reference and hrError unchanged; no interpretation of the code happens
        /// here.
        /// </summary>
        void Interop.WMPLib._WMPOCXEvents.CdromBurnError(Interop.WMPLib.IWMPCdromBurn pCdromBurn, uint hrError) {
            if ((this.cdromBurnErrorHandler != null)) {
                this.cdromBurnErrorHandler(pCdromBurn, hrError);
            }
        }

        /// <summary>
        /// Passes the IWMPLibrary reference to each LibraryConnect subscriber.
        /// </summary>
        void Interop.WMPLib._WMPOCXEvents.LibraryConnect(Interop.WMPLib.IWMPLibrary pLibrary) {
            if ((this.libraryConnectHandler != null)) {
                this.libraryConnectHandler(pLibrary);
            }
        }

        /// <summary>
        /// Passes the IWMPLibrary reference to each LibraryDisconnect subscriber.
        /// </summary>
        void Interop.WMPLib._WMPOCXEvents.LibraryDisconnect(Interop.WMPLib.IWMPLibrary pLibrary) {
            if ((this.libraryDisconnectHandler != null)) {
                this.libraryDisconnectHandler(pLibrary);
            }
        }

        /// <summary>
        /// Forwards the WMPFolderScanState value unchanged.
        /// </summary>
        void Interop.WMPLib._WMPOCXEvents.FolderScanStateChange(WMPFolderScanState wmpfss) {
            if ((this.folderScanStateChangeHandler != null)) {
                this.folderScanStateChangeHandler(wmpfss);
            }
        }

        /// <summary>
        /// Forwards the collection object, the change value and lCollectionIndex in that order; the
        /// index is not range-checked against the collection.
        /// </summary>
        void Interop.WMPLib._WMPOCXEvents.StringCollectionChange(object pdispStringCollection, WMPStringCollectionChangeEventType change, int lCollectionIndex) {
            if ((this.stringCollectionChangeHandler != null)) {
                this.stringCollectionChangeHandler(pdispStringCollection, change, lCollectionIndex);
            }
        }

        /// <summary>
        /// Passes pdispMedia to each MediaCollectionMediaAdded subscriber.
        /// </summary>
        void Interop.WMPLib._WMPOCXEvents.MediaCollectionMediaAdded(object pdispMedia) {
            if ((this.mediaCollectionMediaAddedHandler != null)) {
                this.mediaCollectionMediaAddedHandler(pdispMedia);
            }
        }

        /// <summary>
        /// Passes pdispMedia to each MediaCollectionMediaRemoved subscriber.
        /// </summary>
        void Interop.WMPLib._WMPOCXEvents.MediaCollectionMediaRemoved(object pdispMedia) {
            if ((this.mediaCollectionMediaRemovedHandler != null)) {
                this.mediaCollectionMediaRemovedHandler(pdispMedia);
            }
        }

        /// <summary>
        /// Replaces the whole OpenStateChange list with deleg in one plain assignment, bypassing
        /// the compare-exchange loop. Handlers added earlier through OpenStateChangeDelegate are
        /// dropped, and passing null has the same effect as Clear_OpenStateChangeDelegate.
        /// </summary>
        public void Set_OpenStateChangeDelegate(_WMPOCXEvents_OpenStateChangeEventHandler deleg) {
            this.openStateChangeHandler = deleg;
        }

        /// <summary>
        /// Delegate equality compares invocation lists in order, so this is true only when the
        /// stored list is exactly deleg. With two subscribers, asking about either one alone
        /// returns false; passing null returns true when nothing is attached.
        /// </summary>
        public System.Boolean Is_OpenStateChangeDelegate(_WMPOCXEvents_OpenStateChangeEventHandler deleg) {
            return (this.openStateChangeHandler == deleg);
        }

        /// <summary>
        /// Detaches every OpenStateChange handler at once, including ones added through the event
        /// accessor; later calls are ignored until a handler is added again.
        /// </summary>
        public void Clear_OpenStateChangeDelegate() {
            this.openStateChangeHandler = null;
        }

        /// <summary>
        /// Overwrites playStateChangeHandler outright. If this write lands between an add
        /// accessor's snapshot and its exchange, that exchange fails and the add retries on top of
        /// deleg, so the added handler survives; if it lands after the exchange, the added handler
        /// is discarded.
        /// </summary>
        public void Set_PlayStateChangeDelegate(_WMPOCXEvents_PlayStateChangeEventHandler deleg) {
            this.playStateChangeHandler = deleg;
        }

        /// <summary>
        /// Delegate == compares target and method, not object identity, so a freshly created
        /// delegate for the same method on the same target counts as equal to a stored single
        /// handler.
        /// </summary>
        public System.Boolean Is_PlayStateChangeDelegate(_WMPOCXEvents_PlayStateChangeEventHandler deleg) {
            return (this.playStateChangeHandler == deleg);
        }

        /// <summary>
        /// Nulls the field; a PlayStateChange already being delivered still finishes with the list
        /// it read before this write.
        /// </summary>
        public void Clear_PlayStateChangeDelegate() {
            this.playStateChangeHandler = null;
        }

        /// <summary>
        /// Stores deleg as given. A multicast deleg is kept whole, so each of its handlers runs on
        /// the next AudioLanguageChange.
        /// </summary>
        public void Set_AudioLanguageChangeDelegate(_WMPOCXEvents_AudioLanguageChangeEventHandler deleg) {
            this.audioLanguageChangeHandler = deleg;
        }

        /// <summary>
        /// Reflects the list only at the moment of the read; a concurrent subscribe or unsubscribe
        /// can change the answer right after this returns.
        /// </summary>
        public System.Boolean Is_AudioLanguageChangeDelegate(_WMPOCXEvents_AudioLanguageChangeEventHandler deleg) {
            return (this.audioLanguageChangeHandler == deleg);
        }

        /// <summary>
        /// Empties the AudioLanguageChange list; unlike the remove accessor it needs no particular
        /// handler and never retries.
        /// </summary>
        public void Clear_AudioLanguageChangeDelegate() {
            this.audioLanguageChangeHandler = null;
        }

        /// <summary>
        /// Direct assignment for StatusChange. The event accessors and this method write the same
        /// field, so whichever writes last decides the list.
        /// </summary>
        public void Set_StatusChangeDelegate(_WMPOCXEvents_StatusChangeEventHandler deleg) {
            this.statusChangeHandler = deleg;
        }

        /// <summary>
        /// True when the field equals deleg; calling it with null is a quick test for no
        /// subscribers.
        /// </summary>
        public System.Boolean Is_StatusChangeDelegate(_WMPOCXEvents_StatusChangeEventHandler deleg) {
            return (this.statusChangeHandler == deleg);
        }

        /// <summary>
        /// Same effect as Set_StatusChangeDelegate(null).
        /// </summary>
        public void Clear_StatusChangeDelegate() {
            this.statusChangeHandler = null;
        }

        /// <summary>
        /// Replaces the ScriptCommand list with deleg; handlers added earlier with += stop
        /// receiving calls once this write is visible to the calling thread.
        /// </summary>
        public void Set_ScriptCommandDelegate(_WMPOCXEvents_ScriptCommandEventHandler deleg) {
            this.scriptCommandHandler = deleg;
        }

        /// <summary>
        /// Returns false whenever more than one handler is attached, even if deleg is among them,
        /// because a multicast list equals only a delegate with the same full invocation list.
        /// </summary>
        public System.Boolean Is_ScriptCommandDelegate(_WMPOCXEvents_ScriptCommandEventHandler deleg) {
            return (this.scriptCommandHandler == deleg);
        }

        /// <summary>
        /// Drops all ScriptCommand handlers in one write.
        /// </summary>
        public void Clear_ScriptCommandDelegate() {
            this.scriptCommandHandler = null;
        }

        /// <summary>
        /// Installs deleg as the complete NewStream list, replacing rather than adding to it.
        /// </summary>
        public void Set_NewStreamDelegate(_WMPOCXEvents_NewStreamEventHandler deleg) {
            this.newStreamHandler = deleg;
        }

        /// <summary>
        /// Compares the NewStream list with deleg by delegate equality, not by reference.
        /// </summary>
        public System.Boolean Is_NewStreamDelegate(_WMPOCXEvents_NewStreamEventHandler deleg) {
            return (this.newStreamHandler == deleg);
        }

        /// <summary>
        /// Leaves NewStream with no subscribers; the interface method then returns without calling
        /// anything.
        /// </summary>
        public void Clear_NewStreamDelegate() {
            this.newStreamHandler = null;
        }

        /// <summary>
        /// Replaces the Disconnect list; to keep existing subscribers, attach through
        /// DisconnectDelegate instead.
        /// </summary>
        public void Set_DisconnectDelegate(_WMPOCXEvents_DisconnectEventHandler deleg) {
            this.disconnectHandler = deleg;
        }

        /// <summary>
        /// True only when the Disconnect list is exactly deleg, in content and order.
        /// </summary>
        public System.Boolean Is_DisconnectDelegate(_WMPOCXEvents_DisconnectEventHandler deleg) {
            return (this.disconnectHandler == deleg);
        }

        /// <summary>
        /// Removes every Disconnect handler, whoever attached it.
        /// </summary>
        public void Clear_DisconnectDelegate() {
            this.disconnectHandler = null;
        }

        /// <summary>
        /// Installs deleg as the complete Buffering list.
        /// </summary>
        public void Set_BufferingDelegate(_WMPOCXEvents_BufferingEventHandler deleg) {
            this.bufferingHandler = deleg;
        }

        /// <summary>
        /// Compares the Buffering list with deleg; a list of h1 then h2 does not equal a list of h2
        /// then h1.
        /// </summary>
        public System.Boolean Is_BufferingDelegate(_WMPOCXEvents_BufferingEventHandler deleg) {
            return (this.bufferingHandler == deleg);
        }

        /// <summary>
        /// Empties the Buffering list.
        /// </summary>
        public void Clear_BufferingDelegate() {
            this.bufferingHandler = null;
        }

        /// <summary>
        /// Replaces the Error list with deleg, dropping earlier subscribers.
        /// </summary>
        public void Set_ErrorDelegate(_WMPOCXEvents_ErrorEventHandler deleg) {
            this.errorHandler = deleg;
        }

        /// <summary>
        /// Checks whether deleg is exactly the current Error list.
        /// </summary>
        public System.Boolean Is_ErrorDelegate(_WMPOCXEvents_ErrorEventHandler deleg) {
            return (this.errorHandler == deleg);
        }

        /// <summary>
        /// Removes every Error handler, so later Error calls reach no one.
        /// </summary>
        public void Clear_ErrorDelegate() {
            this.errorHandler = null;
        }

        /// <summary>
        /// Replaces the Warning list with deleg.
        /// </summary>
        public void Set_WarningDelegate(_WMPOCXEvents_WarningEventHandler deleg) {
            this.warningHandler = deleg;
        }

        /// <summary>
        /// True when the Warning list equals deleg as a whole invocation list.
        /// </summary>
        public System.Boolean Is_WarningDelegate(_WMPOCXEvents_WarningEventHandler deleg) {
            return (this.warningHandler == deleg);
        }

        /// <summary>
        /// Empties the Warning list.
        /// </summary>
        public void Clear_WarningDelegate() {
            this.warningHandler = null;
        }

        /// <summary>
        /// Installs deleg as the complete EndOfStream list.
        /// </summary>
        public void Set_EndOfStreamDelegate(_WMPOCXEvents_EndOfStreamEventHandler deleg) {
            this.endOfStreamHandler = deleg;
        }

        /// <summary>
        /// Compares the EndOfStream list with deleg.
        /// </summary>
        public System.Boolean Is_EndOfStreamDelegate(_WMPOCXEvents_EndOfStreamEventHandler deleg) {
            return (this.endOfStreamHandler == deleg);
        }

        /// <summary>
        /// Clears the EndOfStream list; a delivery already in progress still completes with the
        /// list it read.
        /// </summary>
        public void Clear_EndOfStreamDelegate() {
            this.endOfStreamHandler = null;
        }

        /// <summary>
        /// Replaces the PositionChange list in a single write, with no retry loop.
        /// </summary>
        public void Set_PositionChangeDelegate(_WMPOCXEvents_PositionChangeEventHandler deleg) {
            this.positionChangeHandler = deleg;
        }

        /// <summary>
        /// True only when the PositionChange list is exactly deleg.
        /// </summary>
        public System.Boolean Is_PositionChangeDelegate(_WMPOCXEvents_PositionChangeEventHandler deleg) {
            return (this.positionChangeHandler == deleg);
        }

        /// <summary>
        /// Empties the PositionChange list.
        /// </summary>
        public void Clear_PositionChangeDelegate() {
            this.positionChangeHandler = null;
        }

        /// <summary>
        /// Installs deleg as the complete MarkerHit list.
        /// </summary>
        public void Set_MarkerHitDelegate(_WMPOCXEvents_MarkerHitEventHandler deleg) {
            this.markerHitHandler = deleg;
        }

        /// <summary>
        /// Compares the MarkerHit list with deleg by delegate equality.
        /// </summary>
        public System.Boolean Is_MarkerHitDelegate(_WMPOCXEvents_MarkerHitEventHandler deleg) {
            return (this.markerHitHandler == deleg);
        }

        /// <summary>
        /// Removes every MarkerHit handler.
        /// </summary>
        public void Clear_MarkerHitDelegate() {
            this.markerHitHandler = null;
        }

        /// <summary>
        /// Replaces the DurationUnitChange list with deleg.
        /// </summary>
        public void Set_DurationUnitChangeDelegate(_WMPOCXEvents_DurationUnitChangeEventHandler deleg) {
            this.durationUnitChangeHandler = deleg;
        }

        /// <summary>
        /// True when deleg equals the whole DurationUnitChange list.
        /// </summary>
        public System.Boolean Is_DurationUnitChangeDelegate(_WMPOCXEvents_DurationUnitChangeEventHandler deleg) {
            return (this.durationUnitChangeHandler == deleg);
        }

        /// <summary>
        /// Empties the DurationUnitChange list.
        /// </summary>
        public void Clear_DurationUnitChangeDelegate() {
            this.durationUnitChangeHandler = null;
        }

        /// <summary>
        /// Installs deleg as the complete CdromMediaChange list.
        /// </summary>
        public void Set_CdromMediaChangeDelegate(_WMPOCXEvents_CdromMediaChangeEventHandler deleg) {
            this.cdromMediaChangeHandler = deleg;
        }

        /// <summary>
        /// Compares the CdromMediaChange list with deleg.
        /// </summary>
        public System.Boolean Is_CdromMediaChangeDelegate(_WMPOCXEvents_CdromMediaChangeEventHandler deleg) {
            return (this.cdromMediaChangeHandler == deleg);
        }

        /// <summary>
        /// Removes every CdromMediaChange handler.
        /// </summary>
        public void Clear_CdromMediaChangeDelegate() {
            this.cdromMediaChangeHandler = null;
        }

        /// <summary>
        /// Replaces the PlaylistChange list; a later += through PlaylistChangeDelegate appends to
        /// deleg rather than replacing it.
        /// </summary>
        public void Set_PlaylistChangeDelegate(_WMPOCXEvents_PlaylistChangeEventHandler deleg) {
            this.playlistChangeHandler = deleg;
        }

        /// <summary>
        /// True only when the PlaylistChange list is exactly deleg.
        /// </summary>
        public System.Boolean Is_PlaylistChangeDelegate(_WMPOCXEvents_PlaylistChangeEventHandler deleg) {
            return (this.playlistChangeHandler == deleg);
        }

        /// <summary>
        /// Empties the PlaylistChange list.
        /// </summary>
        public void Clear_PlaylistChangeDelegate() {
            this.playlistChangeHandler = null;
        }

        /// <summary>
        /// Installs deleg as the complete CurrentPlaylistChange list.
        /// </summary>
        public void Set_CurrentPlaylistChangeDelegate(_WMPOCXEvents_CurrentPlaylistChangeEventHandler deleg) {
            this.currentPlaylistChangeHandler = deleg;
        }

        /// <summary>
        /// Compares the CurrentPlaylistChange list with deleg.
        /// </summary>
        public System.Boolean Is_CurrentPlaylistChangeDelegate(_WMPOCXEvents_CurrentPlaylistChangeEventHandler deleg) {
            return (this.currentPlaylistChangeHandler == deleg);
        }

        /// <summary>
        /// Removes every CurrentPlaylistChange handler.
        /// </summary>
        public void Clear_CurrentPlaylistChangeDelegate() {
            this.currentPlaylistChangeHandler = null;
        }

        /// <summary>
        /// Replaces the CurrentPlaylistItemAvailable list with deleg.
        /// </summary>
        public void Set_CurrentPlaylistItemAvailableDelegate(_WMPOCXEvents_CurrentPlaylistItemAvailableEventHandler deleg) {
            this.currentPlaylistItemAvailableHandler = deleg;
        }

        /// <summary>
        /// True when deleg equals the whole CurrentPlaylistItemAvailable list.
        /// </summary>
        public System.Boolean Is_CurrentPlaylistItemAvailableDelegate(_WMPOCXEvents_CurrentPlaylistItemAvailableEventHandler deleg) {
            return (this.currentPlaylistItemAvailableHandler == deleg);
        }

        /// <summary>
        /// Empties the CurrentPlaylistItemAvailable list.
        /// </summary>
        public void Clear_CurrentPlaylistItemAvailableDelegate() {
            this.currentPlaylistItemAvailableHandler = null;
        }

        /// <summary>
        /// Installs deleg as the complete MediaChange list.
        /// </summary>
        public void Set_MediaChangeDelegate(_WMPOCXEvents_MediaChangeEventHandler deleg) {
            this.mediaChangeHandler = deleg;
        }

        /// <summary>
        /// Compares the MediaChange list with deleg by delegate equality.
        /// </summary>
        public System.Boolean Is_MediaChangeDelegate(_WMPOCXEvents_MediaChangeEventHandler deleg) {
            return (this.mediaChangeHandler == deleg);
        }

        /// <summary>
        /// Removes every MediaChange handler.
        /// </summary>
        public void Clear_MediaChangeDelegate() {
            this.mediaChangeHandler = null;
        }

        /// <summary>
        /// Replaces the CurrentMediaItemAvailable list with deleg.
        /// </summary>
        public void Set_CurrentMediaItemAvailableDelegate(_WMPOCXEvents_CurrentMediaItemAvailableEventHandler deleg) {
            this.currentMediaItemAvailableHandler = deleg;
        }

        /// <summary>
        /// True only when the CurrentMediaItemAvailable list is exactly deleg.
        /// </summary>
        public System.Boolean Is_CurrentMediaItemAvailableDelegate(_WMPOCXEvents_CurrentMediaItemAvailableEventHandler deleg) {
            return (this.currentMediaItemAvailableHandler == deleg);
        }

        /// <summary>
        /// Empties the CurrentMediaItemAvailable list.
        /// </summary>
        public void Clear_CurrentMediaItemAvailableDelegate() {
            this.currentMediaItemAvailableHandler = null;
        }

        /// <summary>
        /// Installs deleg as the complete CurrentItemChange list.
        /// </summary>
        public void Set_CurrentItemChangeDelegate(_WMPOCXEvents_CurrentItemChangeEventHandler deleg) {
            this.currentItemChangeHandler = deleg;
        }

        /// <summary>
        /// Compares the CurrentItemChange list with deleg.
        /// </summary>
        public System.Boolean Is_CurrentItemChangeDelegate(_WMPOCXEvents_CurrentItemChangeEventHandler deleg) {
            return (this.currentItemChangeHandler == deleg);
        }

        /// <summary>
        /// Removes every CurrentItemChange handler.
        /// </summary>
        public void Clear_CurrentItemChangeDelegate() {
            this.currentItemChangeHandler = null;
        }

        /// <summary>
        /// Replaces the MediaCollectionChange list with deleg.
        /// </summary>
        public void Set_MediaCollectionChangeDelegate(_WMPOCXEvents_MediaCollectionChangeEventHandler deleg) {
            this.mediaCollectionChangeHandler = deleg;
        }

        /// <summary>
        /// True when deleg equals the whole MediaCollectionChange list.
        /// </summary>
        public System.Boolean Is_MediaCollectionChangeDelegate(_WMPOCXEvents_MediaCollectionChangeEventHandler deleg) {
            return (this.mediaCollectionChangeHandler == deleg);
        }

        /// <summary>
        /// Empties the MediaCollectionChange list.
        /// </summary>
        public void Clear_MediaCollectionChangeDelegate() {
            this.mediaCollectionChangeHandler = null;
        }

        /// <summary>
        /// Installs deleg as the complete MediaCollectionAttributeStringAdded list.
        /// </summary>
        public void Set_MediaCollectionAttributeStringAddedDelegate(_WMPOCXEvents_MediaCollectionAttributeStringAddedEventHandler deleg) {
            this.mediaCollectionAttributeStringAddedHandler = deleg;
        }

        /// <summary>
        /// Compares the MediaCollectionAttributeStringAdded list with deleg.
        /// </summary>
        public System.Boolean Is_MediaCollectionAttributeStringAddedDelegate(_WMPOCXEvents_MediaCollectionAttributeStringAddedEventHandler deleg) {
            return (this.mediaCollectionAttributeStringAddedHandler == deleg);
        }

        /// <summary>
        /// Removes every MediaCollectionAttributeStringAdded handler.
        /// </summary>
        public void Clear_MediaCollectionAttributeStringAddedDelegate() {
            this.mediaCollectionAttributeStringAddedHandler = null;
        }

        /// <summary>
        /// Replaces the MediaCollectionAttributeStringRemoved list with deleg.
        /// </summary>
        public void Set_MediaCollectionAttributeStringRemovedDelegate(_WMPOCXEvents_MediaCollectionAttributeStringRemovedEventHandler deleg) {
            this.mediaCollectionAttributeStringRemovedHandler = deleg;
        }

        /// <summary>
        /// True only when the MediaCollectionAttributeStringRemoved list is exactly deleg.
        /// </summary>
        public System.Boolean Is_MediaCollectionAttributeStringRemovedDelegate(_WMPOCXEvents_MediaCollectionAttributeStringRemovedEventHandler deleg) {
            return (this.mediaCollectionAttributeStringRemovedHandler == deleg);
        }

        /// <summary>
        /// Empties the MediaCollectionAttributeStringRemoved list.
        /// </summary>
        public void Clear_MediaCollectionAttributeStringRemovedDelegate() {
            this.mediaCollectionAttributeStringRemovedHandler = null;
        }

        /// <summary>
        /// Installs deleg as the complete MediaCollectionAttributeStringChanged list.
        /// </summary>
        public void Set_MediaCollectionAttributeStringChangedDelegate(_WMPOCXEvents_MediaCollectionAttributeStringChangedEventHandler deleg) {
            this.mediaCollectionAttributeStringChangedHandler = deleg;
        }

        /// <summary>
        /// Compares the MediaCollectionAttributeStringChanged list with deleg.
        /// </summary>
        public System.Boolean Is_MediaCollectionAttributeStringChangedDelegate(_WMPOCXEvents_MediaCollectionAttributeStringChangedEventHandler deleg) {
            return (this.mediaCollectionAttributeStringChangedHandler == deleg);
        }

        /// <summary>
        /// Removes every MediaCollectionAttributeStringChanged handler.
        /// </summary>
        public void Clear_MediaCollectionAttributeStringChangedDelegate() {
            this.mediaCollectionAttributeStringChangedHandler = null;
        }

        /// <summary>
        /// Replaces the PlaylistCollectionChange list with deleg in one plain write.
        /// </summary>
        public void Set_PlaylistCollectionChangeDelegate(_WMPOCXEvents_PlaylistCollectionChangeEventHandler deleg) {
            this.playlistCollectionChangeHandler = deleg;
        }

        /// <summary>
        /// True when deleg equals the whole PlaylistCollectionChange list.
        /// </summary>
        public System.Boolean Is_PlaylistCollectionChangeDelegate(_WMPOCXEvents_PlaylistCollectionChangeEventHandler deleg) {
            return (this.playlistCollectionChangeHandler == deleg);
        }

        /// <summary>
        /// Empties the PlaylistCollectionChange list.
        /// </summary>
        public void Clear_PlaylistCollectionChangeDelegate() {
            this.playlistCollectionChangeHandler = null;
        }

        /// <summary>
        /// Installs deleg as the complete PlaylistCollectionPlaylistAdded list.
        /// </summary>
        public void Set_PlaylistCollectionPlaylistAddedDelegate(_WMPOCXEvents_PlaylistCollectionPlaylistAddedEventHandler deleg) {
            this.playlistCollectionPlaylistAddedHandler = deleg;
        }

        /// <summary>
        /// Compares the PlaylistCollectionPlaylistAdded list with deleg.
        /// </summary>
        public System.Boolean Is_PlaylistCollectionPlaylistAddedDelegate(_WMPOCXEvents_PlaylistCollectionPlaylistAddedEventHandler deleg) {
            return (this.playlistCollectionPlaylistAddedHandler == deleg);
        }

        /// <summary>
        /// Removes every PlaylistCollectionPlaylistAdded handler.
        /// </summary>
        public void Clear_PlaylistCollectionPlaylistAddedDelegate() {
            this.playlistCollectionPlaylistAddedHandler = null;
        }

        /// <summary>
        /// Replaces the PlaylistCollectionPlaylistRemoved list with deleg.
        /// </summary>
        public void Set_PlaylistCollectionPlaylistRemovedDelegate(_WMPOCXEvents_PlaylistCollectionPlaylistRemovedEventHandler deleg) {
            this.playlistCollectionPlaylistRemovedHandler = deleg;
        }

        /// <summary>
        /// True only when the PlaylistCollectionPlaylistRemoved list is exactly deleg.
        /// </summary>
        public System.Boolean Is_PlaylistCollectionPlaylistRemovedDelegate(_WMPOCXEvents_PlaylistCollectionPlaylistRemovedEventHandler deleg) {
            return (this.playlistCollectionPlaylistRemovedHandler == deleg);
        }

        /// <summary>
        /// Empties the PlaylistCollectionPlaylistRemoved list.
        /// </summary>
        public void Clear_PlaylistCollectionPlaylistRemovedDelegate() {
            this.playlistCollectionPlaylistRemovedHandler = null;
        }

        /// <summary>
        /// Installs deleg as the complete PlaylistCollectionPlaylistSetAsDeleted list.
        /// </summary>
        public void Set_PlaylistCollectionPlaylistSetAsDeletedDelegate(_WMPOCXEvents_PlaylistCollectionPlaylistSetAsDeletedEventHandler deleg) {
            this.playlistCollectionPlaylistSetAsDeletedHandler = deleg;
        }

        /// <summary>
        /// Compares the PlaylistCollectionPlaylistSetAsDeleted list with deleg.
        /// </summary>
        public System.Boolean Is_PlaylistCollectionPlaylistSetAsDeletedDelegate(_WMPOCXEvents_PlaylistCollectionPlaylistSetAsDeletedEventHandler deleg) {
            return (this.playlistCollectionPlaylistSetAsDeletedHandler == deleg);
        }

        /// <summary>
        /// Removes every PlaylistCollectionPlaylistSetAsDeleted handler.
        /// </summary>
        public void Clear_PlaylistCollectionPlaylistSetAsDeletedDelegate() {
            this.playlistCollectionPlaylistSetAsDeletedHandler = null;
        }

        /// <summary>
        /// Replaces the ModeChange list with deleg.
        /// </summary>
        public void Set_ModeChangeDelegate(_WMPOCXEvents_ModeChangeEventHandler deleg) {
            this.modeChangeHandler = deleg;
        }

        /// <summary>
        /// True when deleg equals the whole ModeChange list.
        /// </summary>
        public System.Boolean Is_ModeChangeDelegate(_WMPOCXEvents_ModeChangeEventHandler deleg) {
            return (this.modeChangeHandler == deleg);
        }

        /// <summary>
        /// Empties the ModeChange list.
        /// </summary>
        public void Clear_ModeChangeDelegate() {
            this.modeChangeHandler = null;
        }

        /// <summary>
        /// Installs deleg as the complete MediaError list.
        /// </summary>
        public void Set_MediaErrorDelegate(_WMPOCXEvents_MediaErrorEventHandler deleg) {
            this.mediaErrorHandler = deleg;
        }

        /// <summary>
        /// Compares the MediaError list with deleg by delegate equality.
        /// </summary>
        public System.Boolean Is_MediaErrorDelegate(_WMPOCXEvents_MediaErrorEventHandler deleg) {
            return (this.mediaErrorHandler == deleg);
        }

        /// <summary>
        /// Removes every MediaError handler, so media errors then reach no subscriber through this
        /// object.
        /// </summary>
        public void Clear_MediaErrorDelegate() {
            this.mediaErrorHandler = null;
        }

        /// <summary>
        /// Replaces the OpenPlaylistSwitch list with deleg.
        /// </summary>
        public void Set_OpenPlaylistSwitchDelegate(_WMPOCXEvents_OpenPlaylistSwitchEventHandler deleg) {
            this.openPlaylistSwitchHandler = deleg;
        }

        /// <summary>
        /// True only when the OpenPlaylistSwitch list is exactly deleg.
        /// </summary>
        public System.Boolean Is_OpenPlaylistSwitchDelegate(_WMPOCXEvents_OpenPlaylistSwitchEventHandler deleg) {
            return (this.openPlaylistSwitchHandler == deleg);
        }

        /// <summary>
        /// Empties the OpenPlaylistSwitch list.
        /// </summary>
        public void Clear_OpenPlaylistSwitchDelegate() {
            this.openPlaylistSwitchHandler = null;
        }

        /// <summary>
        /// Installs deleg as the complete DomainChange list.
        /// </summary>
        public void Set_DomainChangeDelegate(_WMPOCXEvents_DomainChangeEventHandler deleg) {
            this.domainChangeHandler = deleg;
        }

        /// <summary>
        /// Compares the DomainChange list with deleg.
        /// </summary>
        public System.Boolean Is_DomainChangeDelegate(_WMPOCXEvents_DomainChangeEventHandler deleg) {
            return (this.domainChangeHandler == deleg);
        }

        /// <summary>
        /// Removes every DomainChange handler.
        /// </summary>
        public void Clear_DomainChangeDelegate() {
            this.domainChangeHandler = null;
        }

        /// <summary>
        /// Replaces the SwitchedToPlayerApplication list with deleg.
        /// </summary>
        public void Set_SwitchedToPlayerApplicationDelegate(_WMPOCXEvents_SwitchedToPlayerApplicationEventHandler deleg) {
            this.switchedToPlayerApplicationHandler = deleg;
        }

        /// <summary>
        /// True when deleg equals the whole SwitchedToPlayerApplication list.
        /// </summary>
        public System.Boolean Is_SwitchedToPlayerApplicationDelegate(_WMPOCXEvents_SwitchedToPlayerApplicationEventHandler deleg) {
            return (this.switchedToPlayerApplicationHandler == deleg);
        }

        /// <summary>
        /// Empties the SwitchedToPlayerApplication list.
        /// </summary>
        public void Clear_SwitchedToPlayerApplicationDelegate() {
            this.switchedToPlayerApplicationHandler = null;
        }

        /// <summary>
        /// Installs deleg as the complete SwitchedToControl list.
        /// </summary>
        public void Set_SwitchedToControlDelegate(_WMPOCXEvents_SwitchedToControlEventHandler deleg) {
            this.switchedToControlHandler = deleg;
        }

        /// <summary>
        /// Compares the SwitchedToControl list with deleg.
        /// </summary>
        public System.Boolean Is_SwitchedToControlDelegate(_WMPOCXEvents_SwitchedToControlEventHandler deleg) {
            return (this.switchedToControlHandler == deleg);
        }

        /// <summary>
        /// Removes every SwitchedToControl handler.
        /// </summary>
        public void Clear_SwitchedToControlDelegate() {
            this.switchedToControlHandler = null;
        }

        /// <summary>
        /// Replaces the PlayerDockedStateChange list with deleg.
        /// </summary>
        public void Set_PlayerDockedStateChangeDelegate(_WMPOCXEvents_PlayerDockedStateChangeEventHandler deleg) {
            this.playerDockedStateChangeHandler = deleg;
        }

        /// <summary>
        /// True only when the PlayerDockedStateChange list is exactly deleg.
        /// </summary>
        public System.Boolean Is_PlayerDockedStateChangeDelegate(_WMPOCXEvents_PlayerDockedStateChangeEventHandler deleg) {
            return (this.playerDockedStateChangeHandler == deleg);
        }

        /// <summary>
        /// Empties the PlayerDockedStateChange list.
        /// </summary>
        public void Clear_PlayerDockedStateChangeDelegate() {
            this.playerDockedStateChangeHandler = null;
        }

        /// <summary>
        /// Installs deleg as the complete PlayerReconnect list.
        /// </summary>
        public void Set_PlayerReconnectDelegate(_WMPOCXEvents_PlayerReconnectEventHandler deleg) {
            this.playerReconnectHandler = deleg;
        }

        /// <summary>
        /// Compares the PlayerReconnect list with deleg.
        /// </summary>
        public System.Boolean Is_PlayerReconnectDelegate(_WMPOCXEvents_PlayerReconnectEventHandler deleg) {
            return (this.playerReconnectHandler == deleg);
        }

        /// <summary>
        /// Removes every PlayerReconnect handler.
        /// </summary>
        public void Clear_PlayerReconnectDelegate() {
            this.playerReconnectHandler = null;
        }

        /// <summary>
        /// Replaces the Click list with deleg; DoubleClick subscribers are unaffected because they
        /// live in a different field.
        /// </summary>
        public void Set_ClickDelegate(_WMPOCXEvents_ClickEventHandler deleg) {
            this.clickHandler = deleg;
        }

        /// <summary>
        /// True when deleg equals the whole Click list.
        /// </summary>
        public System.Boolean Is_ClickDelegate(_WMPOCXEvents_ClickEventHandler deleg) {
            return (this.clickHandler == deleg);
        }

        /// <summary>
        /// Empties the Click list.
        /// </summary>
        public void Clear_ClickDelegate() {
            this.clickHandler = null;
        }

        /// <summary>
        /// Installs deleg as the complete DoubleClick list.
        /// </summary>
        public void Set_DoubleClickDelegate(_WMPOCXEvents_DoubleClickEventHandler deleg) {
            this.doubleClickHandler = deleg;
        }

        /// <summary>
        /// Compares the DoubleClick list with deleg.
        /// </summary>
        public System.Boolean Is_DoubleClickDelegate(_WMPOCXEvents_DoubleClickEventHandler deleg) {
            return (this.doubleClickHandler == deleg);
        }

        /// <summary>
        /// Removes every DoubleClick handler.
        /// </summary>
        public void Clear_DoubleClickDelegate() {
            this.doubleClickHandler = null;
        }

        /// <summary>
        /// Replaces the KeyDown list with deleg.
        /// </summary>
        public void Set_KeyDownDelegate(_WMPOCXEvents_KeyDownEventHandler deleg) {
            this.keyDownHandler = deleg;
        }

        /// <summary>
        /// True only when the KeyDown list is exactly deleg.
        /// </summary>
        public System.Boolean Is_KeyDownDelegate(_WMPOCXEvents_KeyDownEventHandler deleg) {
            return (this.keyDownHandler == deleg);
        }

        /// <summary>
        /// Empties the KeyDown list.
        /// </summary>
        public void Clear_KeyDownDelegate() {
            this.keyDownHandler = null;
        }

        /// <summary>
        /// Installs deleg as the complete KeyPress list.
        /// </summary>
        public void Set_KeyPressDelegate(_WMPOCXEvents_KeyPressEventHandler deleg) {
            this.keyPressHandler = deleg;
        }
        
        /// <summary>
        /// Compares the KeyPress list with deleg by delegate equality.
        /// </summary>
        public System.Boolean Is_KeyPressDelegate(_WMPOCXEvents_KeyPressEventHandler deleg) { 
            return (this.keyPressHandler == deleg);
        }

        /// <summary>
        /// Removes every KeyPress handler.
        /// </summary>
        public void Clear_KeyPressDelegate() {
            this.keyPressHandler = null;
        }

        /// <summary>
        /// Replaces the KeyUp list with deleg.
        /// </summary>
        public void Set_KeyUpDelegate(_WMPOCXEvents_KeyUpEventHandler deleg) {
            this.keyUpHandler = deleg;
        }

        /// <summary>
        /// True when deleg equals the whole KeyUp list.
        /// </summary>
        public System.Boolean Is_KeyUpDelegate(_WMPOCXEvents_KeyUpEventHandler deleg) {
            return (this.keyUpHandler == deleg);
        }

        /// <summary>
        /// Empties the KeyUp list.
        /// </summary>
        public void Clear_KeyUpDelegate() {
            this.keyUpHandler = null;
        }

        /// <summary>
        /// Installs deleg as the complete MouseDown list.
        /// </summary>
        public void Set_MouseDownDelegate(_WMPOCXEvents_MouseDownEventHandler deleg) {
            this.mouseDownHandler = deleg;
        }

        /// <summary>
        /// Compares the MouseDown list with deleg.
        /// </summary>
        public System.Boolean Is_MouseDownDelegate(_WMPOCXEvents_MouseDownEventHandler deleg) {
            return (this.mouseDownHandler == deleg);
        }

        /// <summary>
        /// Removes every MouseDown handler.
        /// </summary>
        public void Clear_MouseDownDelegate() {
            this.mouseDownHandler = null;
        }

        /// <summary>
        /// Replaces the MouseMove list with deleg.
        /// </summary>
        public void Set_MouseMoveDelegate(_WMPOCXEvents_MouseMoveEventHandler deleg) {
            this.mouseMoveHandler = deleg;
        }
        
        /// <summary>
        /// True only when the MouseMove list is exactly deleg.
        /// </summary>
        public System.Boolean Is_MouseMoveDelegate(_WMPOCXEvents_MouseMoveEventHandler deleg) { 
            return (this.mouseMoveHandler == deleg);
        }

        /// <summary>
        /// Empties the MouseMove list, after which MouseMove calls return at the null check.
        /// </summary>
        public void Clear_MouseMoveDelegate() {
            this.mouseMoveHandler = null;
        }

        /// <summary>
        /// Installs deleg as the complete MouseUp list.
        /// </summary>
        public void Set_MouseUpDelegate(_WMPOCXEvents_MouseUpEventHandler deleg) {
            this.mouseUpHandler = deleg;
        }

        /// <summary>
        /// Compares the MouseUp list with deleg.
        /// </summary>
        public System.Boolean Is_MouseUpDelegate(_WMPOCXEvents_MouseUpEventHandler deleg) {
            return (this.mouseUpHandler == deleg);
        }

        /// <summary>
        /// Removes every MouseUp handler.
        /// </summary>
        public void Clear_MouseUpDelegate() {
            this.mouseUpHandler = null;
        }

        /// <summary>
        /// Replaces the DeviceConnect list with deleg.
        /// </summary>
        public void Set_DeviceConnectDelegate(_WMPOCXEvents_DeviceConnectEventHandler deleg) {
            this.deviceConnectHandler = deleg;
        }

        /// <summary>
        /// True when deleg equals the whole DeviceConnect list.
        /// </summary>
        public System.Boolean Is_DeviceConnectDelegate(_WMPOCXEvents_DeviceConnectEventHandler deleg) {
            return (this.deviceConnectHandler == deleg);
        }

        /// <summary>
        /// Empties the DeviceConnect list.
        /// </summary>
        public void Clear_DeviceConnectDelegate() {
            this.deviceConnectHandler = null;
        }

        /// <summary>
        /// Installs deleg as the complete DeviceDisconnect list.
        /// </summary>
        public void Set_DeviceDisconnectDelegate(_WMPOCXEvents_DeviceDisconnectEventHandler deleg) {
            this.deviceDisconnectHandler = deleg;
        }

        /// <summary>
        /// Compares the DeviceDisconnect list with deleg.
        /// </summary>
        public System.Boolean Is_DeviceDisconnectDelegate(_WMPOCXEvents_DeviceDisconnectEventHandler deleg) {
            return (this.deviceDisconnectHandler == deleg);
        }

        /// <summary>
        /// Removes every DeviceDisconnect handler.
        /// </summary>
        public void Clear_DeviceDisconnectDelegate() {
            this.deviceDisconnectHandler = null;
        }

        /// <summary>
        /// Replaces the DeviceStatusChange list with deleg.
        /// </summary>
        public void Set_DeviceStatusChangeDelegate(_WMPOCXEvents_DeviceStatusChangeEventHandler deleg) {
            this.deviceStatusChangeHandler = deleg;
        }
        
        /// <summary>
        /// True only when the DeviceStatusChange list is exactly deleg.
        /// </summary>
        public System.Boolean Is_DeviceStatusChangeDelegate(_WMPOCXEvents_DeviceStatusChangeEventHandler deleg) { 
            return (this.deviceStatusChangeHandler == deleg);
        }

        /// <summary>
        /// Empties the DeviceStatusChange list.
        /// </summary>
        public void Clear_DeviceStatusChangeDelegate() {
            this.deviceStatusChangeHandler = null;
        }

        /// <summary>
        /// Installs deleg as the complete DeviceSyncStateChange list.
        /// </summary>
        public void Set_DeviceSyncStateChangeDelegate(_WMPOCXEvents_DeviceSyncStateChangeEventHandler deleg) {
            this.deviceSyncStateChangeHandler = deleg;
        }

        /// <summary>
        /// Compares the DeviceSyncStateChange list with deleg.
        /// </summary>
        public System.Boolean Is_DeviceSyncStateChangeDelegate(_WMPOCXEvents_DeviceSyncStateChangeEventHandler deleg) {
            return (this.deviceSyncStateChangeHandler == deleg);
        }

        /// <summary>
        /// Removes every DeviceSyncStateChange handler.
        /// </summary>
        public void Clear_DeviceSyncStateChangeDelegate() {
            this.deviceSyncStateChangeHandler = null;
        }

        /// <summary>
        /// Replaces the DeviceSyncError list with deleg.
        /// </summary>
        public void Set_DeviceSyncErrorDelegate(_WMPOCXEvents_DeviceSyncErrorEventHandler deleg) {
            this.deviceSyncErrorHandler = deleg;
        }

        /// <summary>
        /// True when deleg equals the whole DeviceSyncError list.
        /// </summary>
        public System.Boolean Is_DeviceSyncErrorDelegate(_WMPOCXEvents_DeviceSyncErrorEventHandler deleg) {
            return (this.deviceSyncErrorHandler == deleg);
        }

        /// <summary>
        /// Empties the DeviceSyncError list.
        /// </summary>
        public void Clear_DeviceSyncErrorDelegate() {
            this.deviceSyncErrorHandler = null;
        }

        /// <summary>
        /// Installs deleg as the complete CreatePartnershipComplete list.
        /// </summary>
        public void Set_CreatePartnershipCompleteDelegate(_WMPOCXEvents_CreatePartnershipCompleteEventHandler deleg) {
            this.createPartnershipCompleteHandler = deleg;
        }

        /// <summary>
        /// Compares the CreatePartnershipComplete list with deleg.
        /// </summary>
        public System.Boolean Is_CreatePartnershipCompleteDelegate(_WMPOCXEvents_CreatePartnershipCompleteEventHandler deleg) {
            return (this.createPartnershipCompleteHandler == deleg);
        }

        /// <summary>
        /// Removes every CreatePartnershipComplete handler.
        /// </summary>
        public void Clear_CreatePartnershipCompleteDelegate() {
            this.createPartnershipCompleteHandler = null;
        }

        /// <summary>
        /// Replaces the DeviceEstimation list with deleg.
        /// </summary>
        public void Set_DeviceEstimationDelegate(_WMPOCXEvents_DeviceEstimationEventHandler deleg) {
            this.deviceEstimationHandler = deleg;
        }

        /// <summary>
        /// True only when the DeviceEstimation list is exactly deleg.
        /// </summary>
        public System.Boolean Is_DeviceEstimationDelegate(_WMPOCXEvents_DeviceEstimationEventHandler deleg) {
            return (this.deviceEstimationHandler == deleg);
        }

        /// <summary>
        /// Empties the DeviceEstimation list.
        /// </summary>
        public void Clear_DeviceEstimationDelegate() {
            this.deviceEstimationHandler = null;
        }

        /// <summary>
        /// Installs deleg as the complete CdromRipStateChange list.
        /// </summary>
        public void Set_CdromRipStateChangeDelegate(_WMPOCXEvents_CdromRipStateChangeEventHandler deleg) {
            this.cdromRipStateChangeHandler = deleg;
        }

        /// <summary>
        /// Compares the CdromRipStateChange list with deleg.
        /// </summary>
        public System.Boolean Is_CdromRipStateChangeDelegate(_WMPOCXEvents_CdromRipStateChangeEventHandler deleg) {
            return (this.cdromRipStateChangeHandler == deleg);
        }

        /// <summary>
        /// Removes every CdromRipStateChange handler.
        /// </summary>
        public void Clear_CdromRipStateChangeDelegate() {
            this.cdromRipStateChangeHandler = null;
        }

        /// <summary>
        /// Replaces the CdromRipMediaError list with deleg.
        /// </summary>
        public void Set_CdromRipMediaErrorDelegate(_WMPOCXEvents_CdromRipMediaErrorEventHandler deleg) {
            this.cdromRipMediaErrorHandler = deleg;
        }

        /// <summary>
        /// True when deleg equals the whole CdromRipMediaError list.
        /// </summary>
        public System.Boolean Is_CdromRipMediaErrorDelegate(_WMPOCXEvents_CdromRipMediaErrorEventHandler deleg) {
            return (this.cdromRipMediaErrorHandler == deleg);
        }

        /// <summary>
        /// Empties the CdromRipMediaError list.
        /// </summary>
        public void Clear_CdromRipMediaErrorDelegate() {
            this.cdromRipMediaErrorHandler = null;
        }

        /// <summary>
        /// Installs deleg as the complete CdromBurnStateChange list.
        /// </summary>
        public void Set_CdromBurnStateChangeDelegate(_WMPOCXEvents_CdromBurnStateChangeEventHandler deleg) {
            this.cdromBurnStateChangeHandler = deleg;
        }

        /// <summary>
        /// Compares the CdromBurnStateChange list with deleg.
        /// </summary>
        public System.Boolean Is_CdromBurnStateChangeDelegate(_WMPOCXEvents_CdromBurnStateChangeEventHandler deleg) {
            return (this.cdromBurnStateChangeHandler == deleg);
        }

        /// <summary>
        /// Removes every CdromBurnStateChange handler.
        /// </summary>
        public void Clear_CdromBurnStateChangeDelegate() {
            this.cdromBurnStateChangeHandler = null;
        }

        /// <summary>
        /// Replaces the CdromBurnMediaError list with deleg.
        /// </summary>
        public void Set_CdromBurnMediaErrorDelegate(_WMPOCXEvents_CdromBurnMediaErrorEventHandler deleg) {
            this.cdromBurnMediaErrorHandler = deleg;
        }

        /// <summary>
        /// True only when the CdromBurnMediaError list is exactly deleg.
        /// </summary>
        public System.Boolean Is_CdromBurnMediaErrorDelegate(_WMPOCXEvents_CdromBurnMediaErrorEventHandler deleg) {
            return (this.cdromBurnMediaErrorHandler == deleg);
        }

        /// <summary>
        /// Empties the CdromBurnMediaError list.
        /// </summary>
        public void Clear_CdromBurnMediaErrorDelegate() {
            this.cdromBurnMediaErrorHandler = null;
        }

        /// <summary>
        /// Installs deleg as the complete CdromBurnError list.
        /// </summary>
        public void Set_CdromBurnErrorDelegate(_WMPOCXEvents_CdromBurnErrorEventHandler deleg) {
            this.cdromBurnErrorHandler = deleg;
        }

        /// <summary>
        /// Compares the CdromBurnError list with deleg.
        /// </summary>
        public System.Boolean Is_CdromBurnErrorDelegate(_WMPOCXEvents_CdromBurnErrorEventHandler deleg) {
            return (this.cdromBurnErrorHandler == deleg);
        }

        /// <summary>
        /// Removes every CdromBurnError handler.
        /// </summary>
        public void Clear_CdromBurnErrorDelegate() {
            this.cdromBurnErrorHandler = null;
        }

        /// <summary>
        /// Replaces the LibraryConnect list with deleg.
        /// </summary>
        public void Set_LibraryConnectDelegate(_WMPOCXEvents_LibraryConnectEventHandler deleg) {
            this.libraryConnectHandler = deleg;
        }

        /// <summary>
        /// True when deleg equals the whole LibraryConnect list.
        /// </summary>
        public System.Boolean Is_LibraryConnectDelegate(_WMPOCXEvents_LibraryConnectEventHandler deleg) {
            return (this.libraryConnectHandler == deleg);
        }

        /// <summary>
        /// Empties the LibraryConnect list.
        /// </summary>
        public void Clear_LibraryConnectDelegate() {
            this.libraryConnectHandler = null;
        }

        /// <summary>
        /// Installs deleg as the complete LibraryDisconnect list.
        /// </summary>
        public void Set_LibraryDisconnectDelegate(_WMPOCXEvents_LibraryDisconnectEventHandler deleg) {
            this.libraryDisconnectHandler = deleg;
        }

        /// <summary>
        /// Compares the LibraryDisconnect list with deleg.
        /// </summary>
        public System.Boolean Is_LibraryDisconnectDelegate(_WMPOCXEvents_LibraryDisconnectEventHandler deleg) {
            return (this.libraryDisconnectHandler == deleg);
        }

        /// <summary>
        /// Removes every LibraryDisconnect handler.
        /// </summary>
        public void Clear_LibraryDisconnectDelegate() {
            this.libraryDisconnectHandler = null;
        }

        /// <summary>
        /// Replaces the FolderScanStateChange list with deleg.
        /// </summary>
        public void Set_FolderScanStateChangeDelegate(_WMPOCXEvents_FolderScanStateChangeEventHandler deleg) {
            this.folderScanStateChangeHandler = deleg;
        }

        /// <summary>
        /// True only when the FolderScanStateChange list is exactly deleg.
        /// </summary>
        public System.Boolean Is_FolderScanStateChangeDelegate(_WMPOCXEvents_FolderScanStateChangeEventHandler deleg) {
            return (this.folderScanStateChangeHandler == deleg);
        }

        /// <summary>
        /// Empties the FolderScanStateChange list.
        /// </summary>
        public void Clear_FolderScanStateChangeDelegate() {
            this.folderScanStateChangeHandler = null;
        }

        /// <summary>
        /// Installs deleg as the complete StringCollectionChange list.
        /// </summary>
        public void Set_StringCollectionChangeDelegate(_WMPOCXEvents_StringCollectionChangeEventHandler deleg) {
            this.stringCollectionChangeHandler = deleg;
        }

        /// <summary>
        /// Compares the StringCollectionChange list with deleg.
        /// </summary>
        public System.Boolean Is_StringCollectionChangeDelegate(_WMPOCXEvents_StringCollectionChangeEventHandler deleg) {
            return (this.stringCollectionChangeHandler == deleg);
        }

        /// <summary>
        /// Removes every StringCollectionChange handler.
        /// </summary>
        public void Clear_StringCollectionChangeDelegate() {
            this.stringCollectionChangeHandler = null;
        }

        /// <summary>
        /// Replaces the MediaCollectionMediaAdded list with deleg.
        /// </summary>
        public void Set_MediaCollectionMediaAddedDelegate(_WMPOCXEvents_MediaCollectionMediaAddedEventHandler deleg) {
            this.mediaCollectionMediaAddedHandler = deleg;
        }

        /// <summary>
        /// True when deleg equals the whole MediaCollectionMediaAdded list.
        /// </summary>
        public System.Boolean Is_MediaCollectionMediaAddedDelegate(_WMPOCXEvents_MediaCollectionMediaAddedEventHandler deleg) {
            return (this.mediaCollectionMediaAddedHandler == deleg);
        }

        /// <summary>
        /// Empties the MediaCollectionMediaAdded list.
        /// </summary>
        public void Clear_MediaCollectionMediaAddedDelegate() {
            this.mediaCollectionMediaAddedHandler = null;
        }

        /// <summary>
        /// Installs deleg as the complete MediaCollectionMediaRemoved list; as with every Set_
        /// helper, this discards what the event accessor added.
        /// </summary>
        public void Set_MediaCollectionMediaRemovedDelegate(_WMPOCXEvents_MediaCollectionMediaRemovedEventHandler deleg) {
            this.mediaCollectionMediaRemovedHandler = deleg;
        }

        /// <summary>
        /// Compares the MediaCollectionMediaRemoved list with deleg by delegate equality, so true
        /// means the list holds exactly deleg's handlers in deleg's order.
        /// </summary>
        public System.Boolean Is_MediaCollectionMediaRemovedDelegate(_WMPOCXEvents_MediaCollectionMediaRemovedEventHandler deleg) {
            return (this.mediaCollectionMediaRemovedHandler == deleg);
        }

        /// <summary>
        /// Removes every MediaCollectionMediaRemoved handler; the field returns to the null it held
        /// after construction.
        /// </summary>
        public void Clear_MediaCollectionMediaRemovedDelegate() {
            this.mediaCollectionMediaRemovedHandler = null;
        }
    }
}
