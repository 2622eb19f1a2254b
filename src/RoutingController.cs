/*
 * Lets the player build train routes with two clicks: a start semaphore, then a destination
 * connection. Selecting a semaphore highlights the destinations the interlocking allows, and
 * Update recomputes them every frame while one is selected, so the set follows Left Control and
 * changes in the railroad. Choosing a highlighted connection asks the interlocking for a path,
 * clears the selection, refreshes the board nodes along the route and announces it. When the path
 * ends at another typed semaphore, that semaphore becomes the next start, so routes can be
 * chained.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Game.Railroad;
using UnityEngine;

namespace Game
{
    public class RoutingController : MonoBehaviour
    {
        public Interlocking Interlocking;

        [SerializeField]
        private Semaphore selectedSemaphore;

        [SerializeField]
        private List<Connection> possibleDestinations;

        private void Update()
        {
            if (selectedSemaphore != null)
            {
                UpdatePossibleDestinations();
            }
        }

        /// <summary>
        /// Inactive or non-acting semaphores are ignored, leaving any current selection as it is.
        /// </summary>
        public void NodeSelectedForRoute(Semaphore newSelectedSemaphore)
        {
            if (!newSelectedSemaphore.Active)
            {
                return;
            }

            if (!newSelectedSemaphore.IsActing)
            {
                return;
            }

            if (selectedSemaphore != null)
            {
                ClearSelection();
            }

            selectedSemaphore = newSelectedSemaphore;
            UpdatePossibleDestinations();

            selectedSemaphore.BoardSemaphore.Select();
        }

        /// <summary>
        /// A click with no selected start, or with destinations not yet computed, only clears the
        /// selection.
        /// </summary>
        public void NodeSelectedForRoute(Connection connection)
        {
            if (!connection.Active)
            {
                return;
            }

            if (selectedSemaphore != null && possibleDestinations != null)
            {
                var path = Interlocking.CreatePath(selectedSemaphore, connection, ModifKeyPressed());

                if (path == null) return;
                var pathTrack = path.Route;
                if (pathTrack == null) return;

                ClearSelection();

                // The next semaphore is selected after clearing, so chaining begins a fresh
                // selection; one whose type is the enum's default value is not chained.
                if (path.NextSemaphore != null && path.NextSemaphore.Type != default(Semaphore.SemaphoreType))
                {
                    NodeSelectedForRoute(path.NextSemaphore);
                }

                pathTrack.Select(n => n.GetBoardNode())
                    .Where(boardNode => boardNode != null)
                    .ForEach(boardNode => boardNode.Refresh());
                EventManager.TriggerEvent("pathCreated", new object[] {pathTrack});
            }
            else
            {
                ClearSelection();
            }
        }

        /// <summary>
        /// Removes highlights before dropping the references, since afterwards nothing would point
        /// at the nodes to deselect.
        /// </summary>
        public void ClearSelection(bool notify = false)
        {
            RemovePossibleDestinationHighlight();

            if (selectedSemaphore != null)
            {
                selectedSemaphore.BoardSemaphore.Deselect();
                if (notify)
                {
                    EventManager.TriggerEvent("routingDisabled");
                }
            }

            selectedSemaphore = null;
            possibleDestinations = null;
        }

        /// <summary>
        /// Drops the selection without touching any highlight or the semaphore's board state.
        /// </summary>
        public void Clear()
        {
            selectedSemaphore = null;
            possibleDestinations = null;
        }

        private void UpdatePossibleDestinations()
        {
            var newPossibleDestinations = Interlocking.GetPossibleDestinations(selectedSemaphore, ModifKeyPressed());

            // The same set in any order keeps the existing highlights instead of redrawing them
            // every frame.
            if (possibleDestinations != null &&
                possibleDestinations.Count == newPossibleDestinations.Count &&
                possibleDestinations.All(newPossibleDestinations.Contains))
            {
                return;
            }

            RemovePossibleDestinationHighlight();

            possibleDestinations = newPossibleDestinations;
            possibleDestinations
                .Select(node => node.GetBoardNode()).Where(highlightable => highlightable != null)
                .ForEach(node => node.PossibleToRoute());
        }

        private void RemovePossibleDestinationHighlight()
        {
            if (possibleDestinations != null)
            {
                possibleDestinations
                    .Select(node => node.GetBoardNode()).Where(highlightable => highlightable != null)
                    .ForEach(node => node.Deselect());
            }
        }

        private static bool ModifKeyPressed() => Input.GetKey(KeyCode.LeftControl);

        /// <summary>
        /// Returns a copy; the List constructor throws when nothing is selected and the field is
        /// null.
        /// </summary>
        public List<Node> GetPossibleDestinations() => new List<Node>(possibleDestinations);
    }
}
