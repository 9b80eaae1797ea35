/*
 * Builds Arena records from JSON objects and appends every one it builds to the shared static
 * arenaList. Each key is read only when present, so a missing key leaves that field at its default
 * of 0 or null.
 */
using System.Collections.Generic;
using Boomlagoon.JSON;
public class Arena
{
    public static List<Arena> arenaList = new List<Arena>();
    public static Arena GetArena(JSONObject obj)
    {
        Arena arena = new Arena();
        if (obj.ContainsKey("userId"))
        {
            // Convert.ToInt32 on the double from GetNumber rounds to the nearest integer, with
            // halves going to the even neighbour, so 2.5 becomes 2 and 3.5 becomes 4.
            arena.userId = System.Convert.ToInt32(obj.GetNumber("userId"));
        }
        if (obj.ContainsKey("userName"))
        {
            arena.userName = obj.GetString("userName");
        }
        if (obj.ContainsKey("userLv"))
        {
            arena.userLv = System.Convert.ToInt32(obj.GetNumber("userLv"));
        }
        if (obj.ContainsKey("rank"))
        {
            arena.rank = System.Convert.ToInt32(obj.GetNumber("rank"));
        }
        if (obj.ContainsKey("challengeTime"))
        {
            arena.challengeTime = System.Convert.ToInt32(obj.GetNumber("challengeTime"));
        }
        // There is no duplicate check: parsing the same object twice adds two entries.
        arenaList.Add(arena);
        return arena;
    }

    public int userId;
    public string userName;
    public int userLv;
    public int rank;
    public int challengeTime;
}
