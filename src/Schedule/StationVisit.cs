/*
 * Describes one stop or pass of a train at a station. A nested save form stores the station and
 * the track by name, and on load it rebuilds the visit through the game's station and node
 * repositories.
 */
using System;
using Game.Railroad;

namespace Game.Schedule
{
    /// <summary>
    /// A train's stay at a station: arrival, departure, platform track and direction.
    /// </summary>
    public class StationVisit
    {
        public readonly TimeSpan Arrival;
        public readonly TimeSpan Departure;
        public readonly Station Station;
        public readonly Track Track;
        public readonly bool Stops;
        public readonly RailroadDirection Direction;

        public StationVisit(TimeSpan arrival, TimeSpan departure, Station station, Track track, bool stops,
            RailroadDirection direction)
        {
            Arrival = arrival;
            Departure = departure;
            Station = station;
            Track = track;
            Stops = stops;
            Direction = direction;
        }

        /// <summary>
        /// True when the train is at the station at some time between from and to.
        /// </summary>
        public bool Matches(Station station, TimeSpan from, TimeSpan to)
        {
            // An overlap test that includes both ends. With from 08:01 and to 08:30, a visit from
            // 08:00 to 08:01 still matches, because its departure equals from.
            return Station == station && Arrival <= to && Departure >= from;
        }

        [Serializable]
        public class SavedStationVisit
        {
            private readonly TimeSpan arrival;
            private readonly TimeSpan departure;
            private readonly string station;
            private readonly string track;
            private readonly bool stops;
            private readonly RailroadDirection direction;

            /// <summary>
            /// Both the station and the track must be non-null, because their names are read here.
            /// </summary>
            public SavedStationVisit(StationVisit stationVisit)
            {
                arrival = stationVisit.Arrival;
                departure = stationVisit.Departure;
                station = stationVisit.Station.Name;
                track = stationVisit.Track.Name;
                stops = stationVisit.Stops;
                direction = stationVisit.Direction;
            }

            /// <summary>
            /// The named station and track must already be in the repositories when this runs. The
            /// node is cast to Track, so a node of another type throws InvalidCastException.
            /// </summary>
            public StationVisit Load()
            {
                return new StationVisit(arrival, departure, GameController.StationRepository.GetStationByName(station),
                    (Track) GameController.NodeRepository.GetNodeByName(track), stops, direction);
            }
        }
    }
}
