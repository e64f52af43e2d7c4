// Stand-in for the game engine's map-script API, so that the map script builds and runs here. It keeps
// what a script asks for (scenario, units, armies, unit changes, triggers, named values) and reports it;
// it does not run the game.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

public class TerrainData
{
}

public class AnimalCollective
{
}

public enum TerrainPickerRegionType
{
}

public class Class
{
    public String Name;
    public List<float[]> Positions = new List<float[]>();

    public Class(String name)
    {
        Name = name;
    }
}

// A named rectangle of the scenario, in meters.
public class Area
{
    public String Name;
    public float MinX, MinZ, MaxX, MaxZ;

    public float CenterX { get { return ((MinX + MaxX) / 2.0f); } }
    public float CenterZ { get { return ((MinZ + MaxZ) / 2.0f); } }
}

public abstract class Constraint
{
    public String Name;

    public abstract bool Allows(float x, float z);
}

public class EdgeDistanceConstraint : Constraint
{
    Area mArea;
    float mDistance;

    public EdgeDistanceConstraint(String name, Area area, float distance)
    {
        Name = name;
        mArea = area;
        mDistance = distance;
    }

    public override bool Allows(float x, float z)
    {
        return ((x >= mArea.MinX + mDistance) && (x <= mArea.MaxX - mDistance) && (z >= mArea.MinZ + mDistance) && (z <= mArea.MaxZ - mDistance));
    }
}

public class ClassDistanceConstraint : Constraint
{
    Class mClass;
    float mDistance;

    public ClassDistanceConstraint(String name, Class cls, float distance)
    {
        Name = name;
        mClass = cls;
        mDistance = distance;
    }

    public override bool Allows(float x, float z)
    {
        return (mClass.Positions.All(p => RandomMap.Distance(p[0], p[1], x, z) >= mDistance));
    }
}

public class ObjectDef
{
    static int sLastID = 0;

    public int mID;
    public String Name;
    List<String> mItems = new List<String>();
    List<Class> mClasses = new List<Class>();
    List<Constraint> mConstraints = new List<Constraint>();
    float mMinDistance = 0.0f;
    float mMaxDistance = 0.0f;
    bool mRandomRotation = false;
    Dictionary<int, int> mUnitOfPlayer = new Dictionary<int, int>();

    public ObjectDef(String name)
    {
        Name = name;
        mID = ++sLastID;
    }

    public void AddItem(String unit) { mItems.Add(unit); }
    public void AddToClass(Class cls) { mClasses.Add(cls); }
    public void AddConstraint(Constraint constraint) { mConstraints.Add(constraint); }
    public void SetMinDistance(float distance) { mMinDistance = distance; }
    public void SetMaxDistance(float distance) { mMaxDistance = distance; }
    public void SetRandomRotation(bool rotate) { mRandomRotation = rotate; }

    public void PlaceInArea(int playerID, Area area, int count)
    {
        Place(playerID, area.CenterX, area.CenterZ, area.MinX, area.MinZ, area.MaxX, area.MaxZ, 0.0f, float.MaxValue, count);
    }

    // The location is in fractions of the map.
    public void PlaceAtLoc(int playerID, float fractionX, float fractionZ, int count)
    {
        float x = RandomMap.Current.XFractionToMeters(fractionX);
        float z = RandomMap.Current.ZFractionToMeters(fractionZ);
        Place(playerID, x, z, x - mMaxDistance, z - mMaxDistance, x + mMaxDistance, z + mMaxDistance, mMinDistance, mMaxDistance, count);
    }

    // Tries the points of the box one meter apart that lie from minDist to maxDist around the
    // centre, nearest first, and places each item on the first point that every constraint allows.
    void Place(int playerID, float cx, float cz, float minX, float minZ, float maxX, float maxZ, float minDist, float maxDist, int count)
    {
        List<float[]> points = new List<float[]>();
        for (float x = cx - (float)Math.Floor(cx - minX); x <= maxX; x++)
        {
            for (float z = cz - (float)Math.Floor(cz - minZ); z <= maxZ; z++)
            {
                float d = RandomMap.Distance(cx, cz, x, z);
                if ((d >= minDist) && (d <= maxDist))
                {
                    points.Add(new float[] { x, z });
                }
            }
        }
        points = points.OrderBy(p => RandomMap.Distance(cx, cz, p[0], p[1])).ToList();

        for (int i = 0; i < count; i++)
        {
            float[] point = points.FirstOrDefault(p => mConstraints.All(c => c.Allows(p[0], p[1])));
            if (point == null)
            {
                return;
            }
            foreach (String item in mItems)
            {
                mUnitOfPlayer[playerID] = RandomMap.Current.AddUnit(playerID, item, point[0], point[1], mID, mRandomRotation);
            }
            foreach (Class cls in mClasses)
            {
                cls.Positions.Add(point);
            }
        }
    }

