/*
 * Board drawing whose node is the assigned Semaphore, read by Refresh.
 */
using Game.Railroad;

namespace Game.Board
{
    public class BoardSemaphore : BoardElement
    {
        public Semaphore Semaphore;

        protected override Node Node => Semaphore;
    }
}
