using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

// One class: the engine stand-in keeps its current map in a static, so these tests run one by one.
public class RMScriptTests
{
    /// <summary>
    /// Host.Start splits this at the first '=' and stores the path under scenarioFile, so Quest.scn
    /// has to sit in the test binaries' folder.
    /// </summary>
    static readonly String Scenario = "scenarioFile=" + Path.Combine(AppContext.BaseDirectory, "Quest.scn");

    /// <summary>
    /// Single throws when no trigger, or more than one, has the name, so a missing or duplicated
    /// trigger fails the test.
    /// </summary>
    static Trigger Named(RMScript map, String name)
    {
        return (map.Triggers.Single(t => t.Name == name));
    }

    /// <summary>
    /// GetMethod with NonPublic | Instance finds the private methods by name. Invoke needs one
    /// object per parameter in declared order, and a count mismatch throws
    /// TargetParameterCountException. The cast only works when the method returns an int.
    /// </summary>
    static int Call(RMScript map, String method, params object[] args)
    {
        return ((int)typeof(RMScript).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(map, args));
    }

    // Player 2, factory strFactory, deploy Gr_Inf_Hoplite every nInterval seconds, target 100,100, MaintainCount 5.
    static int CampInArea(RMScript map, String strFactory, Area area, float nDelay, bool bForce, Class cls, float nClassDist, String strGrouping)
    {
        return (Call(map, "Core_MakeCampInArea", 2, strFactory, "Gr_Inf_Hoplite", nDelay, 10.0f, "100,100", bForce, cls, area, 0.0f, nClassDist, strGrouping, 1.0f, 2.0f, true, null, 5, -1));
    }

    /// <summary>
    /// The location fractions 0.5 and 0.25 become 80,40 in meters, the point later tests measure
    /// from. That holds when the scenario is 160 by 160 meters: 0.5 × 160 = 80 and 0.25 × 160 = 40.
    /// </summary>
    static int CampAtLoc(RMScript map, String strFactory, float nInterval, bool bForce)
    {
        return (Call(map, "Core_MakeCampAtLoc", 2, strFactory, "Gr_Inf_Hoplite", 0.0f, nInterval, "100,100", bForce, new Class("camps"), 0.5f, 0.25f, null, 0.0f, 0.0f, false, null, 5, null, 5.0f, 8.0f, 19.0f, -1));
    }

    [Fact]
    public void WithoutScenarioFileNothingIsMade()
    {
        // With no arguments no scenarioFile value is set, so the script stops at its status text
        // before making any unit or trigger.
        RMScript map = Host.Start();
        Assert.Equal("Failed to load. Invalid scenarioFile.", map.StatusText);
        Assert.Empty(map.Units);
        Assert.Empty(map.Triggers);
    }

