/*
 * Whether an OwnershipRequest acquires or releases ownership, sent as a byte.
 */
namespace External.SelviDex.Messages
{
    public enum OwneshipType
    {
        Acquire,
        Release
    }
}
