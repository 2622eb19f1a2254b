/*
 * Tracks research progress for upgrades and reports the values they unlock. Progress lives in a
 * lookup of per-game copies of the static catalogue, grouped by research kind in definition order,
 * so each kind's items form tiers unlocked one after another. Advance adds a point to the current
 * item; when it is finished, a "ResearchComplete" event fires and the current item is cleared.
 * Saves store id and points per item and rebuild items from the catalogue on load. While nothing
 * is being researched, the button blinks.
 */
using System.Collections.Generic;
using System.Linq;
using Game.Board;
using Game.Hud;
using UIElements;
using UnityEngine;
using UnityEngine.UI;
using ILookupResearch = System.Linq.ILookup<Game.ResearchController.Research, Game.ResearchController.ResearchItem>;

namespace Game
{
    public class ResearchController : MonoBehaviour
    {
        public enum Research
        {
            TrackSpeed,
            StationCount,
            Shunting,
            AutomaticRouting
        }

        [System.Serializable]
        public class ResearchItem
        {
            public readonly string Id;
            public readonly string Title;
            public readonly string Description;
            public readonly int PointsNeeded;
            public readonly Research Research;
            /// <summary>
            /// Unlocked amount, such as a station count or speed; null for research that only
            /// unlocks a feature.
            /// </summary>
            public readonly int? Value;

            public ResearchItem(
                string id,
                Research research,
                string title,
                string description,
                int pointsNeeded,
                int? value = null)
            {
                Id = id;
                Research = research;
                Title = title;
                Description = description;
                PointsNeeded = pointsNeeded;
                Value = value;
            }

            public int Points { get; set; }

            public void Advance()
            {
                Points += 1;
            }

            public bool IsFinished() => Points >= PointsNeeded;

            public void Finish() => Points = PointsNeeded;
        }

        [System.Serializable]
        public class SavedResearchController
        {
            private readonly List<SavedResearchItem> researchProgress;
            private readonly ResearchItem currentResearch;

            /// <summary>
            /// Flattens all groups so every item is saved, whichever kind it belongs to.
            /// </summary>
            public SavedResearchController(ResearchController researchController)
            {
                researchProgress = researchController.ResearchProgress.SelectMany(item => item.AsEnumerable())
                    .Select(item => new SavedResearchItem(item)).ToList();
                currentResearch = researchController.CurrentResearch;
            }

            public void Load(ResearchController researchController)
            {
                researchController.ResearchProgress = researchProgress.Select(item => item.Load())
                    .ToLookup(item => item.Research);
                // The restored current item is the one of the same id just rebuilt, so further
                // advances on it change the lookup.
                researchController.CurrentResearch = researchController.ResearchProgress.SelectMany(item => item)
                    .FirstOrDefault(item => item.Id == currentResearch?.Id);
            }
        }

        [System.Serializable]
        public class SavedResearchItem
        {
            private readonly string id;
            private readonly int points;
            private readonly int pointsNeeded;

            [System.NonSerialized]
            private readonly ResearchItem original;

            public SavedResearchItem(ResearchItem researchItem)
            {
                id = researchItem.Id;
                points = researchItem.Points;
                pointsNeeded = researchItem.PointsNeeded;
                original = researchItem;
            }

            /// <summary>
            /// Rebuilds an item from the catalogue entry with the same id; an item saved as
            /// finished keeps its saved requirement so it stays finished, while unfinished ones
            /// take the catalogue's requirement, e.g. 2 of 4 points loads as 2 of the catalogue's
            /// current figure.
            /// </summary>
            public ResearchItem Load()
            {
                var originalItem = ResearchIndex[id];
                var pointsNeeded = points == this.pointsNeeded ? this.pointsNeeded : originalItem.PointsNeeded;
                return new ResearchItem(
                    id,
                    originalItem.Research,
                    originalItem.Title,
                    originalItem.Description,
                    pointsNeeded,
                    originalItem.Value
                ) {Points = points};
            }
        }

        /// <summary>
        /// Values in force before any tier of a kind is finished.
        /// </summary>
        private readonly Dictionary<Research, int> InitialValue = new Dictionary<Research, int>
        {
            {Research.StationCount, 4},
            {Research.TrackSpeed, 30},
        };

        public Image ButtonImage;
        public Colors Colors;
        private Blinker buttonBlinker;

        public ILookupResearch ResearchProgress;

        public ResearchItem CurrentResearch { get; private set; }

