/*
 * Builds a scenario map from a file and then sets up the enemy campaign logic through the engine's
 * trigger API. Main loads the scenario named by the "scenarioFile" variable, places its external
 * objects and then runs PostInitSetup, which weakens enemy unit types, creates the player's
 * recruit buildings and schedules enemy waves. The two Core_MakeCamp methods build a spawner camp
 * from an ObjectDef, armies and a chain of triggers, and both share m_CurrentCampIndex to make
 * their generated names unique. Trigger conditions and effects are added to the trigger created
 * most recently, so the order of the calls in those methods matters.
 */
using System;
using System.Collections.Generic;

public partial class RMScript : RandomMap
{
    public Dictionary<String, TerrainData> terrainList = new Dictionary<string, TerrainData>();  // needed for terrain obejcts
    /// <summary>
    /// Terrain and animal lookups available to the map script; terrainList is keyed by terrain name
    /// and animalList by picker region type.
    /// </summary>
    public Dictionary<TerrainPickerRegionType, AnimalCollective> animalList = new Dictionary<TerrainPickerRegionType, AnimalCollective>();

    Class playerGroupingClass = new Class("player Grouping");


    // Secondary Popups
    private string m_PopupTextResourceBonus = "{61954}";

    /// <summary>
    /// Index counters start at 1001 so names built from them keep the same number of digits across
    /// many calls.
    /// </summary>
    private int m_CurrentCTTriggerIndex = 1001;
    private int m_CurrentCHTriggerIndex = 1001;
    private int m_TechStatusActive = 2;
    private int m_TechStatusObtainable = 1;

    /// <summary>
    /// Eight start entries; each Age table below has eight rows of three values.
    /// </summary>
    private int[] m_TechData_Start = new int[] {74,113,780,833,1916,1420,1576,2364};
    private int[,] m_TechData_Age = new int[,] {{0, 1, 2},{110,111,112},{773,774,775},{830,831,832},{1917,1918,1919},{1483,1418,1419},{1573,1574,1575},{2365,2366,2367}};
    private int[,] m_TechData_ChampionAge = new int[,] {{0, 1498, 1179},{110,111,112},{1777,1499,1181},{1757,1500,1180},{1917,1992,1993},{1483,1501,1505},{1744,1646,1648},{2365,2467,2468}};
    private int[,] m_TechData_DummyAge = new int[,] {{-1, -1, -1},{442,443,444},{-1, -1, -1},{-1, -1, -1},{-1, -1, -1},{1484,-1,-1},{-1, -1, -1},{-1, -1, -1}};

    int _gtCurrentTrackingIndex = 1001;
    readonly int _gtLevelsPerTier = 5;
    readonly int _gtMaxPlayerLevel = 40;
    /// <summary>
    /// Each of these per-tier tables holds five values.
    /// </summary>
    readonly float[] _gtNuggetHp = { 150.0f, 180.0f, 225.0f, 450.0f, 700.0f };
    readonly float[] _gtNuggetMeleeDps = { 0.18f, 0.18f, 0.27f, 0.55f, 0.7f };
    readonly float[] _gtNuggetRangedDps = { 0.15f, 0.15f, 0.27f, 0.55f, 0.7f };
    readonly string _gtPlayerTier = "GT_PlayerTier";   // Do not change this, long story
    readonly int _gtStartingPlayerLevel = 20;

    /// <summary>
    /// Shared by both camp builders as the numeric suffix in every generated object, army and
    /// trigger name; each call reads it and then adds one at its end.
    /// </summary>
    private int m_CurrentCampIndex = 1001;
    private int m_CurrentGroupIndex = 1001;
    private int m_CurrentForceCompleteIndex = 1;
    private int m_CurrentObjectIndex = 1;
    private int m_CurrentAreaIndex = 1;
    /// <summary>
    /// Each camp's spawn trigger only fires while the player's population is below this value.
    /// </summary>
    private int m_MaxPopAllowed = 180;

    String m_DefaultTerrain = "Greek Inland";  // default
    /// <summary>
    /// Every wave, stat change and camp in PostInitSetup targets this player.
    /// </summary>
    private int m_EnemyPlayerID = 2;

