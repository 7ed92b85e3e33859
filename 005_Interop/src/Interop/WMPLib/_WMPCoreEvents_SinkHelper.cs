/*
 * Receives callbacks through the _WMPCoreEvents interface and forwards each one to .NET delegates
 * kept in one private field per callback. For every callback, three paths change that field: an
 * event whose add and remove accessors merge or strip handlers with a lock-free compare-and-swap
 * loop, a Set_ method that overwrites the field outright, and a Clear_ method that sets it to
 * null. An Is_ method compares the field with a given delegate. When a callback arrives, the
 * matching explicit interface method checks its field and, if it is not null, invokes the handlers
 * in it with the arguments unchanged. All paths share the same fields, so a Set_ or Clear_ call
 * discards handlers added through the event, and later event adds build on whatever Set_ left.
 */
namespace Interop.WMPLib {
    using System;
    
    
    /// <summary>
    ///Implements a sink helper to be used in conjunction with _WMPCoreEvents
    ///</summary>
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    internal class _WMPCoreEvents_SinkHelper : Interop.WMPLib._WMPCoreEvents {
        
        /// <summary>
        /// Public int that starts at zero and holds whatever value code outside the class assigns
        /// to it.
        /// </summary>
        public int Cookie = 0;
        /// <summary>
        /// Each m_...Delegate field holds the combined handler chain for one callback, or null when
        /// none is attached. This one is filled by OpenStateChangeDelegate and
        /// Set_OpenStateChangeDelegate, emptied by Clear_OpenStateChangeDelegate, and read by
        /// _WMPCoreEvents.OpenStateChange, which passes an int NewState.
        /// </summary>
        private _WMPCoreEvents_OpenStateChangeEventHandler m_OpenStateChangeDelegate = null;
        
        /// <summary>
        /// Handler chain read by _WMPCoreEvents.PlayStateChange, which passes an int NewState; null
        /// means that callback does nothing.
        /// </summary>
        private _WMPCoreEvents_PlayStateChangeEventHandler m_PlayStateChangeDelegate = null;
        
        /// <summary>
        /// Handler chain read by _WMPCoreEvents.AudioLanguageChange, which passes an int LangID.
        /// </summary>
        private _WMPCoreEvents_AudioLanguageChangeEventHandler m_AudioLanguageChangeDelegate = null;
        
        /// <summary>
        /// Handler chain for _WMPCoreEvents.StatusChange, whose handlers take no arguments.
        /// </summary>
        private _WMPCoreEvents_StatusChangeEventHandler m_StatusChangeDelegate = null;
        
        /// <summary>
        /// Handler chain for _WMPCoreEvents.ScriptCommand, whose handlers receive the two strings
        /// scType and Param.
        /// </summary>
        private _WMPCoreEvents_ScriptCommandEventHandler m_ScriptCommandDelegate = null;
        
        /// <summary>
        /// Handler chain for _WMPCoreEvents.NewStream, whose handlers take no arguments.
        /// </summary>
        private _WMPCoreEvents_NewStreamEventHandler m_NewStreamDelegate = null;
        
        /// <summary>
        /// Handler chain for _WMPCoreEvents.Disconnect, whose handlers receive an int Result.
        /// </summary>
        private _WMPCoreEvents_DisconnectEventHandler m_DisconnectDelegate = null;
        
        /// <summary>
        /// Handler chain for _WMPCoreEvents.Buffering, whose handlers receive a bool Start.
        /// </summary>
        private _WMPCoreEvents_BufferingEventHandler m_BufferingDelegate = null;
        
        /// <summary>
        /// Handler chain for _WMPCoreEvents.Error, whose handlers take no arguments.
        /// </summary>
        private _WMPCoreEvents_ErrorEventHandler m_ErrorDelegate = null;
        
        /// <summary>
        /// Handler chain for _WMPCoreEvents.Warning, whose handlers receive WarningType and Param
        /// as ints and Description as a string.
        /// </summary>
        private _WMPCoreEvents_WarningEventHandler m_WarningDelegate = null;
        
        /// <summary>
        /// Handler chain for _WMPCoreEvents.EndOfStream, whose handlers receive an int Result.
        /// </summary>
        private _WMPCoreEvents_EndOfStreamEventHandler m_EndOfStreamDelegate = null;
        
        /// <summary>
        /// Handler chain for _WMPCoreEvents.PositionChange, whose handlers receive oldPosition and
        /// newPosition as doubles.
        /// </summary>
        private _WMPCoreEvents_PositionChangeEventHandler m_PositionChangeDelegate = null;
        
        /// <summary>
        /// Handler chain for _WMPCoreEvents.MarkerHit, whose handlers receive an int MarkerNum.
        /// </summary>
        private _WMPCoreEvents_MarkerHitEventHandler m_MarkerHitDelegate = null;
        
        /// <summary>
        /// Handler chain for _WMPCoreEvents.DurationUnitChange, whose handlers receive an int
        /// NewDurationUnit.
        /// </summary>
        private _WMPCoreEvents_DurationUnitChangeEventHandler m_DurationUnitChangeDelegate = null;
        
        /// <summary>
        /// Handler chain for _WMPCoreEvents.CdromMediaChange, whose handlers receive an int
        /// CdromNum.
        /// </summary>
        private _WMPCoreEvents_CdromMediaChangeEventHandler m_CdromMediaChangeDelegate = null;
        
        /// <summary>
        /// Handler chain for _WMPCoreEvents.PlaylistChange, whose handlers receive an object
        /// Playlist and a WMPPlaylistChangeEventType change.
        /// </summary>
        private _WMPCoreEvents_PlaylistChangeEventHandler m_PlaylistChangeDelegate = null;
        
        /// <summary>
        /// Handler chain for _WMPCoreEvents.CurrentPlaylistChange, whose handlers receive only the
        /// WMPPlaylistChangeEventType change.
        /// </summary>
        private _WMPCoreEvents_CurrentPlaylistChangeEventHandler m_CurrentPlaylistChangeDelegate = null;
        
        /// <summary>
        /// Handler chain for _WMPCoreEvents.CurrentPlaylistItemAvailable, whose handlers receive
        /// the string bstrItemName.
        /// </summary>
        private _WMPCoreEvents_CurrentPlaylistItemAvailableEventHandler m_CurrentPlaylistItemAvailableDelegate = null;
        
        /// <summary>
        /// Handler chain for _WMPCoreEvents.MediaChange, whose handlers receive an object Item.
        /// </summary>
        private _WMPCoreEvents_MediaChangeEventHandler m_MediaChangeDelegate = null;
        
        /// <summary>
        /// Handler chain for _WMPCoreEvents.CurrentMediaItemAvailable, whose handlers receive the
        /// string bstrItemName.
        /// </summary>
        private _WMPCoreEvents_CurrentMediaItemAvailableEventHandler m_CurrentMediaItemAvailableDelegate = null;
        
        /// <summary>
        /// Handler chain for _WMPCoreEvents.CurrentItemChange, whose handlers receive an object
        /// pdispMedia.
        /// </summary>
        private _WMPCoreEvents_CurrentItemChangeEventHandler m_CurrentItemChangeDelegate = null;
        
        /// <summary>
        /// Handler chain for _WMPCoreEvents.MediaCollectionChange, whose handlers take no
        /// arguments.
        /// </summary>
        private _WMPCoreEvents_MediaCollectionChangeEventHandler m_MediaCollectionChangeDelegate = null;
        
        /// <summary>
        /// Handler chain for _WMPCoreEvents.MediaCollectionAttributeStringAdded, whose handlers
        /// receive bstrAttribName and bstrAttribVal.
        /// </summary>
        private _WMPCoreEvents_MediaCollectionAttributeStringAddedEventHandler m_MediaCollectionAttributeStringAddedDelegate = null;
        
        /// <summary>
        /// Handler chain for _WMPCoreEvents.MediaCollectionAttributeStringRemoved, with the same
        /// two string arguments as the Added callback.
        /// </summary>
        private _WMPCoreEvents_MediaCollectionAttributeStringRemovedEventHandler m_MediaCollectionAttributeStringRemovedDelegate = null;
        
        /// <summary>
        /// Handler chain for _WMPCoreEvents.MediaCollectionAttributeStringChanged, whose handlers
        /// receive three strings: the name, the old value and the new value.
        /// </summary>
        private _WMPCoreEvents_MediaCollectionAttributeStringChangedEventHandler m_MediaCollectionAttributeStringChangedDelegate = null;
        
        /// <summary>
        /// Handler chain for _WMPCoreEvents.PlaylistCollectionChange, whose handlers take no
        /// arguments.
        /// </summary>
        private _WMPCoreEvents_PlaylistCollectionChangeEventHandler m_PlaylistCollectionChangeDelegate = null;
        
        /// <summary>
        /// Handler chain for _WMPCoreEvents.PlaylistCollectionPlaylistAdded, whose handlers receive
        /// the string bstrPlaylistName.
        /// </summary>
        private _WMPCoreEvents_PlaylistCollectionPlaylistAddedEventHandler m_PlaylistCollectionPlaylistAddedDelegate = null;
        
        /// <summary>
        /// Handler chain for _WMPCoreEvents.PlaylistCollectionPlaylistRemoved, whose handlers
        /// receive the string bstrPlaylistName.
        /// </summary>
        private _WMPCoreEvents_PlaylistCollectionPlaylistRemovedEventHandler m_PlaylistCollectionPlaylistRemovedDelegate = null;
        
        /// <summary>
        /// Handler chain for _WMPCoreEvents.PlaylistCollectionPlaylistSetAsDeleted, whose handlers
        /// receive bstrPlaylistName and the bool varfIsDeleted.
        /// </summary>
        private _WMPCoreEvents_PlaylistCollectionPlaylistSetAsDeletedEventHandler m_PlaylistCollectionPlaylistSetAsDeletedDelegate = null;
        
        /// <summary>
        /// Handler chain for _WMPCoreEvents.ModeChange, whose handlers receive a string ModeName
        /// and a bool NewValue.
        /// </summary>
        private _WMPCoreEvents_ModeChangeEventHandler m_ModeChangeDelegate = null;
        
        /// <summary>
        /// Handler chain for _WMPCoreEvents.MediaError, whose handlers receive an object
        /// pMediaObject.
        /// </summary>
        private _WMPCoreEvents_MediaErrorEventHandler m_MediaErrorDelegate = null;
        
        /// <summary>
        /// Handler chain for _WMPCoreEvents.OpenPlaylistSwitch, whose handlers receive an object
        /// pItem.
        /// </summary>
        private _WMPCoreEvents_OpenPlaylistSwitchEventHandler m_OpenPlaylistSwitchDelegate = null;
        
        /// <summary>
        /// Handler chain for _WMPCoreEvents.DomainChange, whose handlers receive a string
        /// strDomain.
        /// </summary>
        private _WMPCoreEvents_DomainChangeEventHandler m_DomainChangeDelegate = null;
        
        /// <summary>
        /// Handler chain for _WMPCoreEvents.StringCollectionChange, whose handlers receive the
        /// collection object, a WMPStringCollectionChangeEventType and an int index.
        /// </summary>
        private _WMPCoreEvents_StringCollectionChangeEventHandler m_StringCollectionChangeDelegate = null;
        
        /// <summary>
        /// Handler chain for _WMPCoreEvents.MediaCollectionMediaAdded, whose handlers receive an
        /// object pdispMedia.
        /// </summary>
        private _WMPCoreEvents_MediaCollectionMediaAddedEventHandler m_MediaCollectionMediaAddedDelegate = null;
        
        /// <summary>
        /// Handler chain for _WMPCoreEvents.MediaCollectionMediaRemoved, whose handlers receive an
        /// object pdispMedia.
        /// </summary>
        private _WMPCoreEvents_MediaCollectionMediaRemovedEventHandler m_MediaCollectionMediaRemovedDelegate = null;
        
        /// <summary>
        /// Leaves every handler field null and Cookie at zero, so each callback does nothing until
        /// a handler is attached through an event or a Set_ method.
        /// </summary>
        public _WMPCoreEvents_SinkHelper() {
        }
        
        /// <summary>
        /// Attaching with += runs the add accessor below, which merges the new handler into
        /// m_OpenStateChangeDelegate without taking a lock; detaching with -= runs the remove
        /// accessor.
        /// </summary>
        public event _WMPCoreEvents_OpenStateChangeEventHandler OpenStateChangeDelegate {
            // Builds a new chain from a snapshot and publishes it only if the field has not
            // changed since the snapshot; otherwise it retries on the newer value, so concurrent
            // adds are not lost.
            add {
                _WMPCoreEvents_OpenStateChangeEventHandler handler;
                // Takes one snapshot of the field; each retry after this uses the value
                // CompareExchange returned instead of reading the field again.
                handler = this.m_OpenStateChangeDelegate;
                _WMPCoreEvents_OpenStateChangeEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_OpenStateChangeEventHandler temp;
                    // Delegate.Combine creates a new delegate and leaves assumed unchanged. With
                    // assumed null the result is value itself, and with value null the result is
                    // assumed.
                    temp = ((_WMPCoreEvents_OpenStateChangeEventHandler)(System.Delegate.Combine(assumed, value)));
                    // CompareExchange writes temp only if the field still holds assumed, and
                    // returns what it found either way. Example: the field holds A and B is being
                    // added with no race, so it writes A+B and returns A, and the loop ends. If
                    // another thread had already stored A+C, it returns A+C and writes nothing,
                    // and the next pass combines A+C with B.
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_OpenStateChangeDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
            // Mirrors add with the same retry loop, but strips value out of the chain instead of
            // appending it.
            remove {
                _WMPCoreEvents_OpenStateChangeEventHandler handler;
                handler = this.m_OpenStateChangeDelegate;
                _WMPCoreEvents_OpenStateChangeEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_OpenStateChangeEventHandler temp;
                    // Delegate.Remove drops the last occurrence of value's invocation list. If
                    // value is absent, the chain comes back unchanged; removing the only handler
                    // yields null, which returns the field to its empty state. Example: A+B+A
                    // minus A leaves A+B.
                    temp = ((_WMPCoreEvents_OpenStateChangeEventHandler)(System.Delegate.Remove(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_OpenStateChangeDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
        }
        
        /// <summary>
        /// Lock-free add and remove on m_PlayStateChangeDelegate, using the same compare-and-swap
        /// loop as OpenStateChangeDelegate; its handlers run from _WMPCoreEvents.PlayStateChange.
        /// </summary>
        public event _WMPCoreEvents_PlayStateChangeEventHandler PlayStateChangeDelegate {
            add {
                _WMPCoreEvents_PlayStateChangeEventHandler handler;
                handler = this.m_PlayStateChangeDelegate;
                _WMPCoreEvents_PlayStateChangeEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_PlayStateChangeEventHandler temp;
                    // Adding the same handler twice puts it in the chain twice, so it then runs
                    // twice per callback.
                    temp = ((_WMPCoreEvents_PlayStateChangeEventHandler)(System.Delegate.Combine(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_PlayStateChangeDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
            remove {
                _WMPCoreEvents_PlayStateChangeEventHandler handler;
                handler = this.m_PlayStateChangeDelegate;
                _WMPCoreEvents_PlayStateChangeEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_PlayStateChangeEventHandler temp;
                    // One -= takes out a single copy of a handler added twice; the other copy
                    // keeps running.
                    temp = ((_WMPCoreEvents_PlayStateChangeEventHandler)(System.Delegate.Remove(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_PlayStateChangeDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
        }
        
        /// <summary>
        /// Lock-free add and remove on m_AudioLanguageChangeDelegate; handlers attached here are
        /// called by _WMPCoreEvents.AudioLanguageChange.
        /// </summary>
        public event _WMPCoreEvents_AudioLanguageChangeEventHandler AudioLanguageChangeDelegate {
            add {
                _WMPCoreEvents_AudioLanguageChangeEventHandler handler;
                handler = this.m_AudioLanguageChangeDelegate;
                _WMPCoreEvents_AudioLanguageChangeEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_AudioLanguageChangeEventHandler temp;
                    temp = ((_WMPCoreEvents_AudioLanguageChangeEventHandler)(System.Delegate.Combine(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_AudioLanguageChangeDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
            remove {
                _WMPCoreEvents_AudioLanguageChangeEventHandler handler;
                handler = this.m_AudioLanguageChangeDelegate;
                _WMPCoreEvents_AudioLanguageChangeEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_AudioLanguageChangeEventHandler temp;
                    temp = ((_WMPCoreEvents_AudioLanguageChangeEventHandler)(System.Delegate.Remove(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_AudioLanguageChangeDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
        }
        
        /// <summary>
        /// Lock-free add and remove on m_StatusChangeDelegate; handlers attached here are called by
        /// _WMPCoreEvents.StatusChange.
        /// </summary>
        public event _WMPCoreEvents_StatusChangeEventHandler StatusChangeDelegate {
            add {
                _WMPCoreEvents_StatusChangeEventHandler handler;
                handler = this.m_StatusChangeDelegate;
                _WMPCoreEvents_StatusChangeEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_StatusChangeEventHandler temp;
                    temp = ((_WMPCoreEvents_StatusChangeEventHandler)(System.Delegate.Combine(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_StatusChangeDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
            remove {
                _WMPCoreEvents_StatusChangeEventHandler handler;
                handler = this.m_StatusChangeDelegate;
                _WMPCoreEvents_StatusChangeEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_StatusChangeEventHandler temp;
                    temp = ((_WMPCoreEvents_StatusChangeEventHandler)(System.Delegate.Remove(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_StatusChangeDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
        }
        
        /// <summary>
        /// Lock-free add and remove on m_ScriptCommandDelegate; handlers attached here are called
        /// by _WMPCoreEvents.ScriptCommand.
        /// </summary>
        public event _WMPCoreEvents_ScriptCommandEventHandler ScriptCommandDelegate {
            add {
                _WMPCoreEvents_ScriptCommandEventHandler handler;
                handler = this.m_ScriptCommandDelegate;
                _WMPCoreEvents_ScriptCommandEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_ScriptCommandEventHandler temp;
                    temp = ((_WMPCoreEvents_ScriptCommandEventHandler)(System.Delegate.Combine(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_ScriptCommandDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
            remove {
                _WMPCoreEvents_ScriptCommandEventHandler handler;
                handler = this.m_ScriptCommandDelegate;
                _WMPCoreEvents_ScriptCommandEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_ScriptCommandEventHandler temp;
                    temp = ((_WMPCoreEvents_ScriptCommandEventHandler)(System.Delegate.Remove(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_ScriptCommandDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
        }
        
        /// <summary>
        /// Lock-free add and remove on m_NewStreamDelegate; handlers attached here are called by
        /// _WMPCoreEvents.NewStream.
        /// </summary>
        public event _WMPCoreEvents_NewStreamEventHandler NewStreamDelegate {
            add {
                _WMPCoreEvents_NewStreamEventHandler handler;
                handler = this.m_NewStreamDelegate;
                _WMPCoreEvents_NewStreamEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_NewStreamEventHandler temp;
                    temp = ((_WMPCoreEvents_NewStreamEventHandler)(System.Delegate.Combine(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_NewStreamDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
            remove {
                _WMPCoreEvents_NewStreamEventHandler handler;
                handler = this.m_NewStreamDelegate;
                _WMPCoreEvents_NewStreamEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_NewStreamEventHandler temp;
                    temp = ((_WMPCoreEvents_NewStreamEventHandler)(System.Delegate.Remove(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_NewStreamDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
        }
        
        /// <summary>
        /// Lock-free add and remove on m_DisconnectDelegate; handlers attached here are called by
        /// _WMPCoreEvents.Disconnect.
        /// </summary>
        public event _WMPCoreEvents_DisconnectEventHandler DisconnectDelegate {
            add {
                _WMPCoreEvents_DisconnectEventHandler handler;
                handler = this.m_DisconnectDelegate;
                _WMPCoreEvents_DisconnectEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_DisconnectEventHandler temp;
                    temp = ((_WMPCoreEvents_DisconnectEventHandler)(System.Delegate.Combine(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_DisconnectDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
            remove {
                _WMPCoreEvents_DisconnectEventHandler handler;
                handler = this.m_DisconnectDelegate;
                _WMPCoreEvents_DisconnectEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_DisconnectEventHandler temp;
                    temp = ((_WMPCoreEvents_DisconnectEventHandler)(System.Delegate.Remove(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_DisconnectDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
        }
        
        /// <summary>
        /// Lock-free add and remove on m_BufferingDelegate; handlers attached here are called by
        /// _WMPCoreEvents.Buffering.
        /// </summary>
        public event _WMPCoreEvents_BufferingEventHandler BufferingDelegate {
            add {
                _WMPCoreEvents_BufferingEventHandler handler;
                handler = this.m_BufferingDelegate;
                _WMPCoreEvents_BufferingEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_BufferingEventHandler temp;
                    temp = ((_WMPCoreEvents_BufferingEventHandler)(System.Delegate.Combine(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_BufferingDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
            remove {
                _WMPCoreEvents_BufferingEventHandler handler;
                handler = this.m_BufferingDelegate;
                _WMPCoreEvents_BufferingEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_BufferingEventHandler temp;
                    temp = ((_WMPCoreEvents_BufferingEventHandler)(System.Delegate.Remove(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_BufferingDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
        }
        
        /// <summary>
        /// Lock-free add and remove on m_ErrorDelegate; handlers attached here are called by
        /// _WMPCoreEvents.Error.
        /// </summary>
        public event _WMPCoreEvents_ErrorEventHandler ErrorDelegate {
            add {
                _WMPCoreEvents_ErrorEventHandler handler;
                handler = this.m_ErrorDelegate;
                _WMPCoreEvents_ErrorEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_ErrorEventHandler temp;
                    // Combining with a null value leaves the chain as it was, so += null does not
                    // change the field's contents.
                    temp = ((_WMPCoreEvents_ErrorEventHandler)(System.Delegate.Combine(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_ErrorDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
            remove {
                _WMPCoreEvents_ErrorEventHandler handler;
                handler = this.m_ErrorDelegate;
                _WMPCoreEvents_ErrorEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_ErrorEventHandler temp;
                    temp = ((_WMPCoreEvents_ErrorEventHandler)(System.Delegate.Remove(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_ErrorDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
        }
        
        /// <summary>
        /// Lock-free add and remove on m_WarningDelegate; handlers attached here are called by
        /// _WMPCoreEvents.Warning.
        /// </summary>
        public event _WMPCoreEvents_WarningEventHandler WarningDelegate {
            add {
                _WMPCoreEvents_WarningEventHandler handler;
                handler = this.m_WarningDelegate;
                _WMPCoreEvents_WarningEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_WarningEventHandler temp;
                    temp = ((_WMPCoreEvents_WarningEventHandler)(System.Delegate.Combine(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_WarningDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
            remove {
                _WMPCoreEvents_WarningEventHandler handler;
                handler = this.m_WarningDelegate;
                _WMPCoreEvents_WarningEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_WarningEventHandler temp;
                    temp = ((_WMPCoreEvents_WarningEventHandler)(System.Delegate.Remove(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_WarningDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
        }
        
        /// <summary>
        /// Lock-free add and remove on m_EndOfStreamDelegate; handlers attached here are called by
        /// _WMPCoreEvents.EndOfStream.
        /// </summary>
        public event _WMPCoreEvents_EndOfStreamEventHandler EndOfStreamDelegate {
            add {
                _WMPCoreEvents_EndOfStreamEventHandler handler;
                handler = this.m_EndOfStreamDelegate;
                _WMPCoreEvents_EndOfStreamEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_EndOfStreamEventHandler temp;
                    temp = ((_WMPCoreEvents_EndOfStreamEventHandler)(System.Delegate.Combine(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_EndOfStreamDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
            remove {
                _WMPCoreEvents_EndOfStreamEventHandler handler;
                handler = this.m_EndOfStreamDelegate;
                _WMPCoreEvents_EndOfStreamEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_EndOfStreamEventHandler temp;
                    temp = ((_WMPCoreEvents_EndOfStreamEventHandler)(System.Delegate.Remove(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_EndOfStreamDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
        }
        
        /// <summary>
        /// Lock-free add and remove on m_PositionChangeDelegate; handlers attached here are called
        /// by _WMPCoreEvents.PositionChange.
        /// </summary>
        public event _WMPCoreEvents_PositionChangeEventHandler PositionChangeDelegate {
            add {
                _WMPCoreEvents_PositionChangeEventHandler handler;
                handler = this.m_PositionChangeDelegate;
                _WMPCoreEvents_PositionChangeEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_PositionChangeEventHandler temp;
                    temp = ((_WMPCoreEvents_PositionChangeEventHandler)(System.Delegate.Combine(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_PositionChangeDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
            remove {
                _WMPCoreEvents_PositionChangeEventHandler handler;
                handler = this.m_PositionChangeDelegate;
                _WMPCoreEvents_PositionChangeEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_PositionChangeEventHandler temp;
                    temp = ((_WMPCoreEvents_PositionChangeEventHandler)(System.Delegate.Remove(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_PositionChangeDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
        }
        
        /// <summary>
        /// Lock-free add and remove on m_MarkerHitDelegate; handlers attached here are called by
        /// _WMPCoreEvents.MarkerHit.
        /// </summary>
        public event _WMPCoreEvents_MarkerHitEventHandler MarkerHitDelegate {
            add {
                _WMPCoreEvents_MarkerHitEventHandler handler;
                handler = this.m_MarkerHitDelegate;
                _WMPCoreEvents_MarkerHitEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_MarkerHitEventHandler temp;
                    temp = ((_WMPCoreEvents_MarkerHitEventHandler)(System.Delegate.Combine(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_MarkerHitDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
            remove {
                _WMPCoreEvents_MarkerHitEventHandler handler;
                handler = this.m_MarkerHitDelegate;
                _WMPCoreEvents_MarkerHitEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_MarkerHitEventHandler temp;
                    temp = ((_WMPCoreEvents_MarkerHitEventHandler)(System.Delegate.Remove(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_MarkerHitDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
        }
        
        /// <summary>
        /// Lock-free add and remove on m_DurationUnitChangeDelegate; handlers attached here are
        /// called by _WMPCoreEvents.DurationUnitChange.
        /// </summary>
        public event _WMPCoreEvents_DurationUnitChangeEventHandler DurationUnitChangeDelegate {
            add {
                _WMPCoreEvents_DurationUnitChangeEventHandler handler;
                handler = this.m_DurationUnitChangeDelegate;
                _WMPCoreEvents_DurationUnitChangeEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_DurationUnitChangeEventHandler temp;
                    temp = ((_WMPCoreEvents_DurationUnitChangeEventHandler)(System.Delegate.Combine(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_DurationUnitChangeDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
            remove {
                _WMPCoreEvents_DurationUnitChangeEventHandler handler;
                handler = this.m_DurationUnitChangeDelegate;
                _WMPCoreEvents_DurationUnitChangeEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_DurationUnitChangeEventHandler temp;
                    temp = ((_WMPCoreEvents_DurationUnitChangeEventHandler)(System.Delegate.Remove(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_DurationUnitChangeDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
        }
        
        /// <summary>
        /// Lock-free add and remove on m_CdromMediaChangeDelegate; handlers attached here are
        /// called by _WMPCoreEvents.CdromMediaChange.
        /// </summary>
        public event _WMPCoreEvents_CdromMediaChangeEventHandler CdromMediaChangeDelegate {
            add {
                _WMPCoreEvents_CdromMediaChangeEventHandler handler;
                handler = this.m_CdromMediaChangeDelegate;
                _WMPCoreEvents_CdromMediaChangeEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_CdromMediaChangeEventHandler temp;
                    temp = ((_WMPCoreEvents_CdromMediaChangeEventHandler)(System.Delegate.Combine(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_CdromMediaChangeDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
            remove {
                _WMPCoreEvents_CdromMediaChangeEventHandler handler;
                handler = this.m_CdromMediaChangeDelegate;
                _WMPCoreEvents_CdromMediaChangeEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_CdromMediaChangeEventHandler temp;
                    temp = ((_WMPCoreEvents_CdromMediaChangeEventHandler)(System.Delegate.Remove(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_CdromMediaChangeDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
        }
        
        /// <summary>
        /// Lock-free add and remove on m_PlaylistChangeDelegate; handlers attached here are called
        /// by _WMPCoreEvents.PlaylistChange.
        /// </summary>
        public event _WMPCoreEvents_PlaylistChangeEventHandler PlaylistChangeDelegate {
            add {
                _WMPCoreEvents_PlaylistChangeEventHandler handler;
                handler = this.m_PlaylistChangeDelegate;
                _WMPCoreEvents_PlaylistChangeEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_PlaylistChangeEventHandler temp;
                    temp = ((_WMPCoreEvents_PlaylistChangeEventHandler)(System.Delegate.Combine(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_PlaylistChangeDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
            remove {
                _WMPCoreEvents_PlaylistChangeEventHandler handler;
                handler = this.m_PlaylistChangeDelegate;
                _WMPCoreEvents_PlaylistChangeEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_PlaylistChangeEventHandler temp;
                    temp = ((_WMPCoreEvents_PlaylistChangeEventHandler)(System.Delegate.Remove(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_PlaylistChangeDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
        }
        
        /// <summary>
        /// Lock-free add and remove on m_CurrentPlaylistChangeDelegate; handlers attached here are
        /// called by _WMPCoreEvents.CurrentPlaylistChange.
        /// </summary>
        public event _WMPCoreEvents_CurrentPlaylistChangeEventHandler CurrentPlaylistChangeDelegate {
            add {
                _WMPCoreEvents_CurrentPlaylistChangeEventHandler handler;
                handler = this.m_CurrentPlaylistChangeDelegate;
                _WMPCoreEvents_CurrentPlaylistChangeEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_CurrentPlaylistChangeEventHandler temp;
                    temp = ((_WMPCoreEvents_CurrentPlaylistChangeEventHandler)(System.Delegate.Combine(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_CurrentPlaylistChangeDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
            remove {
                _WMPCoreEvents_CurrentPlaylistChangeEventHandler handler;
                handler = this.m_CurrentPlaylistChangeDelegate;
                _WMPCoreEvents_CurrentPlaylistChangeEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_CurrentPlaylistChangeEventHandler temp;
                    temp = ((_WMPCoreEvents_CurrentPlaylistChangeEventHandler)(System.Delegate.Remove(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_CurrentPlaylistChangeDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
        }
        
        /// <summary>
        /// Lock-free add and remove on m_CurrentPlaylistItemAvailableDelegate; handlers attached
        /// here are called by _WMPCoreEvents.CurrentPlaylistItemAvailable.
        /// </summary>
        public event _WMPCoreEvents_CurrentPlaylistItemAvailableEventHandler CurrentPlaylistItemAvailableDelegate {
            add {
                _WMPCoreEvents_CurrentPlaylistItemAvailableEventHandler handler;
                handler = this.m_CurrentPlaylistItemAvailableDelegate;
                _WMPCoreEvents_CurrentPlaylistItemAvailableEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_CurrentPlaylistItemAvailableEventHandler temp;
                    temp = ((_WMPCoreEvents_CurrentPlaylistItemAvailableEventHandler)(System.Delegate.Combine(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_CurrentPlaylistItemAvailableDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
            remove {
                _WMPCoreEvents_CurrentPlaylistItemAvailableEventHandler handler;
                handler = this.m_CurrentPlaylistItemAvailableDelegate;
                _WMPCoreEvents_CurrentPlaylistItemAvailableEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_CurrentPlaylistItemAvailableEventHandler temp;
                    temp = ((_WMPCoreEvents_CurrentPlaylistItemAvailableEventHandler)(System.Delegate.Remove(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_CurrentPlaylistItemAvailableDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
        }
        
        /// <summary>
        /// Lock-free add and remove on m_MediaChangeDelegate; handlers attached here are called by
        /// _WMPCoreEvents.MediaChange.
        /// </summary>
        public event _WMPCoreEvents_MediaChangeEventHandler MediaChangeDelegate {
            add {
                _WMPCoreEvents_MediaChangeEventHandler handler;
                handler = this.m_MediaChangeDelegate;
                _WMPCoreEvents_MediaChangeEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_MediaChangeEventHandler temp;
                    temp = ((_WMPCoreEvents_MediaChangeEventHandler)(System.Delegate.Combine(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_MediaChangeDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
            remove {
                _WMPCoreEvents_MediaChangeEventHandler handler;
                handler = this.m_MediaChangeDelegate;
                _WMPCoreEvents_MediaChangeEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_MediaChangeEventHandler temp;
                    temp = ((_WMPCoreEvents_MediaChangeEventHandler)(System.Delegate.Remove(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_MediaChangeDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
        }
        
        /// <summary>
        /// Lock-free add and remove on m_CurrentMediaItemAvailableDelegate; handlers attached here
        /// are called by _WMPCoreEvents.CurrentMediaItemAvailable.
        /// </summary>
        public event _WMPCoreEvents_CurrentMediaItemAvailableEventHandler CurrentMediaItemAvailableDelegate {
            add {
                _WMPCoreEvents_CurrentMediaItemAvailableEventHandler handler;
                handler = this.m_CurrentMediaItemAvailableDelegate;
                _WMPCoreEvents_CurrentMediaItemAvailableEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_CurrentMediaItemAvailableEventHandler temp;
                    temp = ((_WMPCoreEvents_CurrentMediaItemAvailableEventHandler)(System.Delegate.Combine(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_CurrentMediaItemAvailableDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
            remove {
                _WMPCoreEvents_CurrentMediaItemAvailableEventHandler handler;
                handler = this.m_CurrentMediaItemAvailableDelegate;
                _WMPCoreEvents_CurrentMediaItemAvailableEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_CurrentMediaItemAvailableEventHandler temp;
                    temp = ((_WMPCoreEvents_CurrentMediaItemAvailableEventHandler)(System.Delegate.Remove(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_CurrentMediaItemAvailableDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
        }
        
        /// <summary>
        /// Lock-free add and remove on m_CurrentItemChangeDelegate; handlers attached here are
        /// called by _WMPCoreEvents.CurrentItemChange.
        /// </summary>
        public event _WMPCoreEvents_CurrentItemChangeEventHandler CurrentItemChangeDelegate {
            add {
                _WMPCoreEvents_CurrentItemChangeEventHandler handler;
                handler = this.m_CurrentItemChangeDelegate;
                _WMPCoreEvents_CurrentItemChangeEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_CurrentItemChangeEventHandler temp;
                    temp = ((_WMPCoreEvents_CurrentItemChangeEventHandler)(System.Delegate.Combine(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_CurrentItemChangeDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
            remove {
                _WMPCoreEvents_CurrentItemChangeEventHandler handler;
                handler = this.m_CurrentItemChangeDelegate;
                _WMPCoreEvents_CurrentItemChangeEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_CurrentItemChangeEventHandler temp;
                    temp = ((_WMPCoreEvents_CurrentItemChangeEventHandler)(System.Delegate.Remove(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_CurrentItemChangeDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
        }
        
        /// <summary>
        /// Lock-free add and remove on m_MediaCollectionChangeDelegate; handlers attached here are
        /// called by _WMPCoreEvents.MediaCollectionChange.
        /// </summary>
        public event _WMPCoreEvents_MediaCollectionChangeEventHandler MediaCollectionChangeDelegate {
            add {
                _WMPCoreEvents_MediaCollectionChangeEventHandler handler;
                handler = this.m_MediaCollectionChangeDelegate;
                _WMPCoreEvents_MediaCollectionChangeEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_MediaCollectionChangeEventHandler temp;
                    temp = ((_WMPCoreEvents_MediaCollectionChangeEventHandler)(System.Delegate.Combine(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_MediaCollectionChangeDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
            remove {
                _WMPCoreEvents_MediaCollectionChangeEventHandler handler;
                handler = this.m_MediaCollectionChangeDelegate;
                _WMPCoreEvents_MediaCollectionChangeEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_MediaCollectionChangeEventHandler temp;
                    temp = ((_WMPCoreEvents_MediaCollectionChangeEventHandler)(System.Delegate.Remove(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_MediaCollectionChangeDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
        }
        
        /// <summary>
        /// Lock-free add and remove on m_MediaCollectionAttributeStringAddedDelegate; handlers
        /// attached here are called by _WMPCoreEvents.MediaCollectionAttributeStringAdded.
        /// </summary>
        public event _WMPCoreEvents_MediaCollectionAttributeStringAddedEventHandler MediaCollectionAttributeStringAddedDelegate {
            add {
                _WMPCoreEvents_MediaCollectionAttributeStringAddedEventHandler handler;
                handler = this.m_MediaCollectionAttributeStringAddedDelegate;
                _WMPCoreEvents_MediaCollectionAttributeStringAddedEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_MediaCollectionAttributeStringAddedEventHandler temp;
                    temp = ((_WMPCoreEvents_MediaCollectionAttributeStringAddedEventHandler)(System.Delegate.Combine(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_MediaCollectionAttributeStringAddedDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
            remove {
                _WMPCoreEvents_MediaCollectionAttributeStringAddedEventHandler handler;
                handler = this.m_MediaCollectionAttributeStringAddedDelegate;
                _WMPCoreEvents_MediaCollectionAttributeStringAddedEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_MediaCollectionAttributeStringAddedEventHandler temp;
                    temp = ((_WMPCoreEvents_MediaCollectionAttributeStringAddedEventHandler)(System.Delegate.Remove(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_MediaCollectionAttributeStringAddedDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
        }
        
        /// <summary>
        /// Lock-free add and remove on m_MediaCollectionAttributeStringRemovedDelegate; handlers
        /// attached here are called by _WMPCoreEvents.MediaCollectionAttributeStringRemoved.
        /// </summary>
        public event _WMPCoreEvents_MediaCollectionAttributeStringRemovedEventHandler MediaCollectionAttributeStringRemovedDelegate {
            add {
                _WMPCoreEvents_MediaCollectionAttributeStringRemovedEventHandler handler;
                handler = this.m_MediaCollectionAttributeStringRemovedDelegate;
                _WMPCoreEvents_MediaCollectionAttributeStringRemovedEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_MediaCollectionAttributeStringRemovedEventHandler temp;
                    temp = ((_WMPCoreEvents_MediaCollectionAttributeStringRemovedEventHandler)(System.Delegate.Combine(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_MediaCollectionAttributeStringRemovedDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
            remove {
                _WMPCoreEvents_MediaCollectionAttributeStringRemovedEventHandler handler;
                handler = this.m_MediaCollectionAttributeStringRemovedDelegate;
                _WMPCoreEvents_MediaCollectionAttributeStringRemovedEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_MediaCollectionAttributeStringRemovedEventHandler temp;
                    temp = ((_WMPCoreEvents_MediaCollectionAttributeStringRemovedEventHandler)(System.Delegate.Remove(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_MediaCollectionAttributeStringRemovedDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
        }
        
        /// <summary>
        /// Lock-free add and remove on m_MediaCollectionAttributeStringChangedDelegate; handlers
        /// attached here are called by _WMPCoreEvents.MediaCollectionAttributeStringChanged.
        /// </summary>
        public event _WMPCoreEvents_MediaCollectionAttributeStringChangedEventHandler MediaCollectionAttributeStringChangedDelegate {
            add {
                _WMPCoreEvents_MediaCollectionAttributeStringChangedEventHandler handler;
                handler = this.m_MediaCollectionAttributeStringChangedDelegate;
                _WMPCoreEvents_MediaCollectionAttributeStringChangedEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_MediaCollectionAttributeStringChangedEventHandler temp;
                    temp = ((_WMPCoreEvents_MediaCollectionAttributeStringChangedEventHandler)(System.Delegate.Combine(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_MediaCollectionAttributeStringChangedDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
            remove {
                _WMPCoreEvents_MediaCollectionAttributeStringChangedEventHandler handler;
                handler = this.m_MediaCollectionAttributeStringChangedDelegate;
                _WMPCoreEvents_MediaCollectionAttributeStringChangedEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_MediaCollectionAttributeStringChangedEventHandler temp;
                    temp = ((_WMPCoreEvents_MediaCollectionAttributeStringChangedEventHandler)(System.Delegate.Remove(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_MediaCollectionAttributeStringChangedDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
        }
        
        /// <summary>
        /// Lock-free add and remove on m_PlaylistCollectionChangeDelegate; handlers attached here
        /// are called by _WMPCoreEvents.PlaylistCollectionChange.
        /// </summary>
        public event _WMPCoreEvents_PlaylistCollectionChangeEventHandler PlaylistCollectionChangeDelegate {
            add {
                _WMPCoreEvents_PlaylistCollectionChangeEventHandler handler;
                handler = this.m_PlaylistCollectionChangeDelegate;
                _WMPCoreEvents_PlaylistCollectionChangeEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_PlaylistCollectionChangeEventHandler temp;
                    temp = ((_WMPCoreEvents_PlaylistCollectionChangeEventHandler)(System.Delegate.Combine(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_PlaylistCollectionChangeDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
            remove {
                _WMPCoreEvents_PlaylistCollectionChangeEventHandler handler;
                handler = this.m_PlaylistCollectionChangeDelegate;
                _WMPCoreEvents_PlaylistCollectionChangeEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_PlaylistCollectionChangeEventHandler temp;
                    temp = ((_WMPCoreEvents_PlaylistCollectionChangeEventHandler)(System.Delegate.Remove(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_PlaylistCollectionChangeDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
        }
        
        /// <summary>
        /// Lock-free add and remove on m_PlaylistCollectionPlaylistAddedDelegate; handlers attached
        /// here are called by _WMPCoreEvents.PlaylistCollectionPlaylistAdded.
        /// </summary>
        public event _WMPCoreEvents_PlaylistCollectionPlaylistAddedEventHandler PlaylistCollectionPlaylistAddedDelegate {
            add {
                _WMPCoreEvents_PlaylistCollectionPlaylistAddedEventHandler handler;
                handler = this.m_PlaylistCollectionPlaylistAddedDelegate;
                _WMPCoreEvents_PlaylistCollectionPlaylistAddedEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_PlaylistCollectionPlaylistAddedEventHandler temp;
                    temp = ((_WMPCoreEvents_PlaylistCollectionPlaylistAddedEventHandler)(System.Delegate.Combine(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_PlaylistCollectionPlaylistAddedDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
            remove {
                _WMPCoreEvents_PlaylistCollectionPlaylistAddedEventHandler handler;
                handler = this.m_PlaylistCollectionPlaylistAddedDelegate;
                _WMPCoreEvents_PlaylistCollectionPlaylistAddedEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_PlaylistCollectionPlaylistAddedEventHandler temp;
                    temp = ((_WMPCoreEvents_PlaylistCollectionPlaylistAddedEventHandler)(System.Delegate.Remove(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_PlaylistCollectionPlaylistAddedDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
        }
        
        /// <summary>
        /// Lock-free add and remove on m_PlaylistCollectionPlaylistRemovedDelegate; handlers
        /// attached here are called by _WMPCoreEvents.PlaylistCollectionPlaylistRemoved.
        /// </summary>
        public event _WMPCoreEvents_PlaylistCollectionPlaylistRemovedEventHandler PlaylistCollectionPlaylistRemovedDelegate {
            add {
                _WMPCoreEvents_PlaylistCollectionPlaylistRemovedEventHandler handler;
                handler = this.m_PlaylistCollectionPlaylistRemovedDelegate;
                _WMPCoreEvents_PlaylistCollectionPlaylistRemovedEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_PlaylistCollectionPlaylistRemovedEventHandler temp;
                    temp = ((_WMPCoreEvents_PlaylistCollectionPlaylistRemovedEventHandler)(System.Delegate.Combine(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_PlaylistCollectionPlaylistRemovedDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
            remove {
                _WMPCoreEvents_PlaylistCollectionPlaylistRemovedEventHandler handler;
                handler = this.m_PlaylistCollectionPlaylistRemovedDelegate;
                _WMPCoreEvents_PlaylistCollectionPlaylistRemovedEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_PlaylistCollectionPlaylistRemovedEventHandler temp;
                    temp = ((_WMPCoreEvents_PlaylistCollectionPlaylistRemovedEventHandler)(System.Delegate.Remove(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_PlaylistCollectionPlaylistRemovedDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
        }
        
        /// <summary>
        /// Lock-free add and remove on m_PlaylistCollectionPlaylistSetAsDeletedDelegate; handlers
        /// attached here are called by _WMPCoreEvents.PlaylistCollectionPlaylistSetAsDeleted.
        /// </summary>
        public event _WMPCoreEvents_PlaylistCollectionPlaylistSetAsDeletedEventHandler PlaylistCollectionPlaylistSetAsDeletedDelegate {
            add {
                _WMPCoreEvents_PlaylistCollectionPlaylistSetAsDeletedEventHandler handler;
                handler = this.m_PlaylistCollectionPlaylistSetAsDeletedDelegate;
                _WMPCoreEvents_PlaylistCollectionPlaylistSetAsDeletedEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_PlaylistCollectionPlaylistSetAsDeletedEventHandler temp;
                    temp = ((_WMPCoreEvents_PlaylistCollectionPlaylistSetAsDeletedEventHandler)(System.Delegate.Combine(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_PlaylistCollectionPlaylistSetAsDeletedDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
            remove {
                _WMPCoreEvents_PlaylistCollectionPlaylistSetAsDeletedEventHandler handler;
                handler = this.m_PlaylistCollectionPlaylistSetAsDeletedDelegate;
                _WMPCoreEvents_PlaylistCollectionPlaylistSetAsDeletedEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_PlaylistCollectionPlaylistSetAsDeletedEventHandler temp;
                    temp = ((_WMPCoreEvents_PlaylistCollectionPlaylistSetAsDeletedEventHandler)(System.Delegate.Remove(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_PlaylistCollectionPlaylistSetAsDeletedDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
        }
        
        /// <summary>
        /// Lock-free add and remove on m_ModeChangeDelegate; handlers attached here are called by
        /// _WMPCoreEvents.ModeChange.
        /// </summary>
        public event _WMPCoreEvents_ModeChangeEventHandler ModeChangeDelegate {
            add {
                _WMPCoreEvents_ModeChangeEventHandler handler;
                handler = this.m_ModeChangeDelegate;
                _WMPCoreEvents_ModeChangeEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_ModeChangeEventHandler temp;
                    temp = ((_WMPCoreEvents_ModeChangeEventHandler)(System.Delegate.Combine(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_ModeChangeDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
            remove {
                _WMPCoreEvents_ModeChangeEventHandler handler;
                handler = this.m_ModeChangeDelegate;
                _WMPCoreEvents_ModeChangeEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_ModeChangeEventHandler temp;
                    temp = ((_WMPCoreEvents_ModeChangeEventHandler)(System.Delegate.Remove(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_ModeChangeDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
        }
        
        /// <summary>
        /// Lock-free add and remove on m_MediaErrorDelegate; handlers attached here are called by
        /// _WMPCoreEvents.MediaError.
        /// </summary>
        public event _WMPCoreEvents_MediaErrorEventHandler MediaErrorDelegate {
            add {
                _WMPCoreEvents_MediaErrorEventHandler handler;
                handler = this.m_MediaErrorDelegate;
                _WMPCoreEvents_MediaErrorEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_MediaErrorEventHandler temp;
                    temp = ((_WMPCoreEvents_MediaErrorEventHandler)(System.Delegate.Combine(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_MediaErrorDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
            remove {
                _WMPCoreEvents_MediaErrorEventHandler handler;
                handler = this.m_MediaErrorDelegate;
                _WMPCoreEvents_MediaErrorEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_MediaErrorEventHandler temp;
                    temp = ((_WMPCoreEvents_MediaErrorEventHandler)(System.Delegate.Remove(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_MediaErrorDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
        }
        
        /// <summary>
        /// Lock-free add and remove on m_OpenPlaylistSwitchDelegate; handlers attached here are
        /// called by _WMPCoreEvents.OpenPlaylistSwitch.
        /// </summary>
        public event _WMPCoreEvents_OpenPlaylistSwitchEventHandler OpenPlaylistSwitchDelegate {
            add {
                _WMPCoreEvents_OpenPlaylistSwitchEventHandler handler;
                handler = this.m_OpenPlaylistSwitchDelegate;
                _WMPCoreEvents_OpenPlaylistSwitchEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_OpenPlaylistSwitchEventHandler temp;
                    temp = ((_WMPCoreEvents_OpenPlaylistSwitchEventHandler)(System.Delegate.Combine(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_OpenPlaylistSwitchDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
            remove {
                _WMPCoreEvents_OpenPlaylistSwitchEventHandler handler;
                handler = this.m_OpenPlaylistSwitchDelegate;
                _WMPCoreEvents_OpenPlaylistSwitchEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_OpenPlaylistSwitchEventHandler temp;
                    temp = ((_WMPCoreEvents_OpenPlaylistSwitchEventHandler)(System.Delegate.Remove(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_OpenPlaylistSwitchDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
        }
        
        /// <summary>
        /// Lock-free add and remove on m_DomainChangeDelegate; handlers attached here are called by
        /// _WMPCoreEvents.DomainChange.
        /// </summary>
        public event _WMPCoreEvents_DomainChangeEventHandler DomainChangeDelegate {
            add {
                _WMPCoreEvents_DomainChangeEventHandler handler;
                handler = this.m_DomainChangeDelegate;
                _WMPCoreEvents_DomainChangeEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_DomainChangeEventHandler temp;
                    temp = ((_WMPCoreEvents_DomainChangeEventHandler)(System.Delegate.Combine(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_DomainChangeDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
            remove {
                _WMPCoreEvents_DomainChangeEventHandler handler;
                handler = this.m_DomainChangeDelegate;
                _WMPCoreEvents_DomainChangeEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_DomainChangeEventHandler temp;
                    temp = ((_WMPCoreEvents_DomainChangeEventHandler)(System.Delegate.Remove(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_DomainChangeDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
        }
        
        /// <summary>
        /// Lock-free add and remove on m_StringCollectionChangeDelegate; handlers attached here are
        /// called by _WMPCoreEvents.StringCollectionChange.
        /// </summary>
        public event _WMPCoreEvents_StringCollectionChangeEventHandler StringCollectionChangeDelegate {
            add {
                _WMPCoreEvents_StringCollectionChangeEventHandler handler;
                handler = this.m_StringCollectionChangeDelegate;
                _WMPCoreEvents_StringCollectionChangeEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_StringCollectionChangeEventHandler temp;
                    temp = ((_WMPCoreEvents_StringCollectionChangeEventHandler)(System.Delegate.Combine(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_StringCollectionChangeDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
            remove {
                _WMPCoreEvents_StringCollectionChangeEventHandler handler;
                handler = this.m_StringCollectionChangeDelegate;
                _WMPCoreEvents_StringCollectionChangeEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_StringCollectionChangeEventHandler temp;
                    temp = ((_WMPCoreEvents_StringCollectionChangeEventHandler)(System.Delegate.Remove(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_StringCollectionChangeDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
        }
        
        /// <summary>
        /// Lock-free add and remove on m_MediaCollectionMediaAddedDelegate; handlers attached here
        /// are called by _WMPCoreEvents.MediaCollectionMediaAdded.
        /// </summary>
        public event _WMPCoreEvents_MediaCollectionMediaAddedEventHandler MediaCollectionMediaAddedDelegate {
            add {
                _WMPCoreEvents_MediaCollectionMediaAddedEventHandler handler;
                handler = this.m_MediaCollectionMediaAddedDelegate;
                _WMPCoreEvents_MediaCollectionMediaAddedEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_MediaCollectionMediaAddedEventHandler temp;
                    temp = ((_WMPCoreEvents_MediaCollectionMediaAddedEventHandler)(System.Delegate.Combine(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_MediaCollectionMediaAddedDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
            remove {
                _WMPCoreEvents_MediaCollectionMediaAddedEventHandler handler;
                handler = this.m_MediaCollectionMediaAddedDelegate;
                _WMPCoreEvents_MediaCollectionMediaAddedEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_MediaCollectionMediaAddedEventHandler temp;
                    temp = ((_WMPCoreEvents_MediaCollectionMediaAddedEventHandler)(System.Delegate.Remove(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_MediaCollectionMediaAddedDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
        }
        
        /// <summary>
        /// Lock-free add and remove on m_MediaCollectionMediaRemovedDelegate; handlers attached
        /// here are called by _WMPCoreEvents.MediaCollectionMediaRemoved.
        /// </summary>
        public event _WMPCoreEvents_MediaCollectionMediaRemovedEventHandler MediaCollectionMediaRemovedDelegate {
            add {
                _WMPCoreEvents_MediaCollectionMediaRemovedEventHandler handler;
                handler = this.m_MediaCollectionMediaRemovedDelegate;
                _WMPCoreEvents_MediaCollectionMediaRemovedEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_MediaCollectionMediaRemovedEventHandler temp;
                    temp = ((_WMPCoreEvents_MediaCollectionMediaRemovedEventHandler)(System.Delegate.Combine(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_MediaCollectionMediaRemovedDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
            remove {
                _WMPCoreEvents_MediaCollectionMediaRemovedEventHandler handler;
                handler = this.m_MediaCollectionMediaRemovedDelegate;
                _WMPCoreEvents_MediaCollectionMediaRemovedEventHandler assumed;
                do  {
                    assumed = handler;
                    _WMPCoreEvents_MediaCollectionMediaRemovedEventHandler temp;
                    temp = ((_WMPCoreEvents_MediaCollectionMediaRemovedEventHandler)(System.Delegate.Remove(assumed, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.m_MediaCollectionMediaRemovedDelegate, temp, assumed);
                }
                while ((handler != assumed));
            }
        }
        
        /// <summary>
        /// Explicit implementation, reachable only through a _WMPCoreEvents reference. With no
        /// handler the callback is ignored; otherwise every handler in m_OpenStateChangeDelegate
        /// runs in the order it was added and receives NewState unchanged.
        /// </summary>
        void _WMPCoreEvents.OpenStateChange(int NewState) {
            if ((this.m_OpenStateChangeDelegate != null)) {
                // An exception thrown by a handler leaves this method, and handlers later in the
                // chain do not run for that callback.
                this.m_OpenStateChangeDelegate(NewState);
            }
        }
        
        /// <summary>
        /// Runs the PlayStateChange handlers with NewState as received; nothing happens when the
        /// field is null.
        /// </summary>
        void _WMPCoreEvents.PlayStateChange(int NewState) {
            if ((this.m_PlayStateChangeDelegate != null)) {
                this.m_PlayStateChangeDelegate(NewState);
            }
        }
        
        /// <summary>
        /// Runs the AudioLanguageChange handlers with LangID as received; nothing happens when the
        /// field is null.
        /// </summary>
        void _WMPCoreEvents.AudioLanguageChange(int LangID) {
            if ((this.m_AudioLanguageChangeDelegate != null)) {
                this.m_AudioLanguageChangeDelegate(LangID);
            }
        }
        
        /// <summary>
        /// Signals StatusChange handlers with no arguments; nothing happens when the field is null.
        /// </summary>
        void _WMPCoreEvents.StatusChange() {
            if ((this.m_StatusChangeDelegate != null)) {
                this.m_StatusChangeDelegate();
            }
        }
        
        /// <summary>
        /// Passes scType and Param to the ScriptCommand handlers without checking them, so null
        /// strings reach the handlers as null.
        /// </summary>
        void _WMPCoreEvents.ScriptCommand(string scType, string Param) {
            if ((this.m_ScriptCommandDelegate != null)) {
                this.m_ScriptCommandDelegate(scType, Param);
            }
        }
        
        /// <summary>
        /// Signals NewStream handlers with no arguments; nothing happens when the field is null.
        /// </summary>
        void _WMPCoreEvents.NewStream() {
            if ((this.m_NewStreamDelegate != null)) {
                this.m_NewStreamDelegate();
            }
        }
        
        /// <summary>
        /// Runs the Disconnect handlers with Result as received; nothing happens when the field is
        /// null.
        /// </summary>
        void _WMPCoreEvents.Disconnect(int Result) {
            if ((this.m_DisconnectDelegate != null)) {
                this.m_DisconnectDelegate(Result);
            }
        }
        
        /// <summary>
        /// Runs the Buffering handlers with the Start flag as received; nothing happens when the
        /// field is null.
        /// </summary>
        void _WMPCoreEvents.Buffering(bool Start) {
            if ((this.m_BufferingDelegate != null)) {
                this.m_BufferingDelegate(Start);
            }
        }
        
        /// <summary>
        /// Signals Error handlers with no arguments; nothing happens when the field is null.
        /// </summary>
        void _WMPCoreEvents.Error() {
            if ((this.m_ErrorDelegate != null)) {
                this.m_ErrorDelegate();
            }
        }
        
        /// <summary>
        /// Passes WarningType, Param and Description to the Warning handlers in that order,
        /// unchanged and unchecked.
        /// </summary>
        void _WMPCoreEvents.Warning(int WarningType, int Param, string Description) {
            if ((this.m_WarningDelegate != null)) {
                this.m_WarningDelegate(WarningType, Param, Description);
            }
        }
        
        /// <summary>
        /// Runs the EndOfStream handlers with Result as received; nothing happens when the field is
        /// null.
        /// </summary>
        void _WMPCoreEvents.EndOfStream(int Result) {
            if ((this.m_EndOfStreamDelegate != null)) {
                this.m_EndOfStreamDelegate(Result);
            }
        }
        
        /// <summary>
        /// Passes oldPosition then newPosition to the PositionChange handlers; the order of the two
        /// doubles must match the handler's signature.
        /// </summary>
        void _WMPCoreEvents.PositionChange(double oldPosition, double newPosition) {
            if ((this.m_PositionChangeDelegate != null)) {
                this.m_PositionChangeDelegate(oldPosition, newPosition);
            }
        }
        
        /// <summary>
        /// Runs the MarkerHit handlers with MarkerNum as received; nothing happens when the field
        /// is null.
        /// </summary>
        void _WMPCoreEvents.MarkerHit(int MarkerNum) {
            if ((this.m_MarkerHitDelegate != null)) {
                this.m_MarkerHitDelegate(MarkerNum);
            }
        }
        
        /// <summary>
        /// Runs the DurationUnitChange handlers with NewDurationUnit as received; nothing happens
        /// when the field is null.
        /// </summary>
        void _WMPCoreEvents.DurationUnitChange(int NewDurationUnit) {
            if ((this.m_DurationUnitChangeDelegate != null)) {
                this.m_DurationUnitChangeDelegate(NewDurationUnit);
            }
        }
        
        /// <summary>
        /// Runs the CdromMediaChange handlers with CdromNum as received; nothing happens when the
        /// field is null.
        /// </summary>
        void _WMPCoreEvents.CdromMediaChange(int CdromNum) {
            if ((this.m_CdromMediaChangeDelegate != null)) {
                this.m_CdromMediaChangeDelegate(CdromNum);
            }
        }
        
        /// <summary>
        /// Hands the same Playlist object reference and the change value to every PlaylistChange
        /// handler in turn.
        /// </summary>
        void _WMPCoreEvents.PlaylistChange(object Playlist, Interop.WMPLib.WMPPlaylistChangeEventType change) {
            if ((this.m_PlaylistChangeDelegate != null)) {
                this.m_PlaylistChangeDelegate(Playlist, change);
            }
        }
        
        /// <summary>
        /// Runs the CurrentPlaylistChange handlers with only the change value; nothing happens when
        /// the field is null.
        /// </summary>
        void _WMPCoreEvents.CurrentPlaylistChange(Interop.WMPLib.WMPPlaylistChangeEventType change) {
            if ((this.m_CurrentPlaylistChangeDelegate != null)) {
                this.m_CurrentPlaylistChangeDelegate(change);
            }
        }
        
        /// <summary>
        /// Passes bstrItemName unchanged to the CurrentPlaylistItemAvailable handlers.
        /// </summary>
        void _WMPCoreEvents.CurrentPlaylistItemAvailable(string bstrItemName) {
            if ((this.m_CurrentPlaylistItemAvailableDelegate != null)) {
                this.m_CurrentPlaylistItemAvailableDelegate(bstrItemName);
            }
        }
        
        /// <summary>
        /// Hands the same Item object reference to every MediaChange handler in turn.
        /// </summary>
        void _WMPCoreEvents.MediaChange(object Item) {
            if ((this.m_MediaChangeDelegate != null)) {
                this.m_MediaChangeDelegate(Item);
            }
        }
        
        /// <summary>
        /// Passes bstrItemName unchanged to the CurrentMediaItemAvailable handlers.
        /// </summary>
        void _WMPCoreEvents.CurrentMediaItemAvailable(string bstrItemName) {
            if ((this.m_CurrentMediaItemAvailableDelegate != null)) {
                this.m_CurrentMediaItemAvailableDelegate(bstrItemName);
            }
        }
        
        /// <summary>
        /// Hands the same pdispMedia object reference to every CurrentItemChange handler in turn.
        /// </summary>
        void _WMPCoreEvents.CurrentItemChange(object pdispMedia) {
            if ((this.m_CurrentItemChangeDelegate != null)) {
                this.m_CurrentItemChangeDelegate(pdispMedia);
            }
        }
        
        /// <summary>
        /// Signals MediaCollectionChange handlers with no arguments; nothing happens when the field
        /// is null.
        /// </summary>
        void _WMPCoreEvents.MediaCollectionChange() {
            if ((this.m_MediaCollectionChangeDelegate != null)) {
                this.m_MediaCollectionChangeDelegate();
            }
        }
        
        /// <summary>
        /// Passes the attribute name and value, in that order, to the
        /// MediaCollectionAttributeStringAdded handlers.
        /// </summary>
        void _WMPCoreEvents.MediaCollectionAttributeStringAdded(string bstrAttribName, string bstrAttribVal) {
            if ((this.m_MediaCollectionAttributeStringAddedDelegate != null)) {
                this.m_MediaCollectionAttributeStringAddedDelegate(bstrAttribName, bstrAttribVal);
            }
        }
        
        /// <summary>
        /// Passes the attribute name and value, in that order, to the
        /// MediaCollectionAttributeStringRemoved handlers.
        /// </summary>
        void _WMPCoreEvents.MediaCollectionAttributeStringRemoved(string bstrAttribName, string bstrAttribVal) {
            if ((this.m_MediaCollectionAttributeStringRemovedDelegate != null)) {
                this.m_MediaCollectionAttributeStringRemovedDelegate(bstrAttribName, bstrAttribVal);
            }
        }
        
        /// <summary>
        /// Passes the attribute name, the old value and the new value, in that order, to the
        /// MediaCollectionAttributeStringChanged handlers.
        /// </summary>
        void _WMPCoreEvents.MediaCollectionAttributeStringChanged(string bstrAttribName, string bstrOldAttribVal, string bstrNewAttribVal) {
            if ((this.m_MediaCollectionAttributeStringChangedDelegate != null)) {
                this.m_MediaCollectionAttributeStringChangedDelegate(bstrAttribName, bstrOldAttribVal, bstrNewAttribVal);
            }
        }
        
        /// <summary>
        /// Signals PlaylistCollectionChange handlers with no arguments; nothing happens when the
        /// field is null.
        /// </summary>
        void _WMPCoreEvents.PlaylistCollectionChange() {
            if ((this.m_PlaylistCollectionChangeDelegate != null)) {
                this.m_PlaylistCollectionChangeDelegate();
            }
        }
        
        /// <summary>
        /// Passes bstrPlaylistName unchanged to the PlaylistCollectionPlaylistAdded handlers.
        /// </summary>
        void _WMPCoreEvents.PlaylistCollectionPlaylistAdded(string bstrPlaylistName) {
            if ((this.m_PlaylistCollectionPlaylistAddedDelegate != null)) {
                this.m_PlaylistCollectionPlaylistAddedDelegate(bstrPlaylistName);
            }
        }
        
        /// <summary>
        /// Passes bstrPlaylistName unchanged to the PlaylistCollectionPlaylistRemoved handlers.
        /// </summary>
        void _WMPCoreEvents.PlaylistCollectionPlaylistRemoved(string bstrPlaylistName) {
            if ((this.m_PlaylistCollectionPlaylistRemovedDelegate != null)) {
                this.m_PlaylistCollectionPlaylistRemovedDelegate(bstrPlaylistName);
            }
        }
        
        /// <summary>
        /// Passes the playlist name and the varfIsDeleted flag to the
        /// PlaylistCollectionPlaylistSetAsDeleted handlers.
        /// </summary>
        void _WMPCoreEvents.PlaylistCollectionPlaylistSetAsDeleted(string bstrPlaylistName, bool varfIsDeleted) {
            if ((this.m_PlaylistCollectionPlaylistSetAsDeletedDelegate != null)) {
                this.m_PlaylistCollectionPlaylistSetAsDeletedDelegate(bstrPlaylistName, varfIsDeleted);
            }
        }
        
        /// <summary>
        /// Passes ModeName and NewValue unchanged to the ModeChange handlers.
        /// </summary>
        void _WMPCoreEvents.ModeChange(string ModeName, bool NewValue) {
            if ((this.m_ModeChangeDelegate != null)) {
                this.m_ModeChangeDelegate(ModeName, NewValue);
            }
        }
        
        /// <summary>
        /// Hands the same pMediaObject reference to every MediaError handler in turn.
        /// </summary>
        void _WMPCoreEvents.MediaError(object pMediaObject) {
            if ((this.m_MediaErrorDelegate != null)) {
                this.m_MediaErrorDelegate(pMediaObject);
            }
        }
        
        /// <summary>
        /// Hands the same pItem reference to every OpenPlaylistSwitch handler in turn.
        /// </summary>
        void _WMPCoreEvents.OpenPlaylistSwitch(object pItem) {
            if ((this.m_OpenPlaylistSwitchDelegate != null)) {
                this.m_OpenPlaylistSwitchDelegate(pItem);
            }
        }
        
        /// <summary>
        /// Passes strDomain unchanged to the DomainChange handlers.
        /// </summary>
        void _WMPCoreEvents.DomainChange(string strDomain) {
            if ((this.m_DomainChangeDelegate != null)) {
                this.m_DomainChangeDelegate(strDomain);
            }
        }
        
        /// <summary>
        /// Passes the collection object, the change kind and lCollectionIndex, in that order, to
        /// the StringCollectionChange handlers.
        /// </summary>
        void _WMPCoreEvents.StringCollectionChange(object pdispStringCollection, Interop.WMPLib.WMPStringCollectionChangeEventType change, int lCollectionIndex) {
            if ((this.m_StringCollectionChangeDelegate != null)) {
                this.m_StringCollectionChangeDelegate(pdispStringCollection, change, lCollectionIndex);
            }
        }
        
        /// <summary>
        /// Hands the same pdispMedia reference to every MediaCollectionMediaAdded handler in turn.
        /// </summary>
        void _WMPCoreEvents.MediaCollectionMediaAdded(object pdispMedia) {
            if ((this.m_MediaCollectionMediaAddedDelegate != null)) {
                this.m_MediaCollectionMediaAddedDelegate(pdispMedia);
            }
        }
        
        /// <summary>
        /// Hands the same pdispMedia reference to every MediaCollectionMediaRemoved handler in
        /// turn.
        /// </summary>
        void _WMPCoreEvents.MediaCollectionMediaRemoved(object pdispMedia) {
            if ((this.m_MediaCollectionMediaRemovedDelegate != null)) {
                this.m_MediaCollectionMediaRemovedDelegate(pdispMedia);
            }
        }
        
        /// <summary>
        /// Replaces the whole chain with deleg in a plain write, without the compare-and-swap the
        /// event accessors use. Handlers attached with += are dropped, and passing null has the
        /// same effect as Clear_OpenStateChangeDelegate.
        /// </summary>
        public void Set_OpenStateChangeDelegate(_WMPCoreEvents_OpenStateChangeEventHandler deleg) {
            this.m_OpenStateChangeDelegate = deleg;
        }
        
        /// <summary>
        /// Uses delegate equality: true when the field and deleg have the same invocation list in
        /// the same order, and also true when both are null. Example: after += A and += B, passing
        /// A gives false and passing A+B gives true.
        /// </summary>
        public bool Is_OpenStateChangeDelegate(_WMPCoreEvents_OpenStateChangeEventHandler deleg) {
            return (this.m_OpenStateChangeDelegate == deleg);
        }
        
        /// <summary>
        /// Sets the field to null, detaching every handler at once whether it came from += or Set_;
        /// later OpenStateChange callbacks do nothing until a handler is attached again.
        /// </summary>
        public void Clear_OpenStateChangeDelegate() {
            this.m_OpenStateChangeDelegate = null;
        }
        
        /// <summary>
        /// Overwrites the PlayStateChange chain with deleg, discarding any handlers added through
        /// the event.
        /// </summary>
        public void Set_PlayStateChangeDelegate(_WMPCoreEvents_PlayStateChangeEventHandler deleg) {
            this.m_PlayStateChangeDelegate = deleg;
        }
        
        /// <summary>
        /// True only if deleg equals the whole current PlayStateChange chain; a single member of a
        /// longer chain does not match.
        /// </summary>
        public bool Is_PlayStateChangeDelegate(_WMPCoreEvents_PlayStateChangeEventHandler deleg) {
            return (this.m_PlayStateChangeDelegate == deleg);
        }
        
        /// <summary>
        /// Detaches all PlayStateChange handlers by setting the field to null.
        /// </summary>
        public void Clear_PlayStateChangeDelegate() {
            this.m_PlayStateChangeDelegate = null;
        }
        
        /// <summary>
        /// Overwrites the AudioLanguageChange chain with deleg, discarding any handlers added
        /// through the event.
        /// </summary>
        public void Set_AudioLanguageChangeDelegate(_WMPCoreEvents_AudioLanguageChangeEventHandler deleg) {
            this.m_AudioLanguageChangeDelegate = deleg;
        }
        
        /// <summary>
        /// True only if deleg equals the whole current AudioLanguageChange chain, or both are null.
        /// </summary>
        public bool Is_AudioLanguageChangeDelegate(_WMPCoreEvents_AudioLanguageChangeEventHandler deleg) {
            return (this.m_AudioLanguageChangeDelegate == deleg);
        }
        
        /// <summary>
        /// Detaches all AudioLanguageChange handlers by setting the field to null.
        /// </summary>
        public void Clear_AudioLanguageChangeDelegate() {
            this.m_AudioLanguageChangeDelegate = null;
        }
        
        /// <summary>
        /// Overwrites the StatusChange chain with deleg; a later += appends to deleg rather than to
        /// the old chain.
        /// </summary>
        public void Set_StatusChangeDelegate(_WMPCoreEvents_StatusChangeEventHandler deleg) {
            this.m_StatusChangeDelegate = deleg;
        }
        
        /// <summary>
        /// True only if deleg equals the whole current StatusChange chain, or both are null.
        /// </summary>
        public bool Is_StatusChangeDelegate(_WMPCoreEvents_StatusChangeEventHandler deleg) {
            return (this.m_StatusChangeDelegate == deleg);
        }
        
        /// <summary>
        /// Detaches all StatusChange handlers by setting the field to null.
        /// </summary>
        public void Clear_StatusChangeDelegate() {
            this.m_StatusChangeDelegate = null;
        }
        
        /// <summary>
        /// Overwrites the ScriptCommand chain with deleg, discarding any handlers added through the
        /// event.
        /// </summary>
        public void Set_ScriptCommandDelegate(_WMPCoreEvents_ScriptCommandEventHandler deleg) {
            this.m_ScriptCommandDelegate = deleg;
        }
        
        /// <summary>
        /// True only if deleg equals the whole current ScriptCommand chain, or both are null.
        /// </summary>
        public bool Is_ScriptCommandDelegate(_WMPCoreEvents_ScriptCommandEventHandler deleg) {
            return (this.m_ScriptCommandDelegate == deleg);
        }
        
        /// <summary>
        /// Detaches all ScriptCommand handlers by setting the field to null.
        /// </summary>
        public void Clear_ScriptCommandDelegate() {
            this.m_ScriptCommandDelegate = null;
        }
        
        /// <summary>
        /// Overwrites the NewStream chain with deleg, discarding any handlers added through the
        /// event.
        /// </summary>
        public void Set_NewStreamDelegate(_WMPCoreEvents_NewStreamEventHandler deleg) {
            this.m_NewStreamDelegate = deleg;
        }
        
        /// <summary>
        /// True only if deleg equals the whole current NewStream chain, or both are null.
        /// </summary>
        public bool Is_NewStreamDelegate(_WMPCoreEvents_NewStreamEventHandler deleg) {
            return (this.m_NewStreamDelegate == deleg);
        }
        
        /// <summary>
        /// Detaches all NewStream handlers by setting the field to null.
        /// </summary>
        public void Clear_NewStreamDelegate() {
            this.m_NewStreamDelegate = null;
        }
        
        /// <summary>
        /// Overwrites the Disconnect chain with deleg, discarding any handlers added through the
        /// event.
        /// </summary>
        public void Set_DisconnectDelegate(_WMPCoreEvents_DisconnectEventHandler deleg) {
            this.m_DisconnectDelegate = deleg;
        }
        
        /// <summary>
        /// True only if deleg equals the whole current Disconnect chain, or both are null.
        /// </summary>
        public bool Is_DisconnectDelegate(_WMPCoreEvents_DisconnectEventHandler deleg) {
            return (this.m_DisconnectDelegate == deleg);
        }
        
        /// <summary>
        /// Detaches all Disconnect handlers by setting the field to null.
        /// </summary>
        public void Clear_DisconnectDelegate() {
            this.m_DisconnectDelegate = null;
        }
        
        /// <summary>
        /// Overwrites the Buffering chain with deleg, discarding any handlers added through the
        /// event.
        /// </summary>
        public void Set_BufferingDelegate(_WMPCoreEvents_BufferingEventHandler deleg) {
            this.m_BufferingDelegate = deleg;
        }
        
        /// <summary>
        /// True only if deleg equals the whole current Buffering chain, or both are null.
        /// </summary>
        public bool Is_BufferingDelegate(_WMPCoreEvents_BufferingEventHandler deleg) {
            return (this.m_BufferingDelegate == deleg);
        }
        
        /// <summary>
        /// Detaches all Buffering handlers by setting the field to null.
        /// </summary>
        public void Clear_BufferingDelegate() {
            this.m_BufferingDelegate = null;
        }
        
        /// <summary>
        /// Overwrites the Error chain with deleg, discarding any handlers added through the event.
        /// </summary>
        public void Set_ErrorDelegate(_WMPCoreEvents_ErrorEventHandler deleg) {
            this.m_ErrorDelegate = deleg;
        }
        
        /// <summary>
        /// True only if deleg equals the whole current Error chain, or both are null.
        /// </summary>
        public bool Is_ErrorDelegate(_WMPCoreEvents_ErrorEventHandler deleg) {
            return (this.m_ErrorDelegate == deleg);
        }
        
        /// <summary>
        /// Detaches all Error handlers by setting the field to null.
        /// </summary>
        public void Clear_ErrorDelegate() {
            this.m_ErrorDelegate = null;
        }
        
        /// <summary>
        /// Overwrites the Warning chain with deleg, discarding any handlers added through the
        /// event.
        /// </summary>
        public void Set_WarningDelegate(_WMPCoreEvents_WarningEventHandler deleg) {
            this.m_WarningDelegate = deleg;
        }
        
        /// <summary>
        /// True only if deleg equals the whole current Warning chain, or both are null.
        /// </summary>
        public bool Is_WarningDelegate(_WMPCoreEvents_WarningEventHandler deleg) {
            return (this.m_WarningDelegate == deleg);
        }
        
        /// <summary>
        /// Detaches all Warning handlers by setting the field to null.
        /// </summary>
        public void Clear_WarningDelegate() {
            this.m_WarningDelegate = null;
        }
        
        /// <summary>
        /// Overwrites the EndOfStream chain with deleg, discarding any handlers added through the
        /// event.
        /// </summary>
        public void Set_EndOfStreamDelegate(_WMPCoreEvents_EndOfStreamEventHandler deleg) {
            this.m_EndOfStreamDelegate = deleg;
        }
        
        /// <summary>
        /// True only if deleg equals the whole current EndOfStream chain, or both are null.
        /// </summary>
        public bool Is_EndOfStreamDelegate(_WMPCoreEvents_EndOfStreamEventHandler deleg) {
            return (this.m_EndOfStreamDelegate == deleg);
        }
        
        /// <summary>
        /// Detaches all EndOfStream handlers by setting the field to null.
        /// </summary>
        public void Clear_EndOfStreamDelegate() {
            this.m_EndOfStreamDelegate = null;
        }
        
        /// <summary>
        /// Overwrites the PositionChange chain with deleg, discarding any handlers added through
        /// the event.
        /// </summary>
        public void Set_PositionChangeDelegate(_WMPCoreEvents_PositionChangeEventHandler deleg) {
            this.m_PositionChangeDelegate = deleg;
        }
        
        /// <summary>
        /// True only if deleg equals the whole current PositionChange chain, or both are null.
        /// </summary>
        public bool Is_PositionChangeDelegate(_WMPCoreEvents_PositionChangeEventHandler deleg) {
            return (this.m_PositionChangeDelegate == deleg);
        }
        
        /// <summary>
        /// Detaches all PositionChange handlers by setting the field to null.
        /// </summary>
        public void Clear_PositionChangeDelegate() {
            this.m_PositionChangeDelegate = null;
        }
        
        /// <summary>
        /// Overwrites the MarkerHit chain with deleg, discarding any handlers added through the
        /// event.
        /// </summary>
        public void Set_MarkerHitDelegate(_WMPCoreEvents_MarkerHitEventHandler deleg) {
            this.m_MarkerHitDelegate = deleg;
        }
        
        /// <summary>
        /// True only if deleg equals the whole current MarkerHit chain, or both are null.
        /// </summary>
        public bool Is_MarkerHitDelegate(_WMPCoreEvents_MarkerHitEventHandler deleg) {
            return (this.m_MarkerHitDelegate == deleg);
        }
        
        /// <summary>
        /// Detaches all MarkerHit handlers by setting the field to null.
        /// </summary>
        public void Clear_MarkerHitDelegate() {
            this.m_MarkerHitDelegate = null;
        }
        
        /// <summary>
        /// Overwrites the DurationUnitChange chain with deleg, discarding any handlers added
        /// through the event.
        /// </summary>
        public void Set_DurationUnitChangeDelegate(_WMPCoreEvents_DurationUnitChangeEventHandler deleg) {
            this.m_DurationUnitChangeDelegate = deleg;
        }
        
        /// <summary>
        /// True only if deleg equals the whole current DurationUnitChange chain, or both are null.
        /// </summary>
        public bool Is_DurationUnitChangeDelegate(_WMPCoreEvents_DurationUnitChangeEventHandler deleg) {
            return (this.m_DurationUnitChangeDelegate == deleg);
        }
        
        /// <summary>
        /// Detaches all DurationUnitChange handlers by setting the field to null.
        /// </summary>
        public void Clear_DurationUnitChangeDelegate() {
            this.m_DurationUnitChangeDelegate = null;
        }
        
        /// <summary>
        /// Overwrites the CdromMediaChange chain with deleg, discarding any handlers added through
        /// the event.
        /// </summary>
        public void Set_CdromMediaChangeDelegate(_WMPCoreEvents_CdromMediaChangeEventHandler deleg) {
            this.m_CdromMediaChangeDelegate = deleg;
        }
        
        /// <summary>
        /// True only if deleg equals the whole current CdromMediaChange chain, or both are null.
        /// </summary>
        public bool Is_CdromMediaChangeDelegate(_WMPCoreEvents_CdromMediaChangeEventHandler deleg) {
            return (this.m_CdromMediaChangeDelegate == deleg);
        }
        
        /// <summary>
        /// Detaches all CdromMediaChange handlers by setting the field to null.
        /// </summary>
        public void Clear_CdromMediaChangeDelegate() {
            this.m_CdromMediaChangeDelegate = null;
        }
        
        /// <summary>
        /// Overwrites the PlaylistChange chain with deleg, discarding any handlers added through
        /// the event.
        /// </summary>
        public void Set_PlaylistChangeDelegate(_WMPCoreEvents_PlaylistChangeEventHandler deleg) {
            this.m_PlaylistChangeDelegate = deleg;
        }
        
        /// <summary>
        /// True only if deleg equals the whole current PlaylistChange chain, or both are null.
        /// </summary>
        public bool Is_PlaylistChangeDelegate(_WMPCoreEvents_PlaylistChangeEventHandler deleg) {
            return (this.m_PlaylistChangeDelegate == deleg);
        }
        
        /// <summary>
        /// Detaches all PlaylistChange handlers by setting the field to null.
        /// </summary>
        public void Clear_PlaylistChangeDelegate() {
            this.m_PlaylistChangeDelegate = null;
        }
        
        /// <summary>
        /// Overwrites the CurrentPlaylistChange chain with deleg, discarding any handlers added
        /// through the event.
        /// </summary>
        public void Set_CurrentPlaylistChangeDelegate(_WMPCoreEvents_CurrentPlaylistChangeEventHandler deleg) {
            this.m_CurrentPlaylistChangeDelegate = deleg;
        }
        
        /// <summary>
        /// True only if deleg equals the whole current CurrentPlaylistChange chain, or both are
        /// null.
        /// </summary>
        public bool Is_CurrentPlaylistChangeDelegate(_WMPCoreEvents_CurrentPlaylistChangeEventHandler deleg) {
            return (this.m_CurrentPlaylistChangeDelegate == deleg);
        }
        
        /// <summary>
        /// Detaches all CurrentPlaylistChange handlers by setting the field to null.
        /// </summary>
        public void Clear_CurrentPlaylistChangeDelegate() {
            this.m_CurrentPlaylistChangeDelegate = null;
        }
        
        /// <summary>
        /// Overwrites the CurrentPlaylistItemAvailable chain with deleg, discarding any handlers
        /// added through the event.
        /// </summary>
        public void Set_CurrentPlaylistItemAvailableDelegate(_WMPCoreEvents_CurrentPlaylistItemAvailableEventHandler deleg) {
            this.m_CurrentPlaylistItemAvailableDelegate = deleg;
        }
        
        /// <summary>
        /// True only if deleg equals the whole current CurrentPlaylistItemAvailable chain, or both
        /// are null.
        /// </summary>
        public bool Is_CurrentPlaylistItemAvailableDelegate(_WMPCoreEvents_CurrentPlaylistItemAvailableEventHandler deleg) {
            return (this.m_CurrentPlaylistItemAvailableDelegate == deleg);
        }
        
        /// <summary>
        /// Detaches all CurrentPlaylistItemAvailable handlers by setting the field to null.
        /// </summary>
        public void Clear_CurrentPlaylistItemAvailableDelegate() {
            this.m_CurrentPlaylistItemAvailableDelegate = null;
        }
        
        /// <summary>
        /// Overwrites the MediaChange chain with deleg, discarding any handlers added through the
        /// event.
        /// </summary>
        public void Set_MediaChangeDelegate(_WMPCoreEvents_MediaChangeEventHandler deleg) {
            this.m_MediaChangeDelegate = deleg;
        }
        
        /// <summary>
        /// True only if deleg equals the whole current MediaChange chain, or both are null.
        /// </summary>
        public bool Is_MediaChangeDelegate(_WMPCoreEvents_MediaChangeEventHandler deleg) {
            return (this.m_MediaChangeDelegate == deleg);
        }
        
        /// <summary>
        /// Detaches all MediaChange handlers by setting the field to null.
        /// </summary>
        public void Clear_MediaChangeDelegate() {
            this.m_MediaChangeDelegate = null;
        }
        
        /// <summary>
        /// Overwrites the CurrentMediaItemAvailable chain with deleg, discarding any handlers added
        /// through the event.
        /// </summary>
        public void Set_CurrentMediaItemAvailableDelegate(_WMPCoreEvents_CurrentMediaItemAvailableEventHandler deleg) {
            this.m_CurrentMediaItemAvailableDelegate = deleg;
        }
        
        /// <summary>
        /// True only if deleg equals the whole current CurrentMediaItemAvailable chain, or both are
        /// null.
        /// </summary>
        public bool Is_CurrentMediaItemAvailableDelegate(_WMPCoreEvents_CurrentMediaItemAvailableEventHandler deleg) {
            return (this.m_CurrentMediaItemAvailableDelegate == deleg);
        }
        
        /// <summary>
        /// Detaches all CurrentMediaItemAvailable handlers by setting the field to null.
        /// </summary>
        public void Clear_CurrentMediaItemAvailableDelegate() {
            this.m_CurrentMediaItemAvailableDelegate = null;
        }
        
        /// <summary>
        /// Overwrites the CurrentItemChange chain with deleg, discarding any handlers added through
        /// the event.
        /// </summary>
        public void Set_CurrentItemChangeDelegate(_WMPCoreEvents_CurrentItemChangeEventHandler deleg) {
            this.m_CurrentItemChangeDelegate = deleg;
        }
        
        /// <summary>
        /// True only if deleg equals the whole current CurrentItemChange chain, or both are null.
        /// </summary>
        public bool Is_CurrentItemChangeDelegate(_WMPCoreEvents_CurrentItemChangeEventHandler deleg) {
            return (this.m_CurrentItemChangeDelegate == deleg);
        }
        
        /// <summary>
        /// Detaches all CurrentItemChange handlers by setting the field to null.
        /// </summary>
        public void Clear_CurrentItemChangeDelegate() {
            this.m_CurrentItemChangeDelegate = null;
        }
        
        /// <summary>
        /// Overwrites the MediaCollectionChange chain with deleg, discarding any handlers added
        /// through the event.
        /// </summary>
        public void Set_MediaCollectionChangeDelegate(_WMPCoreEvents_MediaCollectionChangeEventHandler deleg) {
            this.m_MediaCollectionChangeDelegate = deleg;
        }
        
        /// <summary>
        /// True only if deleg equals the whole current MediaCollectionChange chain, or both are
        /// null.
        /// </summary>
        public bool Is_MediaCollectionChangeDelegate(_WMPCoreEvents_MediaCollectionChangeEventHandler deleg) {
            return (this.m_MediaCollectionChangeDelegate == deleg);
        }
        
        /// <summary>
        /// Detaches all MediaCollectionChange handlers by setting the field to null.
        /// </summary>
        public void Clear_MediaCollectionChangeDelegate() {
            this.m_MediaCollectionChangeDelegate = null;
        }
        
        /// <summary>
        /// Overwrites the MediaCollectionAttributeStringAdded chain with deleg, discarding any
        /// handlers added through the event.
        /// </summary>
        public void Set_MediaCollectionAttributeStringAddedDelegate(_WMPCoreEvents_MediaCollectionAttributeStringAddedEventHandler deleg) {
            this.m_MediaCollectionAttributeStringAddedDelegate = deleg;
        }
        
        /// <summary>
        /// True only if deleg equals the whole current MediaCollectionAttributeStringAdded chain,
        /// or both are null.
        /// </summary>
        public bool Is_MediaCollectionAttributeStringAddedDelegate(_WMPCoreEvents_MediaCollectionAttributeStringAddedEventHandler deleg) {
            return (this.m_MediaCollectionAttributeStringAddedDelegate == deleg);
        }
        
        /// <summary>
        /// Detaches all MediaCollectionAttributeStringAdded handlers by setting the field to null.
        /// </summary>
        public void Clear_MediaCollectionAttributeStringAddedDelegate() {
            this.m_MediaCollectionAttributeStringAddedDelegate = null;
        }
        
        /// <summary>
        /// Overwrites the MediaCollectionAttributeStringRemoved chain with deleg, discarding any
        /// handlers added through the event.
        /// </summary>
        public void Set_MediaCollectionAttributeStringRemovedDelegate(_WMPCoreEvents_MediaCollectionAttributeStringRemovedEventHandler deleg) {
            this.m_MediaCollectionAttributeStringRemovedDelegate = deleg;
        }
        
        /// <summary>
        /// True only if deleg equals the whole current MediaCollectionAttributeStringRemoved chain,
        /// or both are null.
        /// </summary>
        public bool Is_MediaCollectionAttributeStringRemovedDelegate(_WMPCoreEvents_MediaCollectionAttributeStringRemovedEventHandler deleg) {
            return (this.m_MediaCollectionAttributeStringRemovedDelegate == deleg);
        }
        
        /// <summary>
        /// Detaches all MediaCollectionAttributeStringRemoved handlers by setting the field to
        /// null.
        /// </summary>
        public void Clear_MediaCollectionAttributeStringRemovedDelegate() {
            this.m_MediaCollectionAttributeStringRemovedDelegate = null;
        }
        
        /// <summary>
        /// Overwrites the MediaCollectionAttributeStringChanged chain with deleg, discarding any
        /// handlers added through the event.
        /// </summary>
        public void Set_MediaCollectionAttributeStringChangedDelegate(_WMPCoreEvents_MediaCollectionAttributeStringChangedEventHandler deleg) {
            this.m_MediaCollectionAttributeStringChangedDelegate = deleg;
        }
        
        /// <summary>
        /// True only if deleg equals the whole current MediaCollectionAttributeStringChanged chain,
        /// or both are null.
        /// </summary>
        public bool Is_MediaCollectionAttributeStringChangedDelegate(_WMPCoreEvents_MediaCollectionAttributeStringChangedEventHandler deleg) {
            return (this.m_MediaCollectionAttributeStringChangedDelegate == deleg);
        }
        
        /// <summary>
        /// Detaches all MediaCollectionAttributeStringChanged handlers by setting the field to
        /// null.
        /// </summary>
        public void Clear_MediaCollectionAttributeStringChangedDelegate() {
            this.m_MediaCollectionAttributeStringChangedDelegate = null;
        }
        
        /// <summary>
        /// Overwrites the PlaylistCollectionChange chain with deleg, discarding any handlers added
        /// through the event.
        /// </summary>
        public void Set_PlaylistCollectionChangeDelegate(_WMPCoreEvents_PlaylistCollectionChangeEventHandler deleg) {
            this.m_PlaylistCollectionChangeDelegate = deleg;
        }
        
        /// <summary>
        /// True only if deleg equals the whole current PlaylistCollectionChange chain, or both are
        /// null.
        /// </summary>
        public bool Is_PlaylistCollectionChangeDelegate(_WMPCoreEvents_PlaylistCollectionChangeEventHandler deleg) {
            return (this.m_PlaylistCollectionChangeDelegate == deleg);
        }
        
        /// <summary>
        /// Detaches all PlaylistCollectionChange handlers by setting the field to null.
        /// </summary>
        public void Clear_PlaylistCollectionChangeDelegate() {
            this.m_PlaylistCollectionChangeDelegate = null;
        }
        
        /// <summary>
        /// Overwrites the PlaylistCollectionPlaylistAdded chain with deleg, discarding any handlers
        /// added through the event.
        /// </summary>
        public void Set_PlaylistCollectionPlaylistAddedDelegate(_WMPCoreEvents_PlaylistCollectionPlaylistAddedEventHandler deleg) {
            this.m_PlaylistCollectionPlaylistAddedDelegate = deleg;
        }
        
        /// <summary>
        /// True only if deleg equals the whole current PlaylistCollectionPlaylistAdded chain, or
        /// both are null.
        /// </summary>
        public bool Is_PlaylistCollectionPlaylistAddedDelegate(_WMPCoreEvents_PlaylistCollectionPlaylistAddedEventHandler deleg) {
            return (this.m_PlaylistCollectionPlaylistAddedDelegate == deleg);
        }
        
        /// <summary>
        /// Detaches all PlaylistCollectionPlaylistAdded handlers by setting the field to null.
        /// </summary>
        public void Clear_PlaylistCollectionPlaylistAddedDelegate() {
            this.m_PlaylistCollectionPlaylistAddedDelegate = null;
        }
        
        /// <summary>
        /// Overwrites the PlaylistCollectionPlaylistRemoved chain with deleg, discarding any
        /// handlers added through the event.
        /// </summary>
        public void Set_PlaylistCollectionPlaylistRemovedDelegate(_WMPCoreEvents_PlaylistCollectionPlaylistRemovedEventHandler deleg) {
            this.m_PlaylistCollectionPlaylistRemovedDelegate = deleg;
        }
        
        /// <summary>
        /// True only if deleg equals the whole current PlaylistCollectionPlaylistRemoved chain, or
        /// both are null.
        /// </summary>
        public bool Is_PlaylistCollectionPlaylistRemovedDelegate(_WMPCoreEvents_PlaylistCollectionPlaylistRemovedEventHandler deleg) {
            return (this.m_PlaylistCollectionPlaylistRemovedDelegate == deleg);
        }
        
        /// <summary>
        /// Detaches all PlaylistCollectionPlaylistRemoved handlers by setting the field to null.
        /// </summary>
        public void Clear_PlaylistCollectionPlaylistRemovedDelegate() {
            this.m_PlaylistCollectionPlaylistRemovedDelegate = null;
        }
        
        /// <summary>
        /// Overwrites the PlaylistCollectionPlaylistSetAsDeleted chain with deleg, discarding any
        /// handlers added through the event.
        /// </summary>
        public void Set_PlaylistCollectionPlaylistSetAsDeletedDelegate(_WMPCoreEvents_PlaylistCollectionPlaylistSetAsDeletedEventHandler deleg) {
            this.m_PlaylistCollectionPlaylistSetAsDeletedDelegate = deleg;
        }
        
        /// <summary>
        /// True only if deleg equals the whole current PlaylistCollectionPlaylistSetAsDeleted
        /// chain, or both are null.
        /// </summary>
        public bool Is_PlaylistCollectionPlaylistSetAsDeletedDelegate(_WMPCoreEvents_PlaylistCollectionPlaylistSetAsDeletedEventHandler deleg) {
            return (this.m_PlaylistCollectionPlaylistSetAsDeletedDelegate == deleg);
        }
        
        /// <summary>
        /// Detaches all PlaylistCollectionPlaylistSetAsDeleted handlers by setting the field to
        /// null.
        /// </summary>
        public void Clear_PlaylistCollectionPlaylistSetAsDeletedDelegate() {
            this.m_PlaylistCollectionPlaylistSetAsDeletedDelegate = null;
        }
        
        /// <summary>
        /// Overwrites the ModeChange chain with deleg, discarding any handlers added through the
        /// event.
        /// </summary>
        public void Set_ModeChangeDelegate(_WMPCoreEvents_ModeChangeEventHandler deleg) {
            this.m_ModeChangeDelegate = deleg;
        }
        
        /// <summary>
        /// True only if deleg equals the whole current ModeChange chain, or both are null.
        /// </summary>
        public bool Is_ModeChangeDelegate(_WMPCoreEvents_ModeChangeEventHandler deleg) {
            return (this.m_ModeChangeDelegate == deleg);
        }
        
        /// <summary>
        /// Detaches all ModeChange handlers by setting the field to null.
        /// </summary>
        public void Clear_ModeChangeDelegate() {
            this.m_ModeChangeDelegate = null;
        }
        
        /// <summary>
        /// Overwrites the MediaError chain with deleg, discarding any handlers added through the
        /// event.
        /// </summary>
        public void Set_MediaErrorDelegate(_WMPCoreEvents_MediaErrorEventHandler deleg) {
            this.m_MediaErrorDelegate = deleg;
        }
        
        /// <summary>
        /// True only if deleg equals the whole current MediaError chain, or both are null.
        /// </summary>
        public bool Is_MediaErrorDelegate(_WMPCoreEvents_MediaErrorEventHandler deleg) {
            return (this.m_MediaErrorDelegate == deleg);
        }
        
        /// <summary>
        /// Detaches all MediaError handlers by setting the field to null.
        /// </summary>
        public void Clear_MediaErrorDelegate() {
            this.m_MediaErrorDelegate = null;
        }
        
        /// <summary>
        /// Overwrites the OpenPlaylistSwitch chain with deleg, discarding any handlers added
        /// through the event.
        /// </summary>
        public void Set_OpenPlaylistSwitchDelegate(_WMPCoreEvents_OpenPlaylistSwitchEventHandler deleg) {
            this.m_OpenPlaylistSwitchDelegate = deleg;
        }
        
        /// <summary>
        /// True only if deleg equals the whole current OpenPlaylistSwitch chain, or both are null.
        /// </summary>
        public bool Is_OpenPlaylistSwitchDelegate(_WMPCoreEvents_OpenPlaylistSwitchEventHandler deleg) {
            return (this.m_OpenPlaylistSwitchDelegate == deleg);
        }
        
        /// <summary>
        /// Detaches all OpenPlaylistSwitch handlers by setting the field to null.
        /// </summary>
        public void Clear_OpenPlaylistSwitchDelegate() {
            this.m_OpenPlaylistSwitchDelegate = null;
        }
        
        /// <summary>
        /// Overwrites the DomainChange chain with deleg, discarding any handlers added through the
        /// event.
        /// </summary>
        public void Set_DomainChangeDelegate(_WMPCoreEvents_DomainChangeEventHandler deleg) {
            this.m_DomainChangeDelegate = deleg;
        }
        
        /// <summary>
        /// True only if deleg equals the whole current DomainChange chain, or both are null.
        /// </summary>
        public bool Is_DomainChangeDelegate(_WMPCoreEvents_DomainChangeEventHandler deleg) {
            return (this.m_DomainChangeDelegate == deleg);
        }
        
        /// <summary>
        /// Detaches all DomainChange handlers by setting the field to null.
        /// </summary>
        public void Clear_DomainChangeDelegate() {
            this.m_DomainChangeDelegate = null;
        }
        
        /// <summary>
        /// Overwrites the StringCollectionChange chain with deleg, discarding any handlers added
        /// through the event.
        /// </summary>
        public void Set_StringCollectionChangeDelegate(_WMPCoreEvents_StringCollectionChangeEventHandler deleg) {
            this.m_StringCollectionChangeDelegate = deleg;
        }
        
        /// <summary>
        /// True only if deleg equals the whole current StringCollectionChange chain, or both are
        /// null.
        /// </summary>
        public bool Is_StringCollectionChangeDelegate(_WMPCoreEvents_StringCollectionChangeEventHandler deleg) {
            return (this.m_StringCollectionChangeDelegate == deleg);
        }
        
        /// <summary>
        /// Detaches all StringCollectionChange handlers by setting the field to null.
        /// </summary>
        public void Clear_StringCollectionChangeDelegate() {
            this.m_StringCollectionChangeDelegate = null;
        }
        
        /// <summary>
        /// Overwrites the MediaCollectionMediaAdded chain with deleg, discarding any handlers added
        /// through the event.
        /// </summary>
        public void Set_MediaCollectionMediaAddedDelegate(_WMPCoreEvents_MediaCollectionMediaAddedEventHandler deleg) {
            this.m_MediaCollectionMediaAddedDelegate = deleg;
        }
        
        /// <summary>
        /// True only if deleg equals the whole current MediaCollectionMediaAdded chain, or both are
        /// null.
        /// </summary>
        public bool Is_MediaCollectionMediaAddedDelegate(_WMPCoreEvents_MediaCollectionMediaAddedEventHandler deleg) {
            return (this.m_MediaCollectionMediaAddedDelegate == deleg);
        }
        
        /// <summary>
        /// Detaches all MediaCollectionMediaAdded handlers by setting the field to null.
        /// </summary>
        public void Clear_MediaCollectionMediaAddedDelegate() {
            this.m_MediaCollectionMediaAddedDelegate = null;
        }
        
        /// <summary>
        /// Overwrites the MediaCollectionMediaRemoved chain with deleg, discarding any handlers
        /// added through the event.
        /// </summary>
        public void Set_MediaCollectionMediaRemovedDelegate(_WMPCoreEvents_MediaCollectionMediaRemovedEventHandler deleg) {
            this.m_MediaCollectionMediaRemovedDelegate = deleg;
        }
        
        /// <summary>
        /// True only if deleg equals the whole current MediaCollectionMediaRemoved chain, or both
        /// are null.
        /// </summary>
        public bool Is_MediaCollectionMediaRemovedDelegate(_WMPCoreEvents_MediaCollectionMediaRemovedEventHandler deleg) {
            return (this.m_MediaCollectionMediaRemovedDelegate == deleg);
        }
        
        /// <summary>
        /// Detaches all MediaCollectionMediaRemoved handlers by setting the field to null, so the
        /// next MediaCollectionMediaRemoved callback does nothing.
        /// </summary>
        public void Clear_MediaCollectionMediaRemovedDelegate() {
            this.m_MediaCollectionMediaRemovedDelegate = null;
        }
    }
}
