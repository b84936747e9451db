/*
 * Declares an empty interface; it asks nothing of the types that implement it.
 */
namespace AreaTriggers
{
    public interface IAreaTrigger
    {
    }
}
