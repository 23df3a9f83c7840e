/*
 * Outcomes of setting object coordinates, sent as an Int32 with Success as 0.
 */
namespace External.SelviDex.Messages
{
    public enum SetObjectCoordinateResult: int
    {
        Success,
        FailedZeros,
        FailedError,
        FailedNoObject,
        FailedNoDriver
    }
}
