/*
 * Holds a static death count that lasts across scene loads until reset.
 */
using UnityEngine;

public static class GameStats
{
    public static int muertes = 0;

    public static void ResetMuertes()
    {
        muertes = 0;
    }
}