    [Fact]
    public void QuestWeakensEnemyPlacesRecruitBuildingsAndTimesWaves()
    {
        RMScript map = Host.Start(Scenario);
        Assert.Equal("Done.", map.StatusText);
        Assert.Contains("player 2 Gr_Arc_Toxotai RangedDPSPercentAge4 -0.4", map.UnitChanges);
        Assert.Contains("player 2 Gr_Cav_Sarissophoroi Hitpoints -170", map.UnitChanges);

        // These are the units owned by player 4, in creation order. The second one, at 104,73, is
        // the location that the Ranged check condition below uses.
        Assert.Equal(new[] { "61,88", "104,73", "38,130" }, map.Units.Where(u => u.Player == 4).Select(u => map.GetTriggerLocationString(u.X, u.Z)));
        // The 1002 in the name comes from m_CurrentCTTriggerIndex, which grows by one after each
        // recruit building. The name therefore depends on how many buildings were made before this
        // one.
        Trigger check = Named(map, "UtilsCT_PLAYER_Ranged_1002_TRIGGER_CHECK");
        Assert.Equal(new[] { "UnitDistanceToPoint(1, Ce_QG_Brennos, 104,73, <, 15)" }, check.Conditions);
        Assert.Equal(new[] { "ArmyConvert(4, UtilsCT_PLAYER_Ranged_1002_ARMY_BUILDING, 1)", "FireEvent(UtilsCT_PLAYER_Ranged_1002_TRIGGER_TRAIN)" }, check.Effects);
        Trigger train = Named(map, "UtilsCT_PLAYER_Ranged_1002_TRIGGER_TRAIN");
        // The train trigger starts off and loops. It runs only after the check trigger's
        // FireEvent, and then it repeats on its timer.
        Assert.True(!train.Active && train.Loop);
        Assert.Equal(new[] { "Timer(6)", "PlayerUnitCount(1, Gr_Arc_Peltast, <, 20)" }, train.Conditions);

        // UtilsWA_SpawnWave makes one army per call, so 18 armies means 18 wave calls.
        Assert.Equal(18, map.Armies.Count(a => a.Name.StartsWith("UtilsWA_")));
        List<Trigger> wave = map.Triggers.Where(t => t.Name.StartsWith("UtilsWA_WAVE_1005_")).ToList();
        // Each repeat's timer is nStartTime + i × nRepeatDelay. Here 270 + 0 × 13 = 270, 270 + 1 ×
        // 13 = 283 and 270 + 2 × 13 = 296.
        Assert.Equal(new[] { "Timer(270)", "Timer(283)", "Timer(296)" }, wave.Select(t => t.Conditions.Single()));
        // All repeats of a wave share one army and one pair of locations. The locations come out
        // of GetTriggerLocationString rounded to two decimals with invariant formatting, hence
        // 147.5 and 36.88.
        Assert.All(wave, t => Assert.Equal(new[] { "ArmyDeploy(2, UtilsWA_WAVE_1005_ARMY, Gr_Cav_Sarissophoroi, 40,147.5, 5, true)", "ArmyMove(2, UtilsWA_WAVE_1005_ARMY, 35,36.88, true, none)" }, t.Effects));
        Assert.DoesNotContain(map.Triggers, t => t.Effects.Any(e => e.StartsWith("QuestObjectiveFail")));
    }

    [Fact]
    public void RepeatableVersionAddsWavesAndFailsObjectiveOnCavalryCheck()
    {
        RMScript map = Host.Start(Scenario, "isRepeatableVersion=true", "questID=7", "secondaryObjectiveName=2 hour battle");
        // The repeatable version makes three more wave calls than the 18 of the plain quest.
        Assert.Equal(21, map.Armies.Count(a => a.Name.StartsWith("UtilsWA_")));
        // Two repeats 13 seconds apart: 720 and 720 + 13 = 733.
        Assert.Equal(new[] { "Timer(720)", "Timer(733)" }, map.Triggers.Where(t => t.Name.StartsWith("UtilsWA_WAVE_1021_")).Select(t => t.Conditions.Single()));
        // Single also proves that no other trigger carries this fail effect.
        Trigger fail = map.Triggers.Single(t => t.Effects.Contains("QuestObjectiveFail(7, 2 hour battle)"));
        Assert.Equal("UtilsCT_PLAYER_Cavalry_1003_TRIGGER_CHECK", fail.Name);
    }

    [Theory]
    [InlineData("playerLevel=33", 2, 225.0f)]
    [InlineData("playerLevel=5", 0, 150.0f)]
    [InlineData("playerLevel=60", 4, 700.0f)]
    public void PlayerTierFollowsLevelHeldInRange(String strLevel, int nTier, float nHp)
    {
        RMScript map = Host.Start(Scenario, strLevel);
        // VariableGet converts the stored value to the type of its default, so the int -1 and the
        // float 0.0f decide how tier and hitpoints are read.
        Assert.Equal(nTier, map.VariableGet("GT_PlayerTier", -1));
        Assert.Equal(nHp, map.VariableGet("GT_NuggetHp", 0.0f));
    }

