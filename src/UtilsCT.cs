using System;

public partial class RMScript
{
    //--------------------------------------
    // Unit Change Functions
    //--------------------------------------

    // The unit gets nAmount hitpoints, then nPercent (a fraction) more.
    private void UtilsCT_ModifyUnitHealth(int playerID, String strUnit, float nAmount, float nPercent)
    {
        ModifyProtoUnit(playerID, strUnit, "Hitpoints", nAmount);
        ModifyProtoUnit(playerID, strUnit, "HitpointsPercent", nPercent);
    }

    private void UtilsCT_ModifyUnitMeleeDPS(int playerID, String strUnit, float nAge1, float nAge2, float nAge3, float nAge4)
    {
        UtilsCT_ModifyUnitDPS(playerID, strUnit, "MeleeDPSPercent", nAge1, nAge2, nAge3, nAge4);
    }

    private void UtilsCT_ModifyUnitRangedDPS(int playerID, String strUnit, float nAge1, float nAge2, float nAge3, float nAge4)
    {
        UtilsCT_ModifyUnitDPS(playerID, strUnit, "RangedDPSPercent", nAge1, nAge2, nAge3, nAge4);
    }

    // The damage changes by a fraction in each age, one change per age.
    private void UtilsCT_ModifyUnitDPS(int playerID, String strUnit, String strStat, params float[] nAges)
    {
        for (int i = 0; i < nAges.Length; i++)
        {
            ModifyProtoUnit(playerID, strUnit, strStat + "Age" + (i + 1), nAges[i]);
        }
    }

    //--------------------------------------
    // Recruit Building Functions
    //--------------------------------------

    // Places strBuilding for nOwnerID at the location (fractions). When playerID's hero comes within
    // 15 meters the building goes over to playerID and starts training one strTrainUnit every
    // nTrainInterval seconds while playerID has fewer than nMaxUnits of them. Returns the check
    // trigger's id.
    private int UtilsCT_CreateRecruitBuildingAndTriggers(String strName, int playerID, short nOwnerID, String strHero, float locX, float locZ, String strBuilding, String strTrainUnit, float nTrainInterval, int nMaxUnits)
    {
        String strVarPrefix = "UtilsCT_" + strName + "_" + m_CurrentCTTriggerIndex;
        String strLastForce = "true";
        String strBuildingLoc = GetTriggerLocationString(XFractionToMeters(locX), ZFractionToMeters(locZ));

        ObjectDef mBuilding = new ObjectDef(strVarPrefix + "_BUILDING");
        mBuilding.AddItem(strBuilding);
        mBuilding.PlaceAtLoc(nOwnerID, locX, locZ, 1);

        int mBuildingArmy = CreateArmy(nOwnerID, strVarPrefix + "_ARMY_BUILDING");
        AddUnitsToArmy(nOwnerID, mBuildingArmy, mBuilding.mID);
        int mTrainArmy = CreateArmy(playerID, strVarPrefix + "_ARMY_TRAIN");

        int mTriggerTrain = CreateTrigger(strVarPrefix + "_TRIGGER_TRAIN", false, false, true);
        TriggerCondition_Timer(nTrainInterval);
        TriggerCondition_PlayerUnitCount(playerID, strTrainUnit, "<", nMaxUnits);
        TriggerEffect_ArmyDeploy(playerID, mTrainArmy, strTrainUnit, strBuildingLoc, 1, strLastForce);

        int mTriggerCheck = CreateTrigger(strVarPrefix + "_TRIGGER_CHECK", true, false);
        TriggerCondition_UnitDistanceToPoint(playerID, strHero, strBuildingLoc, "<", 15.0f);
        TriggerEffect_ArmyConvert(nOwnerID, mBuildingArmy, playerID);
        TriggerEffect_FireEvent(mTriggerTrain);

        m_CurrentCTTriggerIndex = m_CurrentCTTriggerIndex + 1;
        return (mTriggerCheck);
    }
}
