/*
 * Shows or hides the station sign by switching its own game object on or off.
 */
using UnityEngine;

namespace Game.Railroad
{
    public class StationSign : MonoBehaviour
    {
        public bool SignEnabled
        {
            get => gameObject.activeSelf;
            set => gameObject.SetActive(value);
        }
    }
}
