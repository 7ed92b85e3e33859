using System;

namespace TalnoNo
{
    /// <summary>
    /// A mission on a city map: the city (World), its people, the planning and action phases,
    /// day and night, the control bar, the victory conditions and the way back to the campaign.
    /// The members the other classes use are declared here; the mission itself is written by
    /// the missions issue.
    /// </summary>
    public class CityScape : Screen
    {
        public enum CityScapeState
        {
            planning,
            action,
            viewingMap
        }

        public enum VictoryState
        {
            allZombiesGone,
            insufficientRescued,
            scorchedEarthFail,
            scorchedEarthVictory,
            vip
        }

        private GeoScape ownerGeoscape;
        private int territoryIndex;
        private int maxPopulation;
        private int maxScientists;
        private int peopleRescued;
        private float levelTimer;

        public World gameworld;
        public MissionType missiontype;
        public CityScapeState cityState = CityScapeState.planning;
        public bool levelIsDone;
        public GameMessageManager gamemessagemanager;
        public FilterWindow filterwindow;

        public CityScape(GeoScape geoscape, int territoryIndex, MissionType missionType, int seed, int rescueThreshold)
        {
            throw new NotImplementedException();
        }

        public GeoScape OwnerGeoscape { get { return ownerGeoscape; } }
        public int TerritoryIndex { get { return territoryIndex; } }
        public int MaxPopulation { get { return maxPopulation; } }
        public int MaxScientists { get { return maxScientists; } }
        public int PeopleRescued { get { return peopleRescued; } }
        public float LevelTimer { get { return levelTimer; } }

        public void DoLog(bool victory, float completionTime, Medal medal)
        {
            throw new NotImplementedException();
        }

        public void DeselectAllUnits()
        {
            throw new NotImplementedException();
        }

        public void OnClickAfteractionReport()
        {
            throw new NotImplementedException();
        }

        public void ReturnToGeoscape()
        {
            throw new NotImplementedException();
        }

        public void RestartMap()
        {
            throw new NotImplementedException();
        }

        public void DrawLines(float elapsedTime)
        {
            throw new NotImplementedException();
        }

        public void Draw3D(float elapsedTime)
        {
            throw new NotImplementedException();
        }
    }
}
