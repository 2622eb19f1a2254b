/*
 * Shows how many trains remain to be dispatched by filling the count into a text label.
 */
using TMPro;
using UnityEngine;

namespace Game
{
    public class TimetableInfo : MonoBehaviour
    {
        public TextMeshProUGUI Text;

        public void SetRemainingTrains(int count)
        {
            Text.SetText("Trains to dispatch: {0}", count);
        }
    }
}
