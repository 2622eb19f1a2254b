/*
 * Keeps a board drawing's visual state and its colour. The colour changes only when Refresh runs,
 * reading the Node that each subclass supplies: its Active flag first, then a connection's
 * allocation state. Node.Activate calls Refresh through GetBoardNode, so activating a node
 * recolours its drawing. Hover only moves between the route-possible and route-highlighted states.
 */
using Game.Railroad;
using UIElements;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Board
{
    /// <summary>
    /// The drawing of a node on the board: its visual state, and its colour from the node's state.
    /// </summary>
    public abstract class BoardElement : MonoBehaviour, Highlightable
    {
        public Colors Colors;

        /// <summary>
        /// Starts at the enum's default value and changes only through the methods below and the
        /// pointer handlers.
        /// </summary>
        public VisualState VisualState { get; private set; }

        public Color Color { get; private set; }

        protected abstract Node Node { get; }

        public void Hide() => VisualState = VisualState.Hidden;
        public void PossibleToBuy() => VisualState = VisualState.PossibleToBuy;
        public void PossibleToRoute() => VisualState = VisualState.PossibleRouteDestination;
        public void HighlightForRoute() => VisualState = VisualState.HighlightedForRouteDestination;
        public void HighlightForBuild() => VisualState = VisualState.HighlightedForBuy;
        public void Select() => VisualState = VisualState.Selected;
        public void Deselect() => VisualState = VisualState.Normal;

        public bool IsHighlighted()
        {
            return VisualState == VisualState.HighlightedForRouteDestination || VisualState == VisualState.HighlightedForBuy;
        }

        /// <summary>
        /// Hovering turns a possible route destination into a highlighted one, and pointer exit
        /// turns it back; every other state, including the buy highlight, is left as it is.
        /// </summary>
        public void OnPointerEnter(PointerEventData eventData)
        {
            if (VisualState == VisualState.PossibleRouteDestination)
            {
                HighlightForRoute();
            }
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (VisualState == VisualState.HighlightedForRouteDestination)
            {
                PossibleToRoute();
            }
        }

        /// <summary>
        /// Inactive nodes, and connections that are not free, get their own colour.
        /// </summary>
        public void Refresh()
        {
            // The checks run in order, so an inactive connection gets Inactive even while
            // allocated or occupied.
            if (!Node.Active)
            {
                Color = Colors.Inactive;
            }
            else if (Node is Connection connection && connection.AllocationState != Connection.State.Free)
            {
                Color = Colors.Allocated;
            }
            else
            {
                Color = Colors.Active;
            }
        }

        public Vector3 GetPosition()
        {
            return transform.position;
        }

        public virtual Bounds GetBounds()
        {
            // A point-sized box at the element's position; BoardTrack widens it over all of its
            // grid points.
            return new Bounds(GetPosition(), Vector3.zero);
        }

        public void SetName(string nodeName)
        {
            gameObject.name = nodeName;
        }

        public void Clear()
        {
            // Clear destroys the element's whole game object, not just this component.
            Destroy(gameObject);
        }
    }
}
