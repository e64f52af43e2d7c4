using System;
using System.Collections.Generic;

public partial class RMScript
{
    private int m_CurrentWaveIndex = 1001;

    //--------------------------------------
    // Wave Functions
    //--------------------------------------

    // At nStartTime nUnitCount units of strUnit land at a spawn location and attack a target
    // location, then as many again nRepeatCount - 1 more times, nRepeatDelay seconds apart. Each
    // wave has its own army; successive waves take the locations of each list in turn.
    private void UtilsWA_SpawnWave(float nStartTime, int playerID, String strUnit, int nUnitCount, int nRepeatCount, float nRepeatDelay, List<String> targetLocs, List<String> spawnLocs)
    {
        String strWaveVarPrefix = "UtilsWA_WAVE_" + m_CurrentWaveIndex;
        String strLastForce = "true";
        String strTargetLoc = targetLocs[m_CurrentWaveIndex % targetLocs.Count];
        String strSpawnLoc = spawnLocs[m_CurrentWaveIndex % spawnLocs.Count];

        int mWaveArmy = CreateArmy(playerID, strWaveVarPrefix + "_ARMY");

        for (int i = 0; i < nRepeatCount; i++)
        {
            CreateTrigger(strWaveVarPrefix + "_TRIGGER_" + (i + 1), true, false);
            TriggerCondition_Timer(nStartTime + i * nRepeatDelay);
            TriggerEffect_ArmyDeploy(playerID, mWaveArmy, strUnit, strSpawnLoc, nUnitCount, strLastForce);
            TriggerEffect_ArmyMove(playerID, mWaveArmy, strTargetLoc, strLastForce);
        }

        m_CurrentWaveIndex = m_CurrentWaveIndex + 1;
    }
}
