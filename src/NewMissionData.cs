/*
 * A mission goal that was reached and whose reward the mission window has not shown yet.
 */
using System;

namespace Missions
{
    [Serializable]
    public class NewMissionData
    {
        // Mission ID.
        public int Index;
        // Goal of that mission, 0 to 2.
        public int Mission;
    }
}
