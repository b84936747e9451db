/*
 * Names the six values a trigger's _triggerState can hold.
 */
namespace AreaTriggers
{
    public enum TriggerState
    {
        OutSide,
        Enter,
        Inside,
        Leave,
        Dead,
        Other,
    }
}
