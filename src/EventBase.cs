// The game's base class of its game events (EventBobStep).
public class EventBase
{
}