    //--------------------------------------
    // Core Campaign Functions
    //--------------------------------------

    // Spawning camps with attached timer based triggers, each camp can now have a max pop.
    private int Core_MakeCampInArea(int playerID, string strFactoryUnit, string strDeployUnit, float nStartDelay, float nSpawnInterval, string strTargetLoc, bool bForceArmy, Class cSpawnerClass, Area spawnArea, float nEdgeDist, float nClassDist, string strCampGrouping, float offsetX, float offsetZ, bool bRotate, string strReqQuestVar, int MaintainCount, int nPredefinedArmyID)
    {
        // Without an area or a factory unit there is nothing to place, so -1 is returned instead
        // of a trigger id.
        if ((spawnArea == null) || (String.IsNullOrEmpty(strFactoryUnit)))
        {
            return (-1);
        }

        float nUnitPosX = 0.0f;
        float nUnitPosZ = 0.0f;
        String strCampVarPrefix = "UtilsCA_CAMPA_";
        String strLastForce = "true";
        String strDeployLocString = null;

        int mTriggerLoop = -1;
        int mTriggerMove = -1;
        int mTriggerSpawn = -1;

        int mSpawnArmy = -1;
        // A caller can pass an existing army so several camps deploy into the same army; -1 means
        // a new one is made per camp.
        int mMoveArmy = nPredefinedArmyID;

        if (mMoveArmy == -1) // if armyID was not already made and passed in create one
        {
            // For the first camp this name is "UtilsCA_CAMPA_1001_ARMY_DEPLOY", and the next call
            // uses 1002.
            mMoveArmy = CreateArmy(playerID, strCampVarPrefix + m_CurrentCampIndex + "_ARMY_DEPLOY");
        }

        // Camp Factory
        ObjectDef mCampFactory = new ObjectDef(strCampVarPrefix + m_CurrentCampIndex + "_FACTORY");
        // The factory joins cSpawnerClass, so a positive nClassDist keeps it that far from other
        // factories in the same class.
        mCampFactory.AddItem(strFactoryUnit);
        mCampFactory.AddToClass(cSpawnerClass);

        // Camp Edge constraint
        if (nEdgeDist > 0.0f)
        {
            Constraint mCampEdgeConstraint = new EdgeDistanceConstraint(strCampVarPrefix + m_CurrentCampIndex + "_EDGE", spawnArea, nEdgeDist);
            mCampFactory.AddConstraint(mCampEdgeConstraint);
        }

        // Class distance constraint
        if (nClassDist > 0.0f)
        {
            Constraint mCampClassConstraint = new ClassDistanceConstraint(strCampVarPrefix + m_CurrentCampIndex + "_CLASS", cSpawnerClass, nClassDist);
            mCampFactory.AddConstraint(mCampClassConstraint);
        }

        // Create the camp
        mCampFactory.PlaceInArea(playerID, spawnArea, 1);

        // Get the position of the factory.
        GetUnitPosition(mCampFactory.GetUnitPlacedOfPlayer(playerID), out nUnitPosX, out nUnitPosZ);
        // The factory's placed position becomes the deploy point for new units and the reference
        // point for the distance check on the spawn trigger.
        strDeployLocString = GetTriggerLocationString(nUnitPosX, nUnitPosZ);

        // Create the spawned spawn army variable
        mSpawnArmy = CreateArmy(playerID, strCampVarPrefix + m_CurrentCampIndex + "_ARMY_SPAWN");
        // The spawn army holds the factory itself, not the units it produces.
        AddUnitsToArmy(playerID, mSpawnArmy, mCampFactory.mID);

        // Handle grouping
        if (!String.IsNullOrEmpty(strCampGrouping))
        {
            // The grouping is offset from the factory's position by offsetX and offsetZ.
            UtilsAH_AddGrouping(playerID, strCampGrouping, nUnitPosX + offsetX, nUnitPosZ + offsetZ, strCampVarPrefix, m_CurrentCampIndex, bRotate);
        }

        // Handle attack order
        if (!String.IsNullOrEmpty(strTargetLoc))
        {
            // Handle force
            if (bForceArmy)
            {
                // The loop trigger re-sends the move order every 19 seconds, so units that stop or
                // get pulled away go back to the target. Its id goes with the move order below.
                mTriggerLoop = CreateTrigger(strCampVarPrefix + m_CurrentCampIndex + "_TRIGGER_LOOP", false, false, true);
                TriggerCondition_Timer(19.0f);
                TriggerEffect_ArmyMove(playerID, mMoveArmy, strTargetLoc, strLastForce);
            }

            // The move trigger starts inactive and only runs when the spawn trigger fires it after
            // each deploy.
            mTriggerMove = CreateTrigger(strCampVarPrefix + m_CurrentCampIndex + "_TRIGGER_MOVE", false, false);
            // Passing the loop trigger id, which stays -1 when bForceArmy is false, ties the
            // repeating re-send to this move order.
            TriggerEffect_ArmyMove(playerID, mMoveArmy, strTargetLoc, strLastForce, mTriggerLoop);
        }

        // Create the spawn trigger
        mTriggerSpawn = CreateTrigger(strCampVarPrefix + m_CurrentCampIndex + "_TRIGGER_SPAWN", true, false, true);
        // The spawn trigger repeats each nSpawnInterval while every condition below holds.
        TriggerCondition_Timer(nSpawnInterval);

        // Handle band persistance
        if (mSpawnArmy > -1)
        {
            // The spawn army holds the factory, so this check needs it within 10 of its own placed
            // point; spawning stops once that check fails.
            TriggerCondition_ArmyDistanceToPoint(playerID, mSpawnArmy, strDeployLocString, "<", 10.0f);
        }

        if (MaintainCount > 0)
        {
            // Strictly less than: at most MaintainCount units of this type exist.
            TriggerCondition_PlayerUnitCount(playerID, strDeployUnit, "<", MaintainCount);
        }

        if (!String.IsNullOrEmpty(strReqQuestVar)) 
        {
            // Spawning continues only while the named quest variable is 0, so setting it to any
            // other value pauses this camp.
            TriggerCondition_QuestVarCheck(strReqQuestVar, "==", 0);
        }

        TriggerCondition_PlayerPopulation(playerID, "<", m_MaxPopAllowed);
        // A global stop: when "ATTACK_COMPLETE" leaves 0, every camp made here stops spawning.
        TriggerCondition_QuestVarCheck("ATTACK_COMPLETE", "==", 0);

        // Each firing deploys one strDeployUnit at the factory position into the move army.
        TriggerEffect_ArmyDeploy(playerID, mMoveArmy, strDeployUnit, strDeployLocString, 1, strLastForce);

        // Run the move trigger
        if (mTriggerMove > -1)
        {
            // Firing the move trigger right after the deploy sends the whole move army, including
            // the new unit, to the target.
            TriggerEffect_FireEvent(mTriggerMove);
        }

        // Handle delayed start trigger
        if (nStartDelay > 0.0f)
        {
            // This call runs before the next CreateTrigger, so it deactivates the spawn trigger;
            // the start trigger below re-fires it once after nStartDelay.
            SetTriggerActive(false);
            CreateTrigger(strCampVarPrefix + m_CurrentCampIndex + "_TRIGGER_START", true, false);
            TriggerCondition_Timer(nStartDelay);
            TriggerEffect_FireEvent(mTriggerSpawn);
        }

        // Increment last, after every name for this camp has been built with the current index.
        m_CurrentCampIndex = m_CurrentCampIndex + 1;
        // The spawn trigger id lets callers fire or switch to it later.
        return (mTriggerSpawn);
    }

