/*
 * Carries ad outcomes to a game. An AdvertisingEvent holds one callback, and each report is an
 * EventResult that pairs an EventTypes value with the IAdvertising that raised it.
 */
namespace Plugin
{
	// Listener of an advertising
	public class AdvertisingEvent {

		public System.Action<EventResult> CallbackResult;
	}

	public enum EventTypes {
		Opened,
		Closed,
		Finished,
		Failed,
		Skipped,
		FetchSuccess,
		FetchFailed
	}

	public class EventResult {

		public EventResult (EventTypes eventType, IAdvertising advertising) {
			EventType = eventType;
			Advertising = advertising;
		}

		public EventTypes EventType { get; private set; }

		// The advertising that sent it
		public IAdvertising Advertising { get; private set; }
	}
}