    [Fact]
    public void CampInAreaPlacesFactoryGroupingAndTriggers()
    {
        RMScript map = Host.Start(Scenario);
        int spawn = CampInArea(map, "Gr_Bldg_Camp", map.FindArea("Quest_Area_A"), 0.0f, true, new Class("camps"), 0.0f, "Camp_Grouping");
        Unit factory = map.Units.Single(u => u.Name == "Gr_Bldg_Camp");
        Unit grouping = map.Units.Single(u => u.Name == "Camp_Grouping");
        // The factory sits at 35,65, the same point the spawn conditions and the deploy use as its
        // location. The grouping lies apart from it at 36,67.
        Assert.Equal("35,65 36,67", map.GetTriggerLocationString(factory.X, factory.Z) + " " + map.GetTriggerLocationString(grouping.X, grouping.Z));
        Assert.True(grouping.Rotated);

        Assert.Equal("UtilsCA_CAMPA_1001_TRIGGER_SPAWN", map.Triggers[spawn].Name);
        // The 10 in the timer is the fixed 10.0f that CampInArea passes, and the 5 in the unit
        // count is its fixed count of 5.
        Assert.Equal(new[] { "Timer(10)", "ArmyDistanceToPoint(2, UtilsCA_CAMPA_1001_ARMY_SPAWN, 35,65, <, 10)", "PlayerUnitCount(2, Gr_Inf_Hoplite, <, 5)", "PlayerPopulation(2, <, 180)", "QuestVarCheck(ATTACK_COMPLETE, ==, 0)" }, map.Triggers[spawn].Conditions);
        Assert.Equal(new[] { "ArmyDeploy(2, UtilsCA_CAMPA_1001_ARMY_DEPLOY, Gr_Inf_Hoplite, 35,65, 1, true)", "FireEvent(UtilsCA_CAMPA_1001_TRIGGER_MOVE)" }, map.Triggers[spawn].Effects);
        // With force on, the move effect names the loop trigger as its last argument. Without
        // force it names none, as a later test shows.
        Assert.Equal("ArmyMove(2, UtilsCA_CAMPA_1001_ARMY_DEPLOY, 100,100, true, UtilsCA_CAMPA_1001_TRIGGER_LOOP)", Named(map, "UtilsCA_CAMPA_1001_TRIGGER_MOVE").Effects.Single());
    }

    [Fact]
    public void CampAtLocPlacesFactoryWithinDistanceAndTriggers()
    {
        RMScript map = Host.Start(Scenario);
        int spawn = CampAtLoc(map, "Gr_Bldg_Camp", 10.0f, true);
        Unit factory = map.Units.Single(u => u.Name == "Gr_Bldg_Camp");
        // Distance from 80,40, the meter form of the fractions CampAtLoc passes. The factory must
        // land between 5 and 8 meters from it.
        float nDistance = RandomMap.Distance(80.0f, 40.0f, factory.X, factory.Z);
        Assert.InRange(nDistance, 5.0f, 8.0f);

        Assert.Equal("UtilsCA_CAMPL_1001_TRIGGER_SPAWN", map.Triggers[spawn].Name);
        // With a 10-second interval the spawn keeps priority 0. With 5 seconds it gets 4, as
        // ShortSpawnIntervalRaisesPriority checks.
        Assert.Equal(0, map.Triggers[spawn].Priority);
        Assert.Contains("PlayerUnitCount(2, Gr_Inf_Hoplite, <, 5)", map.Triggers[spawn].Conditions);
        Assert.Contains("ArmyDistanceToPoint(2, UtilsCA_CAMPL_1001_ARMY_SPAWN, " + map.GetTriggerLocationString(factory.X, factory.Z) + ", <, 10)", map.Triggers[spawn].Conditions);
        Assert.Equal("ArmyMove(2, UtilsCA_CAMPL_1001_ARMY_DEPLOY, 100,100, true, UtilsCA_CAMPL_1001_TRIGGER_LOOP)", Named(map, "UtilsCA_CAMPL_1001_TRIGGER_MOVE").Effects.Single());
    }

    [Fact]
    public void CampInAreaWithoutAreaOrFactoryUsesNoIndex()
    {
        RMScript map = Host.Start(Scenario);
        Area area = map.FindArea("Quest_Area_A");
        // A missing area or an empty factory name returns -1 without taking a camp index. That is
        // why the next two calls still get 1001 and 1002.
        Assert.Equal(-1, CampInArea(map, "Gr_Bldg_Camp", null, 0.0f, false, new Class("camps"), 0.0f, null));
        Assert.Equal(-1, CampInArea(map, "", area, 0.0f, false, new Class("camps"), 0.0f, null));
        Assert.Equal("UtilsCA_CAMPA_1001_TRIGGER_SPAWN", map.Triggers[CampInArea(map, "Gr_Bldg_Camp", area, 0.0f, false, new Class("camps"), 0.0f, null)].Name);
        Assert.Equal("UtilsCA_CAMPA_1002_TRIGGER_SPAWN", map.Triggers[CampInArea(map, "Gr_Bldg_Camp", area, 0.0f, false, new Class("camps"), 0.0f, null)].Name);
    }

