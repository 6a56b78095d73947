/*
 * A trigger that a ServiceAttribute names for a kind of element: ServiceAttribute accepts only
 * implementation types that are IService and builds them with Activator (TriggerEvents for a
 * routed or CLR event given by name).
 */
namespace App
{
    public interface IService
    {
    }
}
