// Stand-in for the Tapjoy Unity plugin's placement events (TapjoyEvent, its listener ITapjoyEvent, TapjoyEventRequest).
// Sending an event reports success with no content available, so nothing is ever shown or requested.
public interface ITapjoyEvent
{
	void SendEventSucceeded(TapjoyEvent tapjoyEvent, bool contentIsAvailable);
	void SendEventFailed(TapjoyEvent tapjoyEvent, string error);
	void ContentIsReady(TapjoyEvent tapjoyEvent, int status);
	void ContentDidAppear(TapjoyEvent tapjoyEvent);
	void ContentDidDisappear(TapjoyEvent tapjoyEvent);
	void DidRequestAction(TapjoyEvent tapjoyEvent, TapjoyEventRequest request);
}

public class TapjoyEvent
{
	private readonly string name;
	private readonly ITapjoyEvent listener;
	private bool preload;

	public TapjoyEvent(string eventName, ITapjoyEvent callback)
	{
		name = eventName;
		listener = callback;
	}

	public string GetName()
	{
		return name;
	}

	public void EnablePreload(bool enable)
	{
		preload = enable;
	}

	public void Send()
	{
		if (TapjoyPlugin.IsConnected)
		{
			listener.SendEventSucceeded(this, false);
		}
		else
		{
			listener.SendEventFailed(this, "not connected");
		}
	}
}

public class TapjoyEventRequest
{
	public int type;
	public string identifier;
	public int quantity;
	public bool completed;

	public void EventRequestCompleted()
	{
		completed = true;
	}
}
