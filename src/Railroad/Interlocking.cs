using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Game.Railroad
{
    /// <summary>
    /// Finds and allocates routes from a semaphore.
    /// </summary>
    public class Interlocking : MonoBehaviour
    {
        /// <summary>
        /// The connections that a route from the semaphore may end on.
        /// </summary>
        public List<Connection> GetPossibleDestinations(Semaphore semaphore, bool shunting)
        {
            return FindPaths(semaphore, shunting).Keys.ToList();
        }

        /// <summary>
        /// Allocates the route to the destination and returns it; null when the destination is not
        /// possible.
        /// </summary>
        public Path CreatePath(Semaphore semaphore, Connection destination, bool shunting)
        {
            if (!FindPaths(semaphore, shunting).TryGetValue(destination, out var path))
            {
                return null;
            }

            path.Route.OfType<Connection>().ForEach(connection =>
                connection.AllocationState = shunting ? Connection.State.Shunting : Connection.State.Allocated);
            return path;
        }

        /// <summary>
        /// Starts into the connection the semaphore faces and goes on through points and enterable
        /// connections up to the next semaphore facing the same way, a track end or a sink.
        /// </summary>
        private static Dictionary<Connection, Path> FindPaths(Semaphore semaphore, bool shunting)
        {
            var paths = new Dictionary<Connection, Path>();
            semaphore.Connections
                .Where(connection => connection.HeadingFrom(semaphore) == semaphore.Direction)
                .ForEach(connection => Search(connection, semaphore, new List<Node>(), semaphore.Direction, shunting, paths));
            return paths;
        }

        /// <summary>
        /// With shunting, an occupied connection may end a route too.
        /// </summary>
        private static void Search(Connection connection, Point from, List<Node> route, RailroadDirection direction,
            bool shunting, Dictionary<Connection, Path> paths)
        {
            var canEnter = connection.CanEnter(from);
            if (paths.ContainsKey(connection) || !canEnter && !(shunting && connection.Trains.Any()))
            {
                return;
            }

            route = new List<Node>(route) {connection};
            var next = connection.EndPoints.FirstOrDefault(point => point != null && point != from);
            var nextSemaphore = next is Semaphore semaphore && semaphore.Direction == direction ? semaphore : null;
            paths.Add(connection, new Path(route, nextSemaphore));

            if (!canEnter || next == null || nextSemaphore != null)
            {
                return;
            }

            next.GetDirections(connection)
                .ForEach(nextConnection => Search(nextConnection, next, new List<Node>(route) {next}, direction, shunting, paths));
        }
    }
}