    // Spawning camps with attached timer based triggers, each camp can now have a max pop.
    private int Core_MakeCampAtLoc(int playerID, string strFactoryUnit, string strDeployUnit, float nStartDelay, float nSpawnInterval, string strTargetLoc, bool bForceArmy, Class cSpawnerClass, float locX, float locZ, string strCampGrouping, float offsetX, float offsetZ, bool bRotate, string strReqQuestVar, int MaintainCount, List<Constraint> factoryConstraints, float minFactoryDistance, float maxFactoryDistance, float nLoopDelay, int nPredefinedArmyID)
    {
        // Same trigger setup as Core_MakeCampInArea, but the camp sits at a fractional map
        // location, the factory is optional, the caller supplies constraints, and the loop delay
        // is a parameter.
        float nUnitPosX = 0.0f;
        float nUnitPosZ = 0.0f;
        String strCampVarPrefix = "UtilsCA_CAMPL_";
        String strLastForce = "true";
        String strDeployLocString = null;

        int mTriggerLoop = -1;
        int mTriggerMove = -1;
        int mTriggerSpawn = -1;
        int mSpawnArmy = -1;
        int mMoveArmy = nPredefinedArmyID;

        if (mMoveArmy == -1) // if armyID was not already made and passed in create one
        {
            mMoveArmy = CreateArmy(playerID, strCampVarPrefix + m_CurrentCampIndex + "_ARMY_DEPLOY");
        }

        // With an empty factory unit the camp has no building, so no spawn army exists and units
        // appear straight at the location.
        if (!String.IsNullOrEmpty(strFactoryUnit)) // camp has a factory
        {
            // Camp Factory
            ObjectDef mCampFactory = new ObjectDef(strCampVarPrefix + m_CurrentCampIndex + "_FACTORY");
            mCampFactory.AddItem(strFactoryUnit);
            // The min and max distances bound how far from (locX, locZ) the factory may be placed.
            mCampFactory.SetMinDistance(minFactoryDistance);
            mCampFactory.SetMaxDistance(maxFactoryDistance);
            mCampFactory.AddToClass(cSpawnerClass);

            // Camp Loc constraint (passed in)
            if (factoryConstraints != null)
            {
                // Caller constraints are added in list order; a null list adds none.
                foreach (Constraint factoryConstraint in factoryConstraints)
                {
                    mCampFactory.AddConstraint(factoryConstraint);
                }
            }

            // Create the camp
            mCampFactory.PlaceAtLoc(playerID, locX, locZ, 1);

            // Get the position of the factory.
            GetUnitPosition(mCampFactory.GetUnitPlacedOfPlayer(playerID), out nUnitPosX, out nUnitPosZ);
            // The deploy point is the factory's actual placed position, which may differ from locX
            // and locZ.
            strDeployLocString = GetTriggerLocationString(nUnitPosX, nUnitPosZ);

            // Create the spawned spawn army variable
            mSpawnArmy = CreateArmy(playerID, strCampVarPrefix + m_CurrentCampIndex + "_ARMY_SPAWN");
            AddUnitsToArmy(playerID, mSpawnArmy, mCampFactory.mID);
        }
        else
        {
            // locX and locZ are map fractions, so they are converted to meters before the location
            // string is built, as with the factory's position above.
            nUnitPosX = XFractionToMeters(locX);
            nUnitPosZ = ZFractionToMeters(locZ);
            strDeployLocString = GetTriggerLocationString(nUnitPosX, nUnitPosZ); // resolve the string for attack orders
        }

        // Handle grouping
        if (!String.IsNullOrEmpty(strCampGrouping))
        {
            UtilsAH_AddGrouping(playerID, strCampGrouping, nUnitPosX + offsetX, nUnitPosZ + offsetZ, strCampVarPrefix, m_CurrentCampIndex, bRotate);
        }

        // Handle attack order
        if (!String.IsNullOrEmpty(strTargetLoc))
        {
            // Handle force
            if (bForceArmy)
            {
                mTriggerLoop = CreateTrigger(strCampVarPrefix + m_CurrentCampIndex + "_TRIGGER_LOOP", false, false, true);
                // nLoopDelay sets how often the move order is re-sent to the army.
                TriggerCondition_Timer(nLoopDelay);
                TriggerEffect_ArmyMove(playerID, mMoveArmy, strTargetLoc, strLastForce);
            }

            mTriggerMove = CreateTrigger(strCampVarPrefix + m_CurrentCampIndex + "_TRIGGER_MOVE", false, false);
            TriggerEffect_ArmyMove(playerID, mMoveArmy, strTargetLoc, strLastForce, mTriggerLoop);
        }

        // Create the spawn trigger
        mTriggerSpawn = CreateTrigger(strCampVarPrefix + m_CurrentCampIndex + "_TRIGGER_SPAWN", true, false, true);

        // Fast spawners, 5 seconds or less, get trigger priority 4.
        if (nSpawnInterval <= 5.0f)
        {
            SetTriggerPriority(4);
        }

        TriggerCondition_Timer(nSpawnInterval);

        // Handle band persistance
        if (mSpawnArmy > -1)
        {
            // Skipped for camps with no factory, since mSpawnArmy stays -1; those camps rely only
            // on the other conditions.
            TriggerCondition_ArmyDistanceToPoint(playerID, mSpawnArmy, strDeployLocString, "<", 10.0f);
        }

        if (MaintainCount > 0)
        {
            // Strictly less than: at most MaintainCount units of this type exist.
            TriggerCondition_PlayerUnitCount(playerID, strDeployUnit, "<", MaintainCount);
        }

        if (!String.IsNullOrEmpty(strReqQuestVar)) 
        {
            TriggerCondition_QuestVarCheck(strReqQuestVar, "==", 0);
        }

        TriggerCondition_PlayerPopulation(playerID, "<", m_MaxPopAllowed);
        TriggerCondition_QuestVarCheck("ATTACK_COMPLETE", "==", 0);

        TriggerEffect_ArmyDeploy(playerID, mMoveArmy, strDeployUnit, strDeployLocString, 1, strLastForce);

        // Run the move trigger
        if (mTriggerMove > -1)
        {
            TriggerEffect_FireEvent(mTriggerMove);
        }

        // Handle delayed start trigger
        if (nStartDelay > 0.0f)
        {
            SetTriggerActive(false);
            CreateTrigger(strCampVarPrefix + m_CurrentCampIndex + "_TRIGGER_START", true, false);
            TriggerCondition_Timer(nStartDelay);
            TriggerEffect_FireEvent(mTriggerSpawn);
        }

        // Shares the counter with Core_MakeCampInArea; the different prefixes and the shared index
        // keep names unique.
        m_CurrentCampIndex = m_CurrentCampIndex + 1;
        return (mTriggerSpawn);
    }

