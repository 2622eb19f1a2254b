/*
 * A contract is known by its id. The serializable reference stores only that id and resolves it
 * back through a ContractController's list.
 */
using System;
using System.Linq;

namespace Game.Contract
{
    /// <summary>
    /// A contract to run trains, known by its id.
    /// </summary>
    public class Contract
    {
        public readonly string Id;

        public Contract(string id)
        {
            Id = id;
        }

        [Serializable]
        public class SavedContractReference
        {
            private readonly string id;

            public SavedContractReference(Contract contract)
            {
                id = contract.Id;
            }

            public Contract Load(ContractController contractController)
            {
                // First throws when no contract has the id; if several share it, the earliest in
                // the list wins.
                return contractController.Contracts.First(contract => contract.Id == id);
            }
        }
    }
}
