/*
 * Receives board input, with one callback for each element type and mouse button, plus hover
 * callbacks and callbacks for clicks that hit no board element.
 */
using Game.Board;
using UnityEngine;

namespace InputControl
{
    public interface IBoardInputController
    {
        void TrainLeftClicked(BoardTrain boardTrain);

        void TrackLeftClicked(BoardTrack boardTrack);

        void SemaphoreLeftClicked(BoardSemaphore boardSemaphore);

        /// <summary>
        /// This is the only callback that also carries the RaycastHit, which gives the handler the
        /// exact contact point on the auto-block.
        /// </summary>
        void AutoBlockLeftClicked(BoardAutoBlock boardAutoBlock, RaycastHit hit);

        void SemaphoreRightClicked(BoardSemaphore boardSemaphore);

        void TrainRightClicked(BoardTrain boardTrain);

        void SemaphoreMiddleClicked(BoardSemaphore boardSemaphore);
                
        void TrackMiddleClicked(BoardTrack boardTrack);   

        void AutoBlockMiddleClicked(BoardAutoBlock boardAutoBlock);

        void TrainMiddleClicked(BoardTrain boardTrain);

        /// <summary>
        /// Hover callbacks exist only for tracks, semaphores and auto-blocks.
        /// </summary>
        void TrackOver(BoardTrack boardTrack);

        void SemaphoreOver(BoardSemaphore boardSemaphore);

        void AutoBlockOver(BoardAutoBlock boardAutoBlock);

        /// <summary>
        /// Switches get left and right clicks only, with no middle-click or hover callback.
        /// </summary>
        void SwitchLeftClicked(BoardSwitch boardSwitch);

        void NothingLeftClicked();

        void NothingRightClicked();

        void SwitchRightClicked(BoardSwitch boardSwitch);
    }
}
