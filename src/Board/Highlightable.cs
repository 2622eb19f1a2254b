/*
 * Contract for board elements that switch between hidden, buyable, routable, highlighted and
 * selected looks, and report their scene position and bounds.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Board
{
    /// <summary>
    /// Implementers also handle pointer enter and exit events from Unity's event system.
    /// </summary>
    public interface Highlightable : IPointerEnterHandler, IPointerExitHandler
    {
        void Hide();
        void PossibleToBuy();
        void PossibleToRoute();
        void HighlightForRoute();
        void HighlightForBuild();

        void Deselect();
        void Select();
        void Refresh();
        bool IsHighlighted();

        Vector3 GetPosition();
        void Clear();

        void SetName(string nodeName);
        Bounds GetBounds();
    }

}
