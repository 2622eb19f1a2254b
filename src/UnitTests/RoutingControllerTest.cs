/*
 * Tests routing on a straight line of four tracks with three signals between them. Choosing a
 * signal lights the tracks it can reach. Choosing one of those tracks allocates the route and
 * moves the selection to the signal at its end. Holding Control makes shunting routes, which may
 * end on occupied track.
 */
using System.Collections.Generic;
using System.Linq;
using Game;
using Game.Railroad;
using Game.Train;
using NUnit.Framework;
using UnityEngine;
using static Game.Board.VisualState;
using static Game.Railroad.Connection.State;

namespace UnitTests
{
    public class RoutingControllerTest
    {
        /// <summary>
        /// Collects the names of routing events in the order they fire, and is cleared before each
        /// test.
        /// </summary>
        private readonly List<string> events = new List<string>();
        private RoutingController routing;
        private Track[] t;
        private Semaphore a;
        private Semaphore b;

        /// <summary>
        /// Places a signal at x, facing the given direction, between tracks x-1 and x.
        /// </summary>
        private Semaphore Signal(int x, RailroadDirection direction) =>
            TrackTest.Join(TrackTest.MakeSemaphore(x, direction), t[x - 1], t[x]);

        /// <summary>
        /// Listeners are added once for the whole fixture, because every test shares the same
        /// events list.
        /// </summary>
        [OneTimeSetUp]
        public void Listen()
        {
            EventManager.StartListening("pathCreated", _ => events.Add("pathCreated"));
            EventManager.StartListening("routingDisabled", _ => events.Add("routingDisabled"));
        }

        [SetUp]
        public void SetUp()
        {
            events.Clear();
            // Tracks t[0] to t[3] each run from x to x+1 along y = 0.
            t = Enumerable.Range(0, 4).Select(x => TrackTest.MakeTrack(x, 0, x + 1, 0)).ToArray();
            a = Signal(1, RailroadDirection.East);
            // This westward signal faces the other way and does not stop an eastbound search. b
            // faces east like a, so it ends the search, which is why t[3] cannot be reached from
            // a.
            Signal(2, RailroadDirection.West);
            b = Signal(3, RailroadDirection.East);
            b.Type = Semaphore.SemaphoreType.Main;
            routing = new GameObject().AddComponent<RoutingController>();
            routing.Interlocking = routing.gameObject.AddComponent<Interlocking>();
        }

        /// <summary>
        /// Clears the simulated held keys so Control is not still held in the next test.
        /// </summary>
        [TearDown]
        public void TearDown() => Input.HeldKeys.Clear();

        /// <summary>
        /// Tracks drawn as possible route ends, in track order.
        /// </summary>
        private IEnumerable<Track> Lit() => t.Where(x => x.BoardTrack.VisualState == PossibleRouteDestination);

        private List<Connection> FromA() => routing.Interlocking.GetPossibleDestinations(a, false);

        [Test]
        public void RouteFromSelectedSemaphoreIsAllocated()
        {
            routing.NodeSelectedForRoute(a);
            Assert.That(Lit(), Is.EqualTo(new[] {t[1], t[2]}));

            routing.NodeSelectedForRoute(t[2]);
            // Only the tracks between a and the chosen end are allocated.
            Assert.That(t.Select(x => x.AllocationState), Is.EqualTo(new[] {Free, Allocated, Allocated, Free}));
            Assert.That(t[1].BoardTrack.Color, Is.EqualTo(t[1].BoardTrack.Colors.Allocated));
            Assert.That(events, Is.EqualTo(new[] {"pathCreated"}));
            // After the route is made, b, the signal at its end, is selected and offers t[3].
            Assert.That(b.BoardSemaphore.VisualState, Is.EqualTo(Selected));
            Assert.That(Lit(), Is.EqualTo(new[] {t[3]}));

            routing.ClearSelection(true);
            Assert.That(events.Last(), Is.EqualTo("routingDisabled"));
            // With Control held, the route from b becomes a shunting route.
            Input.HeldKeys.Add(KeyCode.LeftControl);
            routing.NodeSelectedForRoute(b);
            routing.NodeSelectedForRoute(t[3]);
            Assert.That(t[3].AllocationState, Is.EqualTo(Connection.State.Shunting));
        }

        [Test]
        public void SearchStopsAtBlockedTrackAndSemaphoreFacingSameWay()
        {
            Assert.That(FromA(), Is.EquivalentTo(new[] {t[1], t[2]}));
            t[2].Active = false;
            Assert.That(FromA(), Is.EquivalentTo(new[] {t[1]}));
            t[2].Active = true;
            // An allocated conflicting track blocks t[2] in the same way that making it inactive
            // does.
            t[2].ConflictingTracks.Add(t[0]);
            t[0].AllocationState = Allocated;
            Assert.That(FromA(), Is.EquivalentTo(new[] {t[1]}));
        }

        [Test]
        public void CtrlLetsOccupiedTrackEndRoute()
        {
            // An occupied track is not offered as a route end without Control. Pressing Control
            // takes effect on the next Update.
            t[1].ReceiveTrain(new Train(null));
            routing.NodeSelectedForRoute(a);
            Assert.That(Lit(), Is.Empty);

            Input.HeldKeys.Add(KeyCode.LeftControl);
            routing.SendMessage("Update");
            Assert.That(Lit(), Is.EqualTo(new[] {t[1]}));
            routing.NodeSelectedForRoute(t[1]);
            Assert.That(t[1].AllocationState, Is.EqualTo(Connection.State.Shunting));
        }

        [Test]
        public void ImpossibleDestinationIsRefused()
        {
            routing.NodeSelectedForRoute(a);
            // t[3] cannot be reached from a, so nothing is allocated and a stays selected.
            routing.NodeSelectedForRoute(t[3]);
            Assert.That(t.Select(x => x.AllocationState), Has.All.EqualTo(Free));
            Assert.That(a.BoardSemaphore.VisualState, Is.EqualTo(Selected));
        }
    }
}
