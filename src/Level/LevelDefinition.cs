/*
 * Describes a level: its name, endless and building flags, scoring model and starting score,
 * contract options, how it builds its timetable, how it starts, and how it saves and restores its
 * state.
 */
using Game.Railroad;
using Game.Schedule;
using System.Collections.Generic;

namespace Game.Level
{
    public interface LevelDefinition
    {
        string Name { get; }
        bool IsEndless { get; } 
        bool IsBuildingEnabled { get; }
        ScoringModel ScoringModel { get; }
        int InitialScore { get; }
        bool ContractsEnabled { get; }
        bool ConfirmEachContract { get; }
        /// <summary>
        /// Builds the level's scheduled trains from the given stations, which are keyed by string.
        /// </summary>
        List<ScheduledTrain> CreateTimetable(Dictionary<string, Station> stations);
        void Start();
        /// <summary>
        /// Save and Load move the level's state to and from a LevelDefinitionState.
        /// </summary>
        LevelDefinitionState Save();
        void Load(LevelDefinitionState state);
    }
}