        private void Awake()
        {
            // Fresh items, so progress made here does not change the catalogue of later games.
            ResearchProgress = ResearchCatalog.SelectMany(items => items)
                .Select(item => new ResearchItem(item.Id, item.Research, item.Title, item.Description, item.PointsNeeded, item.Value))
                .ToLookup(item => item.Research);
            buttonBlinker = ButtonImage.gameObject.AddComponent<Blinker>();
            buttonBlinker.Colorable = new ColorableImage(ButtonImage, Colors);
        }

        private void Update()
        {
            if (CurrentResearch == null && buttonBlinker)
            {
                buttonBlinker.EnsureBlinking();
            }
            else
            {
                buttonBlinker.EnsureNotBlinking();
            }
        }

        public void Advance()
        {
            CurrentResearch?.Advance();

            CheckCompletion();
        }

        /// <summary>
        /// Single throws when a kind has more than one item, so this fits only single-item kinds
        /// such as routing or shunting.
        /// </summary>
        public bool HasResearched(Research research)
        {
            var item = ResearchProgress[research].Single();
            return item.IsFinished();
        }

        /// <summary>
        /// Takes the last finished tier, which is the highest because tiers are kept in definition
        /// order; with sc1 finished and sc2 not, this gives 7, and with none finished it gives the
        /// initial 4.
        /// </summary>
        public int ResearchedValue(Research research)
        {
            var item = ResearchProgress[research].LastOrDefault(researchItem => researchItem.IsFinished());
            if (item == null)
            {
                return InitialValue[research];
            }

            return item.Value.Value;
        }

        /// <summary>
        /// Picks the lowest unfinished tier; First throws when every tier of the kind is finished.
        /// </summary>
        public void StartResearch(Research research)
        {
            CurrentResearch = ResearchProgress[research].First(item => !item.IsFinished());
        }

        /// <summary>
        /// A single-item kind is always available; otherwise only the lowest unfinished tier is, or
        /// the last tier once all are done, so with ts1 finished only ts2 qualifies.
        /// </summary>
        public bool IsAvailable(ResearchItem item)
        {
            if (ResearchProgress[item.Research].Count() == 1)
            {
                return true;
            }

            var previousItem = GetNotResearchedItem(item.Research);

            return (previousItem == null && ResearchProgress[item.Research].Last() == item) || previousItem == item;
        }

        /// <summary>
        /// Finishes the lowest unfinished tier rather than the current item, then raises completion
        /// only if that tier was the current one.
        /// </summary>
        public void CompleteResearch(Research research)
        {
            var item = GetNotResearchedItem(research);
            item?.Finish();

            CheckCompletion();
        }

        private ResearchItem GetNotResearchedItem(Research research)
        {
            return ResearchProgress[research].FirstOrDefault(researchItem => !researchItem.IsFinished());
        }

        private void CheckCompletion()
        {
            if (CurrentResearch == null || !CurrentResearch.IsFinished())
            {
                return;
            }

            EventManager.TriggerEvent("ResearchComplete", new object[] {CurrentResearch.Research});
            CurrentResearch = null;
        }

        /// <summary>
        /// Order inside each kind sets tier order, since lookups keep source order within a group.
        /// </summary>
        private static readonly List<ResearchItem> ResearchDefinitions = new List<ResearchItem>
        {
            new ResearchItem("ar", Research.AutomaticRouting, "Automatic Routing",
                "Upgrade semaphores & switches to use automated train routing.", 5),
            new ResearchItem("sc1", Research.StationCount, "Control Room – 7 stations",
                "Upgrade control room to operate up to 7 stations.", 4, 7),
            new ResearchItem("sc2", Research.StationCount, "Control Room – 12 stations",
                "Upgrade control room to operate up to 12 stations.", 10, 12),
            new ResearchItem("sc3", Research.StationCount, "Control Room – 20 stations",
                "Upgrade control room to operate up to 20 stations.", 20, 20),
            new ResearchItem("sh", Research.Shunting, "Shunting",
                "Build shunting semaphores", 5),
            new ResearchItem("ts1", Research.TrackSpeed, "Track speed upgrade - 70 kmph",
                "Upgrade tracks to allow speeds up to 70 kmph.", 4, 70),
            new ResearchItem("ts2", Research.TrackSpeed, "Track speed upgrade - 120 kmph",
                "Upgrade tracks to allow speeds up to 120 kmph.", 10, 120),
            new ResearchItem("ts3", Research.TrackSpeed, "Track speed upgrade - 200 kmph",
                "Upgrade tracks to allow speeds up to 200 kmph.", 20, 200),
        };

        private static readonly ILookupResearch ResearchCatalog = ResearchDefinitions.ToLookup(item => item.Research);

        private static readonly Dictionary<string, ResearchItem> ResearchIndex =
            ResearchDefinitions.ToDictionary(item => item.Id);
    }
}
