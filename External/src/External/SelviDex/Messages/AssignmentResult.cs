/*
 * Outcomes of an event assignment, which AssignEvent sends as Int32 values 0 to 4.
 */
namespace External.SelviDex.Messages
{
    public enum AssignmentResult
    {
        None,
        OwnershipNotAcquired,
        AssignedAsActive,
        AssignedAsQueue,
        Error
    }
}
