/*
 * Level kinds numbered from one: CURRENT_AREA is 2, OTHER_NONSEQUENTIAL is 5.
 */
using UnityEngine;

namespace ChartboostSDK
{
    public enum CBLevelType
    {
        HIGHEST_LEVEL_REACHED = 1,
        CURRENT_AREA,
        CHARACTER_LEVEL,
        OTHER_SEQUENTIAL,
        OTHER_NONSEQUENTIAL
    }
}
