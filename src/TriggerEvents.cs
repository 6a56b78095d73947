/*
 * The trigger TriggerActionBase's ServiceAttributes name for a kind of element: it stands for the
 * host's event of the given name (MouseLeftButtonDown on any UIElement, Click on a button).
 */
namespace App
{
    public sealed class TriggerEvents : IService
    {
        private readonly string eventName;

        public TriggerEvents(string eventName)
        {
            this.eventName = eventName;
        }
    }
}
