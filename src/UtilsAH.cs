using System;

public partial class RMScript
{
    //--------------------------------------
    // Area Helper Functions
    //--------------------------------------

    // The trigger location string of the middle of the scenario area; null when there is no such
    // area.
    private String UtilsAH_ConvertAreaToTriggerString(String strAreaName)
    {
        Area mArea = FindArea(strAreaName);
        if (mArea == null)
        {
            return (null);
        }

        return (GetTriggerLocationString(mArea.CenterX, mArea.CenterZ));
    }

    // Places the grouping for the player at the position in meters, in the player grouping class.
    private void UtilsAH_AddGrouping(int playerID, String strGrouping, float nPosX, float nPosZ, String strVarPrefix, int nIndex, bool bRotate)
    {
        ObjectDef mGrouping = new ObjectDef(strVarPrefix + nIndex + "_GROUPING");
        mGrouping.AddItem(strGrouping);
        mGrouping.AddToClass(playerGroupingClass);
        mGrouping.SetRandomRotation(bRotate);
        mGrouping.PlaceAtLoc(playerID, XMetersToFraction(nPosX), ZMetersToFraction(nPosZ), 1);
    }
}
