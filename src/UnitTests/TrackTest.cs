/*
 * Builds tracks, semaphores and stations by hand and checks how a track names itself, which way it
 * heads from a joined end, how a station platform holds its semaphores inactive, and how the
 * shunting state survives trains passing through. MakeTrack, Join and MakeSemaphore are internal
 * static so other tests can build the same pieces. A test first makes tracks and semaphores, then
 * wires them with Join, and only then asks a track about its ends.
 */
using System.Linq;
using Game.Board;
using Game.Railroad;
using Game.Train;
using NUnit.Framework;
using UIElements;
using UnityEngine;

namespace UnitTests
{
    public class TrackTest
    {
        /// <summary>
        /// Reads xy in pairs, so it needs an even count: MakeTrack(5, 0, 3, 0, 1, 0) gives grid
        /// points (5,0), (3,0) and (1,0).
        /// </summary>
        internal static Track MakeTrack(params float[] xy)
        {
            var board = new GameObject().AddComponent<BoardTrack>();
            board.GridTrackPoints = xy.Chunk(2).Select(p => new Vector2(p[0], p[1])).ToList();
            board.Colors = ScriptableObject.CreateInstance<Colors>();
            var track = ScriptableObject.CreateInstance<Track>();
            track.InitTrack(board);
            return track;
        }

        /// <summary>
        /// Links each track and the point both ways, the track gaining a neighbour and the point a
        /// connection, and returns the point as its own type so a caller keeps a Semaphore.
        /// </summary>
        internal static T Join<T>(T point, params Track[] tracks) where T : Point
        {
            foreach (var track in tracks)
            {
                track.AddNeighbour(point);
                point.AddConnection(track);
            }
            return point;
        }

        /// <summary>
        /// Puts the semaphore at (x, 0), on the same row as horizontal tracks from MakeTrack, and
        /// points its board and the semaphore at each other.
        /// </summary>
        internal static Semaphore MakeSemaphore(int x, RailroadDirection direction = RailroadDirection.East)
        {
            var semaphore = ScriptableObject.CreateInstance<Semaphore>();
            semaphore.InitSemaphore(new Vector2(x, 0));
            semaphore.Direction = direction;
            var board = semaphore.BoardSemaphore = new GameObject().AddComponent<BoardSemaphore>();
            board.Semaphore = semaphore;
            board.Colors = ScriptableObject.CreateInstance<Colors>();
            return semaphore;
        }

        [Test]
        public void TrackIsNamedAndJoinedByItsEnds()
        {
            var track = MakeTrack(5, 0, 3, 0, 1, 0);
            var end = Join(MakeSemaphore(1), track);

            // The name starts at the lower end whatever order the points came in, then gives the
            // far end and the point count: 5:0, 3:0, 1:0 become 1:0-5:0/3.
            Assert.That(track.Name, Is.EqualTo("1:0-5:0/3"));
            Assert.That(MakeTrack(0, 3, 0, 1).Name, Is.EqualTo("0:1-0:3/2"));
            // Seen from the semaphore at x = 1 the track runs East, and its free end is the
            // unjoined one at (5,0); once x = 5 is joined too, no free end is left and asking for
            // one throws.
            Assert.That(track.HeadingFrom(end), Is.EqualTo(RailroadDirection.East));
            Assert.That(track.FreeEndGridPoint, Is.EqualTo(new Vector2(5, 0)));
            var other = Join(MakeSemaphore(5), track);
            Assert.That(track.HeadingFrom(other), Is.EqualTo(RailroadDirection.West));
            Assert.That(() => track.FreeEndGridPoint, Throws.InvalidOperationException);
        }

        [Test]
        public void StationPlatformLocksItsSemaphoresUntilActivated()
        {
            var track = MakeTrack(0, 0, 1, 0);
            var semaphore = Join(MakeSemaphore(1), track);
            var station = ScriptableObject.CreateInstance<Station>();
            station.StationSign = new GameObject().AddComponent<StationSign>();
            // The sign starts disabled, so the final assertion passes only if activating the track
            // enables it.
            station.StationSign.SignEnabled = false;

            track.SetStation(station, 2);
            // After SetStation the track, its joined semaphore and that semaphore's acting flag
            // are all off, and the board shows the Inactive colour.
            Assert.That(track.Active || semaphore.Active || semaphore.IsActing, Is.False);
            Assert.That(track.BoardTrack.Color, Is.EqualTo(track.BoardTrack.Colors.Inactive));

            track.Active = true;
            Assert.That(station.StationSign.SignEnabled, Is.True);
        }

        [Test]
        public void ShuntingLastsWhileTrainsComeAndGo()
        {
            var track = MakeTrack(0, 0, 1, 0);
            var first = new Train(null);
            var second = new Train(null);
            // Shunting is set before any train arrives; one train coming and going leaves both the
            // state and the Shunting value in place.
            track.AllocationState = Connection.State.Shunting;
            track.ReceiveTrain(first);
            track.ReleaseTrain(first);
            Assert.That(track.AllocationState, Is.EqualTo(Connection.State.Shunting));
            Assert.That(track.Shunting, Is.Not.Null);

            // The second train is held for shunting; after the track turns Free, receiving a train
            // clears Shunting and drops that train's shunting stop reason.
            track.ReceiveTrain(second);
            second.StopReasons.Add(StopReason.Shunting);
            track.AllocationState = Connection.State.Free;
            track.ReceiveTrain(first);
            Assert.That(track.Shunting, Is.Null);
            Assert.That(second.StopReasons, Is.Empty);
        }
    }
}
