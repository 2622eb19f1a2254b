using System.Collections.Generic;

namespace Game.Railroad
{
    /// <summary>
    /// A route from a semaphore: its nodes in order, and the semaphore at its end, if any.
    /// </summary>
    public class Path
    {
        public readonly List<Node> Route;
        public readonly Semaphore NextSemaphore;

        public Path(List<Node> route, Semaphore nextSemaphore)
        {
            Route = route;
            NextSemaphore = nextSemaphore;
        }
    }
}