    /// <summary>
    /// Status text moves from 0.01 to 1.0 at the end, and an early return leaves it at the failure
    /// message.
    /// </summary>
    public override void Main()
    {
        UtilsGT_PreInit();
        SetStatusText("", 0.01f);

        // Without a scenario file there is nothing to build, so the map stops before any terrain
        // or objects are made.
        string scenarioFile = VariableGet("scenarioFile", "");
        if (String.IsNullOrEmpty(scenarioFile))
        {
            SetStatusText("Failed to load. Invalid scenarioFile.", 1.0f);
            return;
        }

        // m_DefaultTerrain is loaded before the scenario is applied.
        GetTerrain(m_DefaultTerrain);

        InitializeFromScenario(scenarioFile);

        // Map beautification is turned off for this scenario map.
        SetSkipBeautify(true);

        Class questTargets = new Class("questTargets");
        ClassDistanceConstraint questTargetsConstraint = new ClassDistanceConstraint("quest target constraint", questTargets, 30);

        // External objects are placed with questTargets as their class.
        PlaceExternalObjects(questTargets);

        // Runs after the objects are placed and before the trigger setup in PostInitSetup.
        UtilsGT_Init(); // game term hack
        FinishMapVisuals();

        PostInitSetup();

        SetStatusText("Done.", 1.0f);
    }