    [Fact]
    public void CampWithoutForceHasNoLoopTrigger()
    {
        RMScript map = Host.Start(Scenario);
        CampInArea(map, "Gr_Bldg_Camp", map.FindArea("Quest_Area_A"), 0.0f, false, new Class("camps"), 0.0f, null);
        CampAtLoc(map, "Gr_Bldg_Camp", 10.0f, false);
        Assert.DoesNotContain(map.Triggers, t => t.Name.EndsWith("_TRIGGER_LOOP"));
        // CampInArea and CampAtLoc share one counter. The area camp took 1001, so the camp at a
        // location gets 1002.
        Assert.EndsWith("true, none)", Named(map, "UtilsCA_CAMPA_1001_TRIGGER_MOVE").Effects.Single());
        Assert.EndsWith("true, none)", Named(map, "UtilsCA_CAMPL_1002_TRIGGER_MOVE").Effects.Single());
    }

    [Fact]
    public void StartDelayLeavesSpawnOffAndAddsStartTrigger()
    {
        RMScript map = Host.Start(Scenario);
        int spawn = CampInArea(map, "Gr_Bldg_Camp", map.FindArea("Quest_Area_A"), 40.0f, false, new Class("camps"), 0.0f, null);
        // A start delay of 40 leaves the spawn trigger off. The active start trigger turns it on
        // with FireEvent after Timer(40).
        Assert.False(map.Triggers[spawn].Active);
        Trigger start = Named(map, "UtilsCA_CAMPA_1001_TRIGGER_START");
        Assert.True(start.Active);
        Assert.Equal(new[] { "Timer(40)" }, start.Conditions);
        Assert.Equal(new[] { "FireEvent(UtilsCA_CAMPA_1001_TRIGGER_SPAWN)" }, start.Effects);
    }

    [Fact]
    public void ShortSpawnIntervalRaisesPriority()
    {
        RMScript map = Host.Start(Scenario);
        Assert.Equal(4, map.Triggers[CampAtLoc(map, "Gr_Bldg_Camp", 5.0f, false)].Priority);
    }

    [Fact]
    public void CampAtLocWithoutFactoryDeploysAtLocInMeters()
    {
        RMScript map = Host.Start(Scenario);
        Trigger spawn = map.Triggers[CampAtLoc(map, null, 10.0f, false)];
        // Without a factory there is no spawn army to measure. The distance condition is left out,
        // and units deploy straight at 80,40.
        Assert.DoesNotContain(spawn.Conditions, c => c.StartsWith("ArmyDistanceToPoint"));
        Assert.Equal("ArmyDeploy(2, UtilsCA_CAMPL_1001_ARMY_DEPLOY, Gr_Inf_Hoplite, 80,40, 1, true)", spawn.Effects[0]);
    }

    [Fact]
    public void CampsInOneAreaKeepTheirClassDistance()
    {
        RMScript map = Host.Start(Scenario);
        Class camps = new Class("camps");
        CampInArea(map, "Gr_Bldg_Camp", map.FindArea("Quest_Area_A"), 0.0f, false, camps, 12.0f, null);
        CampInArea(map, "Gr_Bldg_Camp", map.FindArea("Quest_Area_A"), 0.0f, false, camps, 12.0f, null);
        Unit[] placed = map.Units.Where(u => u.Name == "Gr_Bldg_Camp").ToArray();
        Assert.Equal(2, placed.Length);
        // Both camps go into the same class with a class distance of 12, so the second must land
        // at least 12 meters from the first.
        Assert.True(RandomMap.Distance(placed[0].X, placed[0].Z, placed[1].X, placed[1].Z) >= 12.0f);
    }
}
