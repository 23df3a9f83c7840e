/*
 * Pending operations, byte-backed because OwnershipRequest sends them as one byte.
 */
namespace External.SelviDex.Messages
{
    public enum Operation : byte
    {
        EventAssignment,
        EventUnassignment,
        EventCancellation
    }
}
