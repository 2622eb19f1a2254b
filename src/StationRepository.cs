/*
 * Keeps stations in two dictionaries, one by name and one by LevelChar, which SetStations and
 * AddStation fill together; both lookups throw KeyNotFoundException for unknown keys.
 */
using System.Collections.Generic;
using System.Linq;
using Game.Railroad;
using UnityEngine;

namespace Game
{
	public class StationRepository
	{
		private Dictionary<string, Station> stations = new Dictionary<string, Station>();
		private Dictionary<char, Station> stationsByRef = new Dictionary<char, Station>();

		public void SetStations(Dictionary<string, Station> stations)
		{
			this.stations = new Dictionary<string, Station>(stations);
			// ToDictionary throws if two stations share a LevelChar.
			stationsByRef = this.stations.Values.ToDictionary(station => station.LevelChar);
		}
		
		public void AddStation(Station station)
		{
			this.stations.Add(station.Name, station);
			stationsByRef.Add(station.LevelChar, station);
		}

		public Station GetStationByName(string name)
		{
			return this.stations[name];
		}

		public Station GetStationByRef(char levelChar)
		{
			return stationsByRef[levelChar];
		}

		public void Clear()
		{
			// Destroys the station objects as well as forgetting them.
			stations.ForEach(station => Object.Destroy(station.Value));
			stations.Clear();
			stationsByRef.Clear();
		}

		[DebugMethod]
		public Station GetFirst()
		{
			return stations.First().Value;
		}

		/// <summary>
		/// Returns the live dictionary, not a copy, so changes made through it leave stationsByRef
		/// untouched.
		/// </summary>
		public Dictionary<string, Station> GetStationMap()
		{
			return stations;
		}

		public IEnumerable<Station> GetStations()
		{
			return stations.Values;
		}
		
		public int GetStationsCount()
		{
			return stations.Count;
		}
	}
}