    public int GetUnitPlacedOfPlayer(int playerID)
    {
        int unitID;
        return (mUnitOfPlayer.TryGetValue(playerID, out unitID) ? unitID : -1);
    }
}

public class Unit
{
    public int Player, DefID;
    public String Name;
    public float X, Z;
    public bool Rotated;
}

public class Army
{
    public String Name;
    public int Player;
    public List<int> Units = new List<int>();
}

public class Trigger
{
    public String Name;
    public bool Active, RunImmediately, Loop;
    public int Priority;
    public List<String> Conditions = new List<String>();
    public List<String> Effects = new List<String>();
}

public abstract class RandomMap
{
    // The map being built; ObjectDef places its units here.
    public static RandomMap Current;

    public String StatusText = "";
    public String Terrain;
    public bool SkipBeautify;
    public float SizeX, SizeZ;
    public Dictionary<String, object> Variables = new Dictionary<String, object>();
    public Dictionary<String, Area> Areas = new Dictionary<String, Area>();
    public List<Unit> Units = new List<Unit>();
    public List<Army> Armies = new List<Army>();
    public List<String> UnitChanges = new List<String>();
    public List<Trigger> Triggers = new List<Trigger>();
    List<Unit> mScenarioUnits = new List<Unit>();
    int mCurrentTrigger = -1;

    protected RandomMap()
    {
        Current = this;
    }

    public abstract void Main();

    public static float Distance(float x1, float z1, float x2, float z2)
    {
        return ((float)Math.Sqrt((x1 - x2) * (x1 - x2) + (z1 - z2) * (z1 - z2)));
    }

    static String Text(object value)
    {
        return (Convert.ToString(value, CultureInfo.InvariantCulture));
    }

    // A named value is kept as it was set; the host's values arrive as text and are converted here.
    public T VariableGet<T>(String name, T defaultValue)
    {
        object value;
        if (!Variables.TryGetValue(name, out value))
        {
            return (defaultValue);
        }
        return ((T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture));
    }

    public void VariableSet(String name, object value) { Variables[name] = value; }
    public void SetStatusText(String text, float duration) { StatusText = text; }
    public void GetTerrain(String name) { Terrain = name; }
    public void SetSkipBeautify(bool skip) { SkipBeautify = skip; }

