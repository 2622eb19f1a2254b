using System.Collections.Generic;
using UnityEngine;

namespace Game.Contract
{
    /// <summary>
    /// Holds the game's contracts.
    /// </summary>
    public class ContractController : MonoBehaviour
    {
        public readonly List<Contract> Contracts = new List<Contract>();
    }
}
