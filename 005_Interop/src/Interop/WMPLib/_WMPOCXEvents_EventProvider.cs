/*
 * Turns a COM object's connection-point events into .NET events by implementing
 * _WMPOCXEvents_Event explicitly and sending every add and remove through Subscribe or
 * Unsubscribe. The first successful add looks up the connection point on the container given to
 * the constructor, creates one sink and advises it. Later adds reuse that sink and only set one of
 * its delegate fields. A single count shared by all events rises per successful add and falls per
 * removal that changed a sink delegate. At zero the sink is unadvised, so the next add connects
 * again.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace Interop.WMPLib
{
	internal class _WMPOCXEvents_EventProvider : IDisposable, _WMPOCXEvents_Event
	{
		/// <summary>
		/// Source of the connection point. The constructor sets it and Dispose or the finalizer
		/// clears it; after that Connect has no container to query, so an add fails inside
		/// Subscribe's catch and is not counted.
		/// </summary>
		private UCOMIConnectionPointContainer ConnectionPointContainer;
		/// <summary>
		/// Non-null only between a Connect and the next Disconnect. Connect tests it to decide
		/// whether a connection already exists.
		/// </summary>
		private UCOMIConnectionPoint ConnectionPoint;
		/// <summary>
		/// The object advised on the connection point. It holds one delegate field per event and
		/// the Cookie that Disconnect passes to Unadvise. Unsubscribe tests it for null to see
		/// whether anything is connected.
		/// </summary>
		private _WMPOCXEvents_SinkHelper EventSinkHelper;
		/// <summary>
		/// Subscriptions are counted across all events together, not per event. With one
		/// PlayStateChange handler and one Click handler the count is 2; removing Click leaves 1,
		/// so the connection stays. Connect resets it to 0 for each new connection.
		/// </summary>
		private int ConnectionCount;

		/// <summary>
		/// Keeps the container only, and nothing is advised until the first add. The cast throws
		/// InvalidCastException when the object does not implement UCOMIConnectionPointContainer.
		/// </summary>
		private _WMPOCXEvents_EventProvider(object CPContainer)
		{
			ConnectionPointContainer = (UCOMIConnectionPointContainer)CPContainer;
		}

		// Connects on demand, runs the attach action and counts the new subscription.
		private void Subscribe(Action attach)
		{
			// One lock on the instance covers Subscribe, Unsubscribe and Disconnect, since all
			// three read and write the connection point, the sink and the count.
			lock (this)
			{
				// Any exception from Connect or attach is discarded, and ConnectionCount++ comes
				// last so a failed add is not counted. Trace: the first add finds ConnectionPoint
				// null, Connect sets the count to 0 and advises, attach sets the delegate, and the
				// count becomes 1. A second add skips the connect work and makes it 2.
				try
				{
					Connect();
					attach();
					ConnectionCount++;
				}
				catch
				{
				}
			}
		}

		// Runs the detach action and disconnects once no subscription is left.
		private void Unsubscribe(Action detach)
		{
			// Without a sink nothing is connected, so the removal returns at once. This covers
			// removals made before any add and removals made after the count has reached zero.
			if (EventSinkHelper == null)
			{
				return;
			}
			// CheckDisconnect may call Disconnect, which takes this same lock again. Monitor locks
			// are reentrant on one thread, so this nesting does not block.
			lock (this)
			{
				try
				{
					// Detaches before the count check, so the handler is already gone from the
					// sink when the connection may close. A removal that changed no handler
					// leaves the count alone.
					object[] before = EventSinkFields.Of(EventSinkHelper);
					// detach runs inside the lock and the try, so an exception from it skips
					// CheckDisconnect and is discarded, leaving the count unchanged.
					detach();
					if (!before.SequenceEqual(EventSinkFields.Of(EventSinkHelper)))
					{
						CheckDisconnect();
					}
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// The lambda reads EventSinkHelper only when Subscribe runs it, which is after Connect has
		/// created the sink; reading it earlier would find null on the first add. Each accessor
		/// below follows this same pattern and differs only in the sink field it touches.
		/// </summary>
		event _WMPOCXEvents_OpenStateChangeEventHandler _WMPOCXEvents_Event.OpenStateChange
		{
			add { Subscribe(() => EventSinkHelper.OpenStateChangeDelegate += value); }
			remove { Unsubscribe(() => EventSinkHelper.OpenStateChangeDelegate -= value); }
		}

		event _WMPOCXEvents_PlayStateChangeEventHandler _WMPOCXEvents_Event.PlayStateChange
		{
			add { Subscribe(() => EventSinkHelper.PlayStateChangeDelegate += value); }
			remove { Unsubscribe(() => EventSinkHelper.PlayStateChangeDelegate -= value); }
		}

		event _WMPOCXEvents_AudioLanguageChangeEventHandler _WMPOCXEvents_Event.AudioLanguageChange
		{
			add { Subscribe(() => EventSinkHelper.AudioLanguageChangeDelegate += value); }
			remove { Unsubscribe(() => EventSinkHelper.AudioLanguageChangeDelegate -= value); }
		}

		event _WMPOCXEvents_StatusChangeEventHandler _WMPOCXEvents_Event.StatusChange
		{
			add { Subscribe(() => EventSinkHelper.StatusChangeDelegate += value); }
			remove { Unsubscribe(() => EventSinkHelper.StatusChangeDelegate -= value); }
		}

		event _WMPOCXEvents_ScriptCommandEventHandler _WMPOCXEvents_Event.ScriptCommand
		{
			add { Subscribe(() => EventSinkHelper.ScriptCommandDelegate += value); }
			remove { Unsubscribe(() => EventSinkHelper.ScriptCommandDelegate -= value); }
		}

		event _WMPOCXEvents_NewStreamEventHandler _WMPOCXEvents_Event.NewStream
		{
			add { Subscribe(() => EventSinkHelper.NewStreamDelegate += value); }
			remove { Unsubscribe(() => EventSinkHelper.NewStreamDelegate -= value); }
		}

		/// <summary>
		/// This event is unrelated to the private Disconnect method of the same name. Its add and
		/// remove go through the shared count like those of any other event.
		/// </summary>
		event _WMPOCXEvents_DisconnectEventHandler _WMPOCXEvents_Event.Disconnect
		{
			add { Subscribe(() => EventSinkHelper.DisconnectDelegate += value); }
			remove { Unsubscribe(() => EventSinkHelper.DisconnectDelegate -= value); }
		}

		event _WMPOCXEvents_BufferingEventHandler _WMPOCXEvents_Event.Buffering
		{
			add { Subscribe(() => EventSinkHelper.BufferingDelegate += value); }
			remove { Unsubscribe(() => EventSinkHelper.BufferingDelegate -= value); }
		}

		event _WMPOCXEvents_ErrorEventHandler _WMPOCXEvents_Event.Error
		{
			add { Subscribe(() => EventSinkHelper.ErrorDelegate += value); }
			remove { Unsubscribe(() => EventSinkHelper.ErrorDelegate -= value); }
		}

		event _WMPOCXEvents_WarningEventHandler _WMPOCXEvents_Event.Warning
		{
			add { Subscribe(() => EventSinkHelper.WarningDelegate += value); }
			remove { Unsubscribe(() => EventSinkHelper.WarningDelegate -= value); }
		}

		event _WMPOCXEvents_EndOfStreamEventHandler _WMPOCXEvents_Event.EndOfStream
		{
			add { Subscribe(() => EventSinkHelper.EndOfStreamDelegate += value); }
			remove { Unsubscribe(() => EventSinkHelper.EndOfStreamDelegate -= value); }
		}

		event _WMPOCXEvents_PositionChangeEventHandler _WMPOCXEvents_Event.PositionChange
		{
			add { Subscribe(() => EventSinkHelper.PositionChangeDelegate += value); }
			remove { Unsubscribe(() => EventSinkHelper.PositionChangeDelegate -= value); }
		}

		event _WMPOCXEvents_MarkerHitEventHandler _WMPOCXEvents_Event.MarkerHit
		{
			add { Subscribe(() => EventSinkHelper.MarkerHitDelegate += value); }
			remove { Unsubscribe(() => EventSinkHelper.MarkerHitDelegate -= value); }
		}

		event _WMPOCXEvents_DurationUnitChangeEventHandler _WMPOCXEvents_Event.DurationUnitChange
		{
			add { Subscribe(() => EventSinkHelper.DurationUnitChangeDelegate += value); }
			remove { Unsubscribe(() => EventSinkHelper.DurationUnitChangeDelegate -= value); }
		}

		event _WMPOCXEvents_CdromMediaChangeEventHandler _WMPOCXEvents_Event.CdromMediaChange
		{
			add { Subscribe(() => EventSinkHelper.CdromMediaChangeDelegate += value); }
			remove { Unsubscribe(() => EventSinkHelper.CdromMediaChangeDelegate -= value); }
		}

		event _WMPOCXEvents_PlaylistChangeEventHandler _WMPOCXEvents_Event.PlaylistChange
		{
			add { Subscribe(() => EventSinkHelper.PlaylistChangeDelegate += value); }
			remove { Unsubscribe(() => EventSinkHelper.PlaylistChangeDelegate -= value); }
		}

		event _WMPOCXEvents_CurrentPlaylistChangeEventHandler _WMPOCXEvents_Event.CurrentPlaylistChange
		{
			add { Subscribe(() => EventSinkHelper.CurrentPlaylistChangeDelegate += value); }
			remove { Unsubscribe(() => EventSinkHelper.CurrentPlaylistChangeDelegate -= value); }
		}

		event _WMPOCXEvents_CurrentPlaylistItemAvailableEventHandler _WMPOCXEvents_Event.CurrentPlaylistItemAvailable
		{
			add { Subscribe(() => EventSinkHelper.CurrentPlaylistItemAvailableDelegate += value); }
			remove { Unsubscribe(() => EventSinkHelper.CurrentPlaylistItemAvailableDelegate -= value); }
		}

		event _WMPOCXEvents_MediaChangeEventHandler _WMPOCXEvents_Event.MediaChange
		{
			add { Subscribe(() => EventSinkHelper.MediaChangeDelegate += value); }
			remove { Unsubscribe(() => EventSinkHelper.MediaChangeDelegate -= value); }
		}

		event _WMPOCXEvents_CurrentMediaItemAvailableEventHandler _WMPOCXEvents_Event.CurrentMediaItemAvailable
		{
			add { Subscribe(() => EventSinkHelper.CurrentMediaItemAvailableDelegate += value); }
			remove { Unsubscribe(() => EventSinkHelper.CurrentMediaItemAvailableDelegate -= value); }
		}

		event _WMPOCXEvents_CurrentItemChangeEventHandler _WMPOCXEvents_Event.CurrentItemChange
		{
			add { Subscribe(() => EventSinkHelper.CurrentItemChangeDelegate += value); }
			remove { Unsubscribe(() => EventSinkHelper.CurrentItemChangeDelegate -= value); }
		}

		event _WMPOCXEvents_MediaCollectionChangeEventHandler _WMPOCXEvents_Event.MediaCollectionChange
		{
			add { Subscribe(() => EventSinkHelper.MediaCollectionChangeDelegate += value); }
			remove { Unsubscribe(() => EventSinkHelper.MediaCollectionChangeDelegate -= value); }
		}

		event _WMPOCXEvents_MediaCollectionAttributeStringAddedEventHandler _WMPOCXEvents_Event.MediaCollectionAttributeStringAdded
		{
			add { Subscribe(() => EventSinkHelper.MediaCollectionAttributeStringAddedDelegate += value); }
			remove { Unsubscribe(() => EventSinkHelper.MediaCollectionAttributeStringAddedDelegate -= value); }
		}

		event _WMPOCXEvents_MediaCollectionAttributeStringRemovedEventHandler _WMPOCXEvents_Event.MediaCollectionAttributeStringRemoved
		{
			add { Subscribe(() => EventSinkHelper.MediaCollectionAttributeStringRemovedDelegate += value); }
			remove { Unsubscribe(() => EventSinkHelper.MediaCollectionAttributeStringRemovedDelegate -= value); }
		}

		event _WMPOCXEvents_MediaCollectionAttributeStringChangedEventHandler _WMPOCXEvents_Event.MediaCollectionAttributeStringChanged
		{
			add { Subscribe(() => EventSinkHelper.MediaCollectionAttributeStringChangedDelegate += value); }
			remove { Unsubscribe(() => EventSinkHelper.MediaCollectionAttributeStringChangedDelegate -= value); }
		}

		event _WMPOCXEvents_PlaylistCollectionChangeEventHandler _WMPOCXEvents_Event.PlaylistCollectionChange
		{
			add { Subscribe(() => EventSinkHelper.PlaylistCollectionChangeDelegate += value); }
			remove { Unsubscribe(() => EventSinkHelper.PlaylistCollectionChangeDelegate -= value); }
		}

		event _WMPOCXEvents_PlaylistCollectionPlaylistAddedEventHandler _WMPOCXEvents_Event.PlaylistCollectionPlaylistAdded
		{
			add { Subscribe(() => EventSinkHelper.PlaylistCollectionPlaylistAddedDelegate += value); }
			remove { Unsubscribe(() => EventSinkHelper.PlaylistCollectionPlaylistAddedDelegate -= value); }
		}

		event _WMPOCXEvents_PlaylistCollectionPlaylistRemovedEventHandler _WMPOCXEvents_Event.PlaylistCollectionPlaylistRemoved
		{
			add { Subscribe(() => EventSinkHelper.PlaylistCollectionPlaylistRemovedDelegate += value); }
			remove { Unsubscribe(() => EventSinkHelper.PlaylistCollectionPlaylistRemovedDelegate -= value); }
		}

		event _WMPOCXEvents_PlaylistCollectionPlaylistSetAsDeletedEventHandler _WMPOCXEvents_Event.PlaylistCollectionPlaylistSetAsDeleted
		{
			add { Subscribe(() => EventSinkHelper.PlaylistCollectionPlaylistSetAsDeletedDelegate += value); }
			remove { Unsubscribe(() => EventSinkHelper.PlaylistCollectionPlaylistSetAsDeletedDelegate -= value); }
		}

		event _WMPOCXEvents_ModeChangeEventHandler _WMPOCXEvents_Event.ModeChange
		{
			add { Subscribe(() => EventSinkHelper.ModeChangeDelegate += value); }
			remove { Unsubscribe(() => EventSinkHelper.ModeChangeDelegate -= value); }
		}

		event _WMPOCXEvents_MediaErrorEventHandler _WMPOCXEvents_Event.MediaError
		{
			add { Subscribe(() => EventSinkHelper.MediaErrorDelegate += value); }
			remove { Unsubscribe(() => EventSinkHelper.MediaErrorDelegate -= value); }
		}

		event _WMPOCXEvents_OpenPlaylistSwitchEventHandler _WMPOCXEvents_Event.OpenPlaylistSwitch
		{
			add { Subscribe(() => EventSinkHelper.OpenPlaylistSwitchDelegate += value); }
			remove { Unsubscribe(() => EventSinkHelper.OpenPlaylistSwitchDelegate -= value); }
		}

		event _WMPOCXEvents_DomainChangeEventHandler _WMPOCXEvents_Event.DomainChange
		{
			add { Subscribe(() => EventSinkHelper.DomainChangeDelegate += value); }
			remove { Unsubscribe(() => EventSinkHelper.DomainChangeDelegate -= value); }
		}

		event _WMPOCXEvents_SwitchedToPlayerApplicationEventHandler _WMPOCXEvents_Event.SwitchedToPlayerApplication
		{
			add { Subscribe(() => EventSinkHelper.SwitchedToPlayerApplicationDelegate += value); }
			remove { Unsubscribe(() => EventSinkHelper.SwitchedToPlayerApplicationDelegate -= value); }
		}

		event _WMPOCXEvents_SwitchedToControlEventHandler _WMPOCXEvents_Event.SwitchedToControl
		{
			add { Subscribe(() => EventSinkHelper.SwitchedToControlDelegate += value); }
			remove { Unsubscribe(() => EventSinkHelper.SwitchedToControlDelegate -= value); }
		}

		event _WMPOCXEvents_PlayerDockedStateChangeEventHandler _WMPOCXEvents_Event.PlayerDockedStateChange
		{
			add { Subscribe(() => EventSinkHelper.PlayerDockedStateChangeDelegate += value); }
			remove { Unsubscribe(() => EventSinkHelper.PlayerDockedStateChangeDelegate -= value); }
		}

		event _WMPOCXEvents_PlayerReconnectEventHandler _WMPOCXEvents_Event.PlayerReconnect
		{
			add { Subscribe(() => EventSinkHelper.PlayerReconnectDelegate += value); }
			remove { Unsubscribe(() => EventSinkHelper.PlayerReconnectDelegate -= value); }
		}

		/// <summary>
		/// Adding the same handler twice to one event combines it twice, so the count rises by 2.
		/// Each removal takes out one instance and changes the delegate, so each lowers the count
		/// by 1.
		/// </summary>
		event _WMPOCXEvents_ClickEventHandler _WMPOCXEvents_Event.Click
		{
			add { Subscribe(() => EventSinkHelper.ClickDelegate += value); }
			remove { Unsubscribe(() => EventSinkHelper.ClickDelegate -= value); }
		}

		event _WMPOCXEvents_DoubleClickEventHandler _WMPOCXEvents_Event.DoubleClick
		{
			add { Subscribe(() => EventSinkHelper.DoubleClickDelegate += value); }
			remove { Unsubscribe(() => EventSinkHelper.DoubleClickDelegate -= value); }
		}

		event _WMPOCXEvents_KeyDownEventHandler _WMPOCXEvents_Event.KeyDown
		{
			add { Subscribe(() => EventSinkHelper.KeyDownDelegate += value); }
			remove { Unsubscribe(() => EventSinkHelper.KeyDownDelegate -= value); }
		}

		event _WMPOCXEvents_KeyPressEventHandler _WMPOCXEvents_Event.KeyPress
		{
			add { Subscribe(() => EventSinkHelper.KeyPressDelegate += value); }
			remove { Unsubscribe(() => EventSinkHelper.KeyPressDelegate -= value); }
		}

		event _WMPOCXEvents_KeyUpEventHandler _WMPOCXEvents_Event.KeyUp
		{
			add { Subscribe(() => EventSinkHelper.KeyUpDelegate += value); }
			remove { Unsubscribe(() => EventSinkHelper.KeyUpDelegate -= value); }
		}

		event _WMPOCXEvents_MouseDownEventHandler _WMPOCXEvents_Event.MouseDown
		{
			add { Subscribe(() => EventSinkHelper.MouseDownDelegate += value); }
			remove { Unsubscribe(() => EventSinkHelper.MouseDownDelegate -= value); }
		}

		event _WMPOCXEvents_MouseMoveEventHandler _WMPOCXEvents_Event.MouseMove
		{
			add { Subscribe(() => EventSinkHelper.MouseMoveDelegate += value); }
			remove { Unsubscribe(() => EventSinkHelper.MouseMoveDelegate -= value); }
		}

		event _WMPOCXEvents_MouseUpEventHandler _WMPOCXEvents_Event.MouseUp
		{
			add { Subscribe(() => EventSinkHelper.MouseUpDelegate += value); }
			remove { Unsubscribe(() => EventSinkHelper.MouseUpDelegate -= value); }
		}

		event _WMPOCXEvents_DeviceConnectEventHandler _WMPOCXEvents_Event.DeviceConnect
		{
			add { Subscribe(() => EventSinkHelper.DeviceConnectDelegate += value); }
			remove { Unsubscribe(() => EventSinkHelper.DeviceConnectDelegate -= value); }
		}

		event _WMPOCXEvents_DeviceDisconnectEventHandler _WMPOCXEvents_Event.DeviceDisconnect
		{
			add { Subscribe(() => EventSinkHelper.DeviceDisconnectDelegate += value); }
			remove { Unsubscribe(() => EventSinkHelper.DeviceDisconnectDelegate -= value); }
		}

		event _WMPOCXEvents_DeviceStatusChangeEventHandler _WMPOCXEvents_Event.DeviceStatusChange
		{
			add { Subscribe(() => EventSinkHelper.DeviceStatusChangeDelegate += value); }
			remove { Unsubscribe(() => EventSinkHelper.DeviceStatusChangeDelegate -= value); }
		}

		event _WMPOCXEvents_DeviceSyncStateChangeEventHandler _WMPOCXEvents_Event.DeviceSyncStateChange
		{
			add { Subscribe(() => EventSinkHelper.DeviceSyncStateChangeDelegate += value); }
			remove { Unsubscribe(() => EventSinkHelper.DeviceSyncStateChangeDelegate -= value); }
		}

		event _WMPOCXEvents_DeviceSyncErrorEventHandler _WMPOCXEvents_Event.DeviceSyncError
		{
			add { Subscribe(() => EventSinkHelper.DeviceSyncErrorDelegate += value); }
			remove { Unsubscribe(() => EventSinkHelper.DeviceSyncErrorDelegate -= value); }
		}

		event _WMPOCXEvents_CreatePartnershipCompleteEventHandler _WMPOCXEvents_Event.CreatePartnershipComplete
		{
			add { Subscribe(() => EventSinkHelper.CreatePartnershipCompleteDelegate += value); }
			remove { Unsubscribe(() => EventSinkHelper.CreatePartnershipCompleteDelegate -= value); }
		}

		event _WMPOCXEvents_DeviceEstimationEventHandler _WMPOCXEvents_Event.DeviceEstimation
		{
			add { Subscribe(() => EventSinkHelper.DeviceEstimationDelegate += value); }
			remove { Unsubscribe(() => EventSinkHelper.DeviceEstimationDelegate -= value); }
		}

		event _WMPOCXEvents_CdromRipStateChangeEventHandler _WMPOCXEvents_Event.CdromRipStateChange
		{
			add { Subscribe(() => EventSinkHelper.CdromRipStateChangeDelegate += value); }
			remove { Unsubscribe(() => EventSinkHelper.CdromRipStateChangeDelegate -= value); }
		}

		event _WMPOCXEvents_CdromRipMediaErrorEventHandler _WMPOCXEvents_Event.CdromRipMediaError
		{
			add { Subscribe(() => EventSinkHelper.CdromRipMediaErrorDelegate += value); }
			remove { Unsubscribe(() => EventSinkHelper.CdromRipMediaErrorDelegate -= value); }
		}

		event _WMPOCXEvents_CdromBurnStateChangeEventHandler _WMPOCXEvents_Event.CdromBurnStateChange
		{
			add { Subscribe(() => EventSinkHelper.CdromBurnStateChangeDelegate += value); }
			remove { Unsubscribe(() => EventSinkHelper.CdromBurnStateChangeDelegate -= value); }
		}

		event _WMPOCXEvents_CdromBurnMediaErrorEventHandler _WMPOCXEvents_Event.CdromBurnMediaError
		{
			add { Subscribe(() => EventSinkHelper.CdromBurnMediaErrorDelegate += value); }
			remove { Unsubscribe(() => EventSinkHelper.CdromBurnMediaErrorDelegate -= value); }
		}

		event _WMPOCXEvents_CdromBurnErrorEventHandler _WMPOCXEvents_Event.CdromBurnError
		{
			add { Subscribe(() => EventSinkHelper.CdromBurnErrorDelegate += value); }
			remove { Unsubscribe(() => EventSinkHelper.CdromBurnErrorDelegate -= value); }
		}

		event _WMPOCXEvents_LibraryConnectEventHandler _WMPOCXEvents_Event.LibraryConnect
		{
			add { Subscribe(() => EventSinkHelper.LibraryConnectDelegate += value); }
			remove { Unsubscribe(() => EventSinkHelper.LibraryConnectDelegate -= value); }
		}

		event _WMPOCXEvents_LibraryDisconnectEventHandler _WMPOCXEvents_Event.LibraryDisconnect
		{
			add { Subscribe(() => EventSinkHelper.LibraryDisconnectDelegate += value); }
			remove { Unsubscribe(() => EventSinkHelper.LibraryDisconnectDelegate -= value); }
		}

		event _WMPOCXEvents_FolderScanStateChangeEventHandler _WMPOCXEvents_Event.FolderScanStateChange
		{
			add { Subscribe(() => EventSinkHelper.FolderScanStateChangeDelegate += value); }
			remove { Unsubscribe(() => EventSinkHelper.FolderScanStateChangeDelegate -= value); }
		}

		event _WMPOCXEvents_StringCollectionChangeEventHandler _WMPOCXEvents_Event.StringCollectionChange
		{
			add { Subscribe(() => EventSinkHelper.StringCollectionChangeDelegate += value); }
			remove { Unsubscribe(() => EventSinkHelper.StringCollectionChangeDelegate -= value); }
		}

		event _WMPOCXEvents_MediaCollectionMediaAddedEventHandler _WMPOCXEvents_Event.MediaCollectionMediaAdded
		{
			add { Subscribe(() => EventSinkHelper.MediaCollectionMediaAddedDelegate += value); }
			remove { Unsubscribe(() => EventSinkHelper.MediaCollectionMediaAddedDelegate -= value); }
		}

		event _WMPOCXEvents_MediaCollectionMediaRemovedEventHandler _WMPOCXEvents_Event.MediaCollectionMediaRemoved
		{
			// Removing a handler from an event other than the one it was added to changes no sink
			// field, so the count and the connection stay as they are.
			add { Subscribe(() => EventSinkHelper.MediaCollectionMediaRemovedDelegate += value); }
			remove { Unsubscribe(() => EventSinkHelper.MediaCollectionMediaRemovedDelegate -= value); }
		}

		/// <summary>
		/// Unadvises first, while the connection point and cookie are still held, then drops the
		/// container so no later add can reconnect. SuppressFinalize skips the finalizer because
		/// this cleanup has already run.
		/// </summary>
		void IDisposable.Dispose()
		{
			Disconnect();
			ConnectionPointContainer = null;
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Runs the same cleanup for an instance that is collected without being disposed, so a
		/// sink still advised at that point is unadvised.
		/// </summary>
		~_WMPOCXEvents_EventProvider()
		{
			Disconnect();
			ConnectionPointContainer = null;
		}

		private void Connect()
		{
			// Returning here keeps one advised sink per connection, so any number of adds share a
			// single Advise.
			if (ConnectionPoint != null)
			{
				return;
			}
			// Starts the count fresh for the new connection, whatever value the previous
			// connection left.
			ConnectionCount = 0;
			// Asks the container for the connection point of this outgoing interface. If
			// FindConnectionPoint throws, no sink is created and Subscribe discards the error
			// without counting the add.
			Guid eventInterfaceId = new Guid("6BF52A51-394A-11D3-B153-00C04F79FAA6");
			ConnectionPointContainer.FindConnectionPoint(ref eventInterfaceId, out ConnectionPoint);
			// The sink must exist before Advise, which receives it and writes the cookie into the
			// sink's Cookie field. Disconnect later passes that cookie to Unadvise.
			EventSinkHelper = new _WMPOCXEvents_SinkHelper();
			ConnectionPoint.Advise(EventSinkHelper, out EventSinkHelper.Cookie);
		}

		private void Disconnect()
		{
			lock (this)
			{
				try
				{
					// The sink check skips Unadvise when no sink was ever created, but both fields
					// are still cleared below.
					if (EventSinkHelper != null)
					{
						ConnectionPoint.Unadvise(EventSinkHelper.Cookie);
					}
					// Clearing ConnectionPoint lets the next Connect run in full instead of
					// returning early. Clearing the sink makes Unsubscribe return at once until
					// then.
					ConnectionPoint = null;
					EventSinkHelper = null;
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Called once for each removal that detached a handler, after it is detached.
		/// </summary>
		private void CheckDisconnect()
		{
			// Trace: after two adds the count is 2. The first effective removal makes it 1 and
			// nothing else happens; the second makes it 0, and Disconnect unadvises and clears the
			// sink. The <= 0 test also catches a count that was already 0.
			ConnectionCount--;
			if (ConnectionCount <= 0)
			{
				Disconnect();
			}
		}
	}
}
