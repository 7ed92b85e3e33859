/*
 * Lists the kinds of metrics events and the interface each event implements: type, time, position,
 * and saving to and loading from one text line.
 */
using Microsoft.Xna.Framework;

namespace Logic.Metrics
{
    public enum MetricsEventType
    {
        StartGame,
        EnemyKilled,
        PlayerKilled,
        AreaCovered,
        FinishGame
    }

    public interface IMetricsEvent
    {
        MetricsEventType Type { get; }
        float Time { get; }
        Vector2 Pos { get; }

        string SaveToString();
        bool LoadFromString(string line);
    }
}
