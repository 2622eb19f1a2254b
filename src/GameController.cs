/*
 * Current is set in Awake, so it is null until a GameController wakes and then refers to the last
 * one woken. The three repositories are static, so every instance and the rest of the game share
 * them.
 */
using Game.Hud;
using UnityEngine;

namespace Game
{
    /// <summary>
    /// Holds the game mode and the repositories shared by the whole game.
    /// </summary>
    public class GameController : MonoBehaviour
    {
        public enum GameMode
        {
            Routing,
            Simulation
        }

        public static GameController Current { get; private set; }

        public static StationRepository StationRepository = new StationRepository();
        public static NodeRepository NodeRepository = new NodeRepository();
        public static ScheduledTrainRepository ScheduledTrainRepository = new ScheduledTrainRepository();

        public DetailPanel DetailPanel;

        public GameMode CurrentGameMode { get; set; }

        private void Awake()
        {
            Current = this;
        }

        public void HideDetailPanel()
        {
            DetailPanel.Hide();
        }
    }
}
