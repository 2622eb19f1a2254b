/*
 * Lists the states a contract can take; NEW is the default value.
 */
namespace Game.Contract
{
    public enum ContractStatus
    {
        NEW, TRIAL, REJECTED, ACCEPTED, ACTIVE, FULFILLED, EXPIRED
    }
}