    //-----------------------------------------------
    //
    // Scenario utility functions
    //
    //-----------------------------------------------


    private void FinishMapVisuals()
    {
    }

    /// <summary>
    /// Everything here runs once at map build time and only sets up triggers and modifiers that act
    /// during play.
    /// </summary>
    private void PostInitSetup()
    {
        // Reduce AI numbers by 40%
        UtilsCT_ModifyUnitRangedDPS(m_EnemyPlayerID, "Gr_Arc_Toxotai", -0.4f, -0.4f, -0.4f, -0.4f);
        // Health changes are flat amounts, unlike the fractional DPS changes: -50 for archers,
        // -140 for hoplites, -170 for cavalry.
        UtilsCT_ModifyUnitHealth(m_EnemyPlayerID, "Gr_Arc_Toxotai", -50.0f, 0.0f);
        UtilsCT_ModifyUnitMeleeDPS(m_EnemyPlayerID, "Gr_Inf_Hoplite", -0.4f, -0.4f, -0.4f, -0.4f);
        UtilsCT_ModifyUnitHealth(m_EnemyPlayerID, "Gr_Inf_Hoplite", -140.0f, 0.0f);
        UtilsCT_ModifyUnitMeleeDPS(m_EnemyPlayerID, "Gr_Cav_Sarissophoroi", -0.4f, -0.4f, -0.4f, -0.4f);
        UtilsCT_ModifyUnitHealth(m_EnemyPlayerID, "Gr_Cav_Sarissophoroi", -170.0f, 0.0f);

        // Move barracks closer to brennus and increase pop cap.
        UtilsCT_CreateRecruitBuildingAndTriggers("PLAYER_Barracks", 1, 4, "Ce_QG_Brennos",  XMetersToFraction(61), ZMetersToFraction(88), "Gr_Bldg_Barracks", "Gr_Inf_Hypaspist", 6.0f, 20);
        // Positions are given in meters and converted to map fractions; this building sits at 104
        // m by 73 m.
        UtilsCT_CreateRecruitBuildingAndTriggers("PLAYER_Ranged", 1, 4, "Ce_QG_Brennos", XMetersToFraction(104), ZMetersToFraction(73), "Gr_Bldg_ArcheryRange", "Gr_Arc_Peltast", 6.0f, 20);

        // Only the cavalry call keeps its returned trigger id, so the repeatable branch below can
        // attach an effect to it.
        int cavCheckTrigger = UtilsCT_CreateRecruitBuildingAndTriggers("PLAYER_Cavalry", 1, 4, "Ce_QG_Brennos", XMetersToFraction(38), ZMetersToFraction(130), "Gr_Bldg_Stables", "Gr_Cav_Podromos", 6.0f, 20);

        // Adjust difficulty for repeatable versions:
        bool isRepeatableVersion = VariableGet("isRepeatableVersion", false);

        if (isRepeatableVersion)
        {
            // Fail secondary "2 hour battle" quest objective

            int questID = VariableGet("questID", -1);
            String secondaryObjectiveName = VariableGet("secondaryObjectiveName", "");

            // SwitchToTrigger makes the cavalry trigger current, so the quest objective failure
            // runs as one of its effects.
            SwitchToTrigger(cavCheckTrigger);
            TriggerEffect_QuestObjectiveFail(questID, secondaryObjectiveName);
        }

        // Scenario specific area lists
        List<String> targetsCoastal = new List<String>();
        // Each list holds trigger location strings converted from named scenario areas.
        targetsCoastal.Add(UtilsAH_ConvertAreaToTriggerString("Quest_Area_C")); // North Coastal

        List<String> targetsNorth = new List<String>();
        targetsNorth.Add(UtilsAH_ConvertAreaToTriggerString("Quest_Area_D")); // North

        List<String> targetsEastCoast = new List<String>();
        targetsEastCoast.Add(UtilsAH_ConvertAreaToTriggerString("Quest_Area_E")); //East Coast

        List<String> targetAreas = new List<String>();
        // The two main target areas are passed together as one list to every wave below.
        targetAreas.Add(UtilsAH_ConvertAreaToTriggerString("Quest_Area_A")); // Main Centre     (25, 50 - 45, 80)
        targetAreas.Add(UtilsAH_ConvertAreaToTriggerString("Quest_Area_B")); // Main Southwest  (25, 23.75 - 45, 50)

        // Waves are listed in rising order of their first argument, from 30 to 830, and each uses
        // the enemy player and the same two target lists.
        UtilsWA_SpawnWave(30.0f, m_EnemyPlayerID, "Gr_Arc_Toxotai", 3, 3, 15.0f, targetAreas, targetsCoastal);
        UtilsWA_SpawnWave(90.0f, m_EnemyPlayerID, "Gr_Inf_Hoplite", 4, 3, 15.0f, targetAreas, targetsCoastal);
        UtilsWA_SpawnWave(150.0f, m_EnemyPlayerID, "Gr_Cav_Sarissophoroi", 4, 3, 15.0f, targetAreas, targetsCoastal);
        UtilsWA_SpawnWave(210.0f, m_EnemyPlayerID, "Gr_Arc_Toxotai", 5, 3, 15.0f, targetAreas, targetsCoastal);
        UtilsWA_SpawnWave(270.0f, m_EnemyPlayerID, "Gr_Cav_Sarissophoroi", 5, 3, 13.0f, targetAreas, targetsCoastal);

        UtilsWA_SpawnWave(320.0f, m_EnemyPlayerID, "Gr_Inf_Hoplite", 6, 3, 13.0f, targetAreas, targetsCoastal);
        UtilsWA_SpawnWave(380.0f, m_EnemyPlayerID, "Gr_Cav_Sarissophoroi", 6, 3, 13.0f, targetAreas, targetsCoastal);
        UtilsWA_SpawnWave(440.0f, m_EnemyPlayerID, "Gr_Arc_Toxotai", 7, 3, 13.0f, targetAreas, targetsCoastal);
        UtilsWA_SpawnWave(500.0f, m_EnemyPlayerID, "Gr_Inf_Hoplite", 7, 3, 13.0f, targetAreas, targetsCoastal);
        UtilsWA_SpawnWave(550.0f, m_EnemyPlayerID, "Gr_Cav_Sarissophoroi", 6, 3, 13.0f, targetAreas, targetsCoastal);

        UtilsWA_SpawnWave(620.0f, m_EnemyPlayerID, "Gr_Inf_Hoplite", 7, 2, 13.0f, targetAreas, targetsCoastal);
        UtilsWA_SpawnWave(670.0f, m_EnemyPlayerID, "Gr_Arc_Toxotai", 7, 2, 13.0f, targetAreas, targetsCoastal);
        UtilsWA_SpawnWave(720.0f, m_EnemyPlayerID, "Gr_Cav_Sarissophoroi", 7, 1, 0.0f, targetAreas, targetsCoastal);
        UtilsWA_SpawnWave(750.0f, m_EnemyPlayerID, "Gr_Arc_Toxotai", 4, 2, 10.0f, targetAreas, targetsCoastal);
        UtilsWA_SpawnWave(780.0f, m_EnemyPlayerID, "Gr_Inf_Hoplite", 4, 2, 10.0f, targetAreas, targetsCoastal);

        // Three waves share the value 830, one for each enemy unit type.
        UtilsWA_SpawnWave(830.0f, m_EnemyPlayerID, "Gr_Inf_Hoplite", 5, 1, 0.0f, targetAreas, targetsCoastal);
        UtilsWA_SpawnWave(830.0f, m_EnemyPlayerID, "Gr_Arc_Toxotai", 5, 1, 0.0f, targetAreas, targetsCoastal);
        UtilsWA_SpawnWave(830.0f, m_EnemyPlayerID, "Gr_Cav_Sarissophoroi", 5, 1, 0.0f, targetAreas, targetsCoastal);

        // Extra waves for the repeatable version.
        if (isRepeatableVersion)
        {
            // These extra waves are added only in the repeatable version, on top of the base waves
            // above.
            UtilsWA_SpawnWave(375.0f, m_EnemyPlayerID, "Gr_Cav_Sarissophoroi", 6, 1, 13.0f, targetAreas, targetsCoastal);
            UtilsWA_SpawnWave(450.0f, m_EnemyPlayerID, "Gr_Cav_Sarissophoroi", 6, 1, 13.0f, targetAreas, targetsCoastal);
            // Final wave for challenge mode

            UtilsWA_SpawnWave(720.0f, m_EnemyPlayerID, "Gr_Cav_Sarissophoroi", 6, 2, 13.0f, targetAreas, targetsCoastal);
        }
    }
}
