/*
 * Lets callers restart an obstacle's phase, read its tag and assign its spawn settings.
 */
using UnityEngine;

interface IGameObstacle
{
    void phaseStart(bool initial = false);
    string getObstacleTag();
    void setClassInfo(SpawnObjectElement info);
}