    // Lines of the scenario: "size X Z", "area NAME MINX MINZ MAXX MAXZ", "unit PLAYER UNIT X Z".
    public void InitializeFromScenario(String file)
    {
        foreach (String line in File.ReadAllLines(file))
        {
            String[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            float[] numbers = words.Skip(1).Select(s => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0.0f).ToArray();
            if (words[0] == "size")
            {
                SizeX = numbers[0];
                SizeZ = numbers[1];
            }
            else if (words[0] == "area")
            {
                Areas[words[1]] = new Area { Name = words[1], MinX = numbers[1], MinZ = numbers[2], MaxX = numbers[3], MaxZ = numbers[4] };
            }
            else if (words[0] == "unit")
            {
                mScenarioUnits.Add(new Unit { Player = (int)numbers[0], Name = words[2], X = numbers[2], Z = numbers[3] });
            }
        }
    }

    public void PlaceExternalObjects(Class cls)
    {
        foreach (Unit unit in mScenarioUnits)
        {
            AddUnit(unit.Player, unit.Name, unit.X, unit.Z, -1, false);
            cls.Positions.Add(new float[] { unit.X, unit.Z });
        }
    }

    public int AddUnit(int playerID, String name, float x, float z, int defID, bool rotated)
    {
        Units.Add(new Unit { Player = playerID, Name = name, X = x, Z = z, DefID = defID, Rotated = rotated });
        return (Units.Count - 1);
    }

    public Area FindArea(String name)
    {
        Area area;
        return (Areas.TryGetValue(name, out area) ? area : null);
    }

    public float XMetersToFraction(float meters) { return (meters / SizeX); }
    public float ZMetersToFraction(float meters) { return (meters / SizeZ); }
    public float XFractionToMeters(float fraction) { return (fraction * SizeX); }
    public float ZFractionToMeters(float fraction) { return (fraction * SizeZ); }

    public void GetUnitPosition(int unitID, out float x, out float z)
    {
        bool bFound = (unitID >= 0) && (unitID < Units.Count);
        x = bFound ? Units[unitID].X : 0.0f;
        z = bFound ? Units[unitID].Z : 0.0f;
    }

    public String GetTriggerLocationString(float x, float z)
    {
        return (Text((float)Math.Round(x, 2)) + "," + Text((float)Math.Round(z, 2)));
    }

    public int CreateArmy(int playerID, String name)
    {
        Armies.Add(new Army { Name = name, Player = playerID });
        return (Armies.Count - 1);
    }

    public void AddUnitsToArmy(int playerID, int armyID, int objectDefID)
    {
        Armies[armyID].Units.AddRange(Enumerable.Range(0, Units.Count).Where(i => Units[i].DefID == objectDefID));
    }

    public void ModifyProtoUnit(int playerID, String unit, String stat, float value)
    {
        UnitChanges.Add("player " + playerID + " " + unit + " " + stat + " " + Text(value));
    }

    //--------------------------------------
    // Triggers
    //--------------------------------------

    public int CreateTrigger(String name, bool active, bool runImmediately, bool loop = false)
    {
        Triggers.Add(new Trigger { Name = name, Active = active, RunImmediately = runImmediately, Loop = loop });
        mCurrentTrigger = Triggers.Count - 1;
        return (mCurrentTrigger);
    }

    public void SwitchToTrigger(int triggerID) { mCurrentTrigger = triggerID; }
    public void SetTriggerActive(bool active) { Triggers[mCurrentTrigger].Active = active; }
    public void SetTriggerPriority(int priority) { Triggers[mCurrentTrigger].Priority = priority; }

    String TriggerName(int triggerID) { return ((triggerID >= 0) ? Triggers[triggerID].Name : "none"); }
    String ArmyName(int armyID) { return ((armyID >= 0) ? Armies[armyID].Name : "none"); }

    static String Call(String name, params object[] args)
    {
        return (name + "(" + String.Join(", ", args.Select(Text)) + ")");
    }

    /// <summary>
    /// Conditions and effects are only appended as call text to the current trigger's lists, and
    /// nothing in the stub evaluates them. In the game a trigger runs its effects once its
    /// conditions hold.
    /// </summary>
    void Condition(String name, params object[] args) { Triggers[mCurrentTrigger].Conditions.Add(Call(name, args)); }
    void Effect(String name, params object[] args) { Triggers[mCurrentTrigger].Effects.Add(Call(name, args)); }

    public void TriggerCondition_Timer(float seconds) { Condition("Timer", seconds); }
    public void TriggerCondition_ArmyDistanceToPoint(int playerID, int armyID, String loc, String op, float distance) { Condition("ArmyDistanceToPoint", playerID, ArmyName(armyID), loc, op, distance); }
    public void TriggerCondition_PlayerUnitCount(int playerID, String unit, String op, int count) { Condition("PlayerUnitCount", playerID, unit, op, count); }
    public void TriggerCondition_QuestVarCheck(String name, String op, int value) { Condition("QuestVarCheck", name, op, value); }
    public void TriggerCondition_PlayerPopulation(int playerID, String op, int count) { Condition("PlayerPopulation", playerID, op, count); }
    public void TriggerCondition_UnitDistanceToPoint(int playerID, String unit, String loc, String op, float distance) { Condition("UnitDistanceToPoint", playerID, unit, loc, op, distance); }

    public void TriggerEffect_ArmyMove(int playerID, int armyID, String loc, String force, int loopTriggerID = -1) { Effect("ArmyMove", playerID, ArmyName(armyID), loc, force, TriggerName(loopTriggerID)); }
    public void TriggerEffect_ArmyDeploy(int playerID, int armyID, String unit, String loc, int count, String force) { Effect("ArmyDeploy", playerID, ArmyName(armyID), unit, loc, count, force); }
    public void TriggerEffect_ArmyConvert(int playerID, int armyID, int newPlayerID) { Effect("ArmyConvert", playerID, ArmyName(armyID), newPlayerID); }
    public void TriggerEffect_FireEvent(int triggerID) { Effect("FireEvent", TriggerName(triggerID)); }
    public void TriggerEffect_QuestObjectiveFail(int questID, String objective) { Effect("QuestObjectiveFail", questID, objective); }

    public override String ToString()
    {
        StringBuilder report = new StringBuilder();
        report.AppendLine("Status: " + StatusText);
        report.AppendLine("Terrain: " + Terrain);
        report.AppendLine("Values: " + String.Join(", ", Variables.Select(v => v.Key + "=" + Text(v.Value))));
        report.AppendLine("Units:");
        for (int i = 0; i < Units.Count; i++)
        {
            Unit u = Units[i];
            report.AppendLine("  " + i + ": player " + u.Player + " " + u.Name + " at " + GetTriggerLocationString(u.X, u.Z) + (u.Rotated ? ", rotated" : ""));
        }
        report.AppendLine("Armies:");
        foreach (Army a in Armies)
        {
            report.AppendLine("  " + a.Name + ": player " + a.Player + ", units [" + String.Join(", ", a.Units) + "]");
        }
        report.AppendLine("Unit changes:");
        UnitChanges.ForEach(c => report.AppendLine("  " + c));
        report.AppendLine("Triggers:");
        for (int i = 0; i < Triggers.Count; i++)
        {
            Trigger t = Triggers[i];
            report.AppendLine("  " + i + ": " + t.Name + (t.Active ? " active" : " off") + (t.RunImmediately ? ", run immediately" : "") + (t.Loop ? ", loop" : "") + ", priority " + t.Priority);
            t.Conditions.ForEach(c => report.AppendLine("      if " + c));
            t.Effects.ForEach(e => report.AppendLine("      do " + e));
        }
        return (report.ToString());
    }
}
