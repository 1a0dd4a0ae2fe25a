/*
 * Enums for markers: the icon kinds, whose values 0 to 18 also index the icon image list, and a
 * byte-sized visit state.
 */
using System.Windows.Forms;

namespace OblivionMap
{
    public enum MarkerIconType:int
    {
        Bandit = 0,
        Cave = 1,
        CityGate = 2,
        DoomStone = 3,
        Door = 4,
        Fort = 5,
        Nirnroot = 6,	
        Obelisk = 7,
        OblivionGate = 8,
        POI = 9,
        Unknown = 10,
        UserMark = 11,
        Ruins = 12,
        RuneStone = 13,
        Shrine = 14,
        Tavern = 15,
        Village = 16,
        WayShrine = 17,
        Well = 18,
    }

    public enum MarkerActiveType : byte
    {
        Unvisited = 0,
        Visited = 1,
        Active = 2
    }
}
