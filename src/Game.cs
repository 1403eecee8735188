/*
 * Plain data holder for one run's coins, score, life and chosen map.
 */
using System.Xml.Serialization;

public class Game
{
    public int coins;

    public int scores;

    public int life;

    public Map currentMap;
}
