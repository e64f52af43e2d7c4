using System;

public partial class RMScript
{
    //--------------------------------------
    // Game Term Functions
    //--------------------------------------

    // One tier for every _gtLevelsPerTier levels above the starting level, the level held between
    // the starting and the max level.
    private void UtilsGT_PreInit()
    {
        int nPlayerLevel = VariableGet("playerLevel", _gtStartingPlayerLevel);
        nPlayerLevel = Math.Min(Math.Max(nPlayerLevel, _gtStartingPlayerLevel), _gtMaxPlayerLevel);
        VariableSet(_gtPlayerTier, (nPlayerLevel - _gtStartingPlayerLevel) / _gtLevelsPerTier);
    }

    private void UtilsGT_Init()
    {
        int nTier = VariableGet(_gtPlayerTier, 0);
        VariableSet("GT_NuggetHp", _gtNuggetHp[nTier]);
        VariableSet("GT_NuggetMeleeDps", _gtNuggetMeleeDps[nTier]);
        VariableSet("GT_NuggetRangedDps", _gtNuggetRangedDps[nTier]);
    }
}
