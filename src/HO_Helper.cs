/*
 * Generates high-potential young players by overwriting a Player's ability, reputation, birth date
 * and attribute values with random rolls, and it saves and loads the rules behind those rolls.
 * WonderKidGenerator keeps shared static state: three probability sets, plus two dictionaries that
 * map a general position to lists of attribute keys. LoadSettings, reached through Initialize,
 * must fill that state before GeneratePlayerAttributes is used, and SaveSettings writes it back as
 * XML under the app support folder. GeneratePlayerAttributes gathers key and additional lists from
 * every position the player rates above 15 in. It then walks each attribute group by reflection
 * and gives every writable property a value from RollAttributeValue, using the matching
 * probability set. PlayerGeneratorBase is an abstract GameContext whose overrides mostly return
 * fixed answers, and GoalkeeperAttributeValues holds fourteen sbyte values behind named read-only
 * properties and numbered get/set methods.
 */
using ZalsaTia.GameObjects;
using ZalsaTia.ProcessFunctions;
using ZalsaTia.WonderKid_Generator;
using FMRTE_MacOS;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;

/// <summary>
/// Derived generators supply Execute; the overrides here answer the GameContext queries with
/// constants (false, the default ScanMode), except the display name and version names, which come
/// from fields set through the setters below.
/// </summary>
internal abstract class PlayerGeneratorBase : GameContext
{
    /// <summary>
    /// Processor handed out by GetProcessor; the private SetOwner is its only writer here, so
    /// GetProcessor returns null until SetOwner has run.
    /// </summary>
    private MessageProcessor _owner;

    private bool _isEnabled;

    /// <summary>
    /// Text returned by GetDisplayName; both SetVersionDescription and MatchVersion write it, so
    /// whichever ran last decides the name.
    /// </summary>
    private string _description;

    /// <summary>
    /// GetVersionNames returns this same list reference that SetAttributeNames stored, so changes a
    /// caller makes to it are visible through both; it is null until set.
    /// </summary>
    private List<string> _additionalDescriptions;

    /// <summary>
    /// Nothing in this class increments this counter or stamps the time below; both change only
    /// through SetGenerationCount and SetLastUpdated.
    /// </summary>
    private int _executionCount;

    private DateTime _lastExecutionTime;

    /// <summary>
    /// Runs the generator.
    /// </summary>
    internal abstract void Execute();

    protected PlayerGeneratorBase()
    {
    }

    /// <summary>
    /// Gets the owner of this generator.
    /// </summary>
    public override MessageProcessor GetProcessor()
    {
        return this._owner;
    }

    private void SetOwner(MessageProcessor owner)
    {
        this._owner = owner;
    }

    /// <summary>
    /// Constant answer, so any caller that consults it never skips this generator.
    /// </summary>
    public bool ShouldSkip()
    {
        return false;
    }

    public bool GetIsEnabled()
    {
        return this._isEnabled;
    }

    public void SetIsEnabled(bool isEnabled)
    {
        this._isEnabled = isEnabled;
    }

    /// <summary>
    /// Gets the Description field for this generator.
    /// </summary>
    public override string GetDisplayName()
    {
        return this._description;
    }

    public void SetVersionDescription(string description)
    {
        this._description = description;
    }

    public override List<string> GetVersionNames()
    {
        return this._additionalDescriptions;
    }

    public void SetAttributeNames(List<string> attributeNames)
    {
        this._additionalDescriptions = attributeNames;
    }

    /// <summary>
    /// default(ScanMode) is the enum's zero value, whatever member that is.
    /// </summary>
    public override ScanMode GetPriority()
    {
        return default(ScanMode);
    }

    /// <summary>
    /// Constant false; no offset calculation is ever requested by this class.
    /// </summary>
    public bool GetUseOffsetCalculation()
    {
        return false;
    }

    internal int GetGenerationCount()
    {
        return this._executionCount;
    }

    internal void SetGenerationCount(int count)
    {
        this._executionCount = count;
    }

    internal DateTime GetLastUpdated()
    {
        return this._lastExecutionTime;
    }

    internal void SetLastUpdated(DateTime lastUpdated)
    {
        this._lastExecutionTime = lastUpdated;
    }

    /// <summary>
    /// Takes the version description from the game process.
    /// </summary>
    /// <param name="gProcess">Football Manager process</param>
    /// <param name="mode">Validation mode</param>
    /// <returns>Always false</returns>
    public override bool MatchVersion(GameProcess gProcess, ValidationMode mode)
    {
        // Every lowercase 'f' in the game's version text becomes a space before being stored as
        // the display name, e.g. "ref" becomes "re ". A null VersionDescription would throw here
        // before anything is stored.
        _description = gProcess.VersionDescription.Replace('f', ' ');
        // The result does not depend on the version, so this context always reports no match even
        // though it has recorded the description.
        return false;
    }

    /// <summary>
    /// Constant false, like HasLoadedPlayers below.
    /// </summary>
    public override bool HasValidBuildDate()
    {
        return false;
    }

    public override bool HasLoadedPlayers()
    {
        return false;
    }
}

/// <summary>
/// Holds fourteen goalkeeper attribute values.
/// </summary>
internal sealed class GoalkeeperAttributeValues
{
    /// <summary>
    /// Each of the fourteen values is reachable two ways: a named read-only property and a numbered
    /// Get/Set pair. Writes therefore go only through the SetAttributeNN methods.
    /// </summary>
    private sbyte _attribute01;
    private sbyte _attribute02;
    private sbyte _attribute03;
    private sbyte _attribute04;
    private sbyte _attribute05;
    private sbyte _attribute06;
    private sbyte _attribute07;
    private sbyte _attribute08;
    private sbyte _attribute09;
    private sbyte _attribute10;
    private sbyte _attribute11;
    private sbyte _attribute12;
    private sbyte _attribute13;
    private sbyte _attribute14;

    /// <summary>
    /// All fields start at 0 until the setters run.
    /// </summary>
    public GoalkeeperAttributeValues()
    {
    }

    /// <summary>
    /// The names map to the fields in order, from Aggression reading _attribute01 through Workrate
    /// reading _attribute14. None of these properties has a setter.
    /// </summary>
    public sbyte Aggression { get { return this._attribute01; } }
    public sbyte Anticipation { get { return this._attribute02; } }
    public sbyte Bravery { get { return this._attribute03; } }
    public sbyte Composure { get { return this._attribute04; } }
    public sbyte Concentration { get { return this._attribute05; } }
    public sbyte Creativity { get { return this._attribute06; } }
    public sbyte Decisions { get { return this._attribute07; } }
    public sbyte Determination { get { return this._attribute08; } }
    public sbyte Flair { get { return this._attribute09; } }
    public sbyte Influence { get { return this._attribute10; } }
    public sbyte OffTheBall { get { return this._attribute11; } }
    public sbyte Positioning { get { return this._attribute12; } }
    public sbyte Teamwork { get { return this._attribute13; } }
    public sbyte Workrate { get { return this._attribute14; } }

    /// <summary>
    /// The numbered accessors do no range checking; any sbyte from -128 to 127 is stored as given.
    /// </summary>
    public sbyte GetAttribute01()
    {
        return this._attribute01;
    }

    public void SetAttribute01(sbyte value)
    {
        this._attribute01 = value;
    }

    public sbyte GetAttribute02()
    {
        return this._attribute02;
    }

    public void SetAttribute02(sbyte value)
    {
        this._attribute02 = value;
    }

    public sbyte GetAttribute03()
    {
        return this._attribute03;
    }

    public void SetAttribute03(sbyte value)
    {
        this._attribute03 = value;
    }

    public sbyte GetAttribute04()
    {
        return this._attribute04;
    }

    public void SetAttribute04(sbyte value)
    {
        this._attribute04 = value;
    }

    public sbyte GetAttribute05()
    {
        return this._attribute05;
    }

    public void SetAttribute05(sbyte value)
    {
        this._attribute05 = value;
    }

    public sbyte GetAttribute06()
    {
        return this._attribute06;
    }

    public void SetAttribute06(sbyte value)
    {
        this._attribute06 = value;
    }

    public sbyte GetAttribute07()
    {
        return this._attribute07;
    }

    public void SetAttribute07(sbyte value)
    {
        this._attribute07 = value;
    }

    public sbyte GetAttribute08()
    {
        return this._attribute08;
    }

    public void SetAttribute08(sbyte value)
    {
        this._attribute08 = value;
    }

    public sbyte GetAttribute09()
    {
        return this._attribute09;
    }

    public void SetAttribute09(sbyte value)
    {
        this._attribute09 = value;
    }

    public sbyte GetAttribute10()
    {
        return this._attribute10;
    }

    public void SetAttribute10(sbyte value)
    {
        this._attribute10 = value;
    }

    public sbyte GetAttribute11()
    {
        return this._attribute11;
    }

    public void SetAttribute11(sbyte value)
    {
        this._attribute11 = value;
    }

    public sbyte GetAttribute12()
    {
        return this._attribute12;
    }

    public void SetAttribute12(sbyte value)
    {
        this._attribute12 = value;
    }

    public sbyte GetAttribute13()
    {
        return this._attribute13;
    }

    public void SetAttribute13(sbyte value)
    {
        this._attribute13 = value;
    }

    public sbyte GetAttribute14()
    {
        return this._attribute14;
    }

    public void SetAttribute14(sbyte value)
    {
        this._attribute14 = value;
    }
}

/// <summary>
/// Contains dictionaries and randomizer(a dice in literal sense) in order to serialize player attributes for
/// Wonder Kid generator.
/// </summary>
internal static class WonderKidGenerator
{
    /// <summary>
    /// One Random instance serves every roll in this class, so every draw in
    /// GeneratePlayerAttributes and RollAttributeValue advances the same sequence.
    /// </summary>
    private static readonly Random generator = new Random(); // dice

    // Probabilities for setting player attributes
    public static GeneratorProbability NormalProbabilities = new GeneratorProbability();
    /// <summary>
    /// LoadSettings replaces all three probability objects with freshly deserialized ones, so a
    /// reference to an earlier object taken elsewhere no longer reflects the settings in use.
    /// </summary>
    public static GeneratorProbability KeyProbabilities = new GeneratorProbability();
    public static GeneratorProbability AdditionalKeyProbabilities = new GeneratorProbability();

    // Dictionaries storing - key: position, value: List of key attributes
    public static Dictionary<EnumPlayerGeneralPositions, List<string>> KeyAttributesByPosition = new Dictionary<EnumPlayerGeneralPositions, List<string>>();
    /// <summary>
    /// Both dictionaries hold strings of the form "TypeName;PropertyName", which
    /// GeneratePlayerAttributes compares against attribute groups. LoadSettings clears and refills
    /// them.
    /// </summary>
    public static Dictionary<EnumPlayerGeneralPositions, List<string>> AdditionalAttributesByPosition = new Dictionary<EnumPlayerGeneralPositions, List<string>>();

    // Providing serialization process  with  proper  initial attributes.
    public static void Initialize()
    {
        // Must run before GeneratePlayerAttributes, because until then both dictionaries are empty
        // and the probability sets are blank.
        LoadSettings();
    }

    /// <summary>
    /// Tallies for the six value bands and for shots; ResetCounters zeroes them, and
    /// ReportStatistics does the same after reading them.
    /// </summary>
    private static int level1Count = 0;
    private static int level2Count = 0;
    private static int level3Count = 0;
    private static int level4Count = 0;
    private static int level5Count = 0;
    private static int level6Count = 0;
    private static int shotCount = 0;

    /// <summary>
    /// Sets all seven tallies back to zero.
    /// </summary>
    public static void ResetCounters()
    {
        level1Count = 0;
        level2Count = 0;
        level3Count = 0;
        level4Count = 0;
        level5Count = 0;
        level6Count = 0;
        shotCount = 0;
    }

    /// <summary>
    /// Turns each band tally into a percentage of _size, e.g. 30 of 200 gives 15, and the shot
    /// tally into a per-item average. Because of the double cast, a _size of 0 yields NaN or
    /// infinity rather than an exception.
    /// </summary>
    public static void ReportStatistics(GeneratorProbability  prob_p, int _size)
    {
        double lF = (level1Count / (double)_size) * 100;
        double llF = (level2Count / (double)_size) * 100;
        double lllF = (level3Count / (double)_size) * 100;
        double l4F = (level4Count / (double)_size) * 100;
        double l5F = (level5Count / (double)_size) * 100;
        double l6F = (level6Count / (double)_size) * 100;
        double shotsF = (shotCount / (double)_size);

        // Clear the counters for next test
        ResetCounters();
    }

    /// <summary>
    /// Rolls an attribute value corresponding to the given probabilities.
    /// </summary>
    /// <param name="prob_p">The value is depend on given probabilities and is in the range 1-20.</param>
    public static byte RollAttributeValue(GeneratorProbability prob_p)
    {
        // Random.Next excludes its upper bound, so the roll is a whole number from 1 to 99.
        int result = generator.Next(1, 100);

        // Bands are tested in ascending order and the first threshold above the roll wins. For
        // example, with CumulativeLevel1 at 10 and CumulativeLevel2 at 30, a roll of 25 fails the
        // first test and lands in the second band. This relies on the thresholds rising from level
        // 1 to level 6.
        if (result < prob_p.CumulativeLevel1)
        {
            return (byte)generator.Next(1, 5);
        }
        else if (result < prob_p.CumulativeLevel2)
        {
            return (byte)generator.Next(6, 8);
        }
        else if (result < prob_p.CumulativeLevel3)
        {
            return (byte)generator.Next(9, 11);
        }
        else if (result < prob_p.CumulativeLevel4)
        {
            return (byte)generator.Next(12, 14);
        }
        else if (result < prob_p.CumulativeLevel5)
        {
            return (byte)generator.Next(15, 18);
        }
        else if (result < prob_p.CumulativeLevel6)
        {
            return (byte)generator.Next(19, 20);
        }
        // Reached only when the roll is not below CumulativeLevel6; the caller then stores 0 for
        // that attribute.
        return 0;
    }

    /// <summary>
    /// Set-ups new player attributes that correspond with Football Manager Expert Handbook.
    /// Basically iterate through all properties of serialized data and set
    /// values corresponding to given probabilities. If current attribute is included in KEY attributes for certain position it is assigned value with KeyProbabilities.
    /// Attributes which are included in position specific attributes and is assigned  value with AdditionalKeyProbabilities.
    /// The rest of the attributes are set using NormalProbabilities.
    /// </summary>
    /// <param name="player_p">Instance of the current Player to be modified.</param>
    public static void GeneratePlayerAttributes(Player player_p)
    {

        // One try covers the whole generation. On an exception, the values already written to the
        // player stay and later groups are left untouched; nothing is rolled back.
        try
        {
            // First set basic player attributes

            // Set basic Current Ability and Potential Ability and reputation values
            byte genCA = (byte)generator.Next(145, 175);
            // PA is drawn from genCA up to 199, so PA is never below CA. For example, CA 160 gives
            // PA in 160..199. genCA itself is 145..174, and both fit in a byte.
            byte genPA = (byte)generator.Next(genCA, 200);
            // hRep is 6800..7999, and the other two reputations are drawn below it. For example,
            // hRep 7000 gives wRep in 2000..6999 and cRep in 1000..6999.
            short hRep = (short)generator.Next(6800, 8000);
            short wRep = (short)generator.Next(2000, hRep);
            short cRep = (short)generator.Next(1000, hRep);

            // The largest draw, hRep, goes to CurrentReputation; wRep goes to HomeReputation and
            // cRep to WorldReputation.
            player_p.CA = genCA;
            player_p.PA = genPA;
            player_p.HomeReputation = wRep;
            player_p.CurrentReputation = hRep;
            player_p.WorldReputation = cRep;

            // Keep the player at most 20 years old
            if (player_p.Age > 20)
            {
                // Moves the birth date later by the years over 20. For example, Age 23 shifts Born
                // three years forward. Players aged 20 or younger keep their date.
                player_p.Born = player_p.Born.AddYears(player_p.Age - 20);
            }

            // Now set the player specific attributes
            List<string> additionalKeyAttributes = new List<string>();
            // The position blocks below are independent ifs, not else-ifs, so a player rated above
            // 15 in several roles gathers every matching list into these two. Duplicate entries
            // can appear but only feed Contains checks.
            List<string> keyAttributes = new List<string>();

            // Concering position get the attributes we want to improve corresponding to player position
            EnumPlayerGeneralPositions pos;

            // Shared out buffer for every lookup; a position missing from a dictionary is simply
            // skipped by TryGetValue.
            List<string> tempAttributes;

            // Ratings must exceed 15 for a position's lists to be added; 15 itself does not count.
            if (player_p.Positions.Goalkeeper >15)
            {
                pos = EnumPlayerGeneralPositions.GK;

                // Add position specific and  key Goalkeeper attributes
                if (KeyAttributesByPosition.TryGetValue(pos, out tempAttributes))
                    keyAttributes.AddRange(tempAttributes);
                if (AdditionalAttributesByPosition.TryGetValue(pos, out tempAttributes))
                    additionalKeyAttributes.AddRange(tempAttributes);
            }

             // A full back needs a Defender rating and a rating on at least one side.
             if ((player_p.Positions.Defender > 15) && ((player_p.Positions.Left >15) || (player_p.Positions.Right > 15)))
            {
                pos = EnumPlayerGeneralPositions.FB;

                // Add position differing from Multiple position differing from FM Handbook
                if (KeyAttributesByPosition.TryGetValue(pos, out tempAttributes))
                    keyAttributes.AddRange(tempAttributes);

                // Add position specific and  key Full-Back and Wing-Back attributes
                if (AdditionalAttributesByPosition.TryGetValue(pos, out tempAttributes))
                    additionalKeyAttributes.AddRange(tempAttributes);
            }

            // A wing back needs Defender, WingBack and a side, so a player who qualifies here also
            // qualifies for the full-back lists above.
            if (player_p.Positions.Defender > 15 && player_p.Positions.WingBack >15)
            {
                if((player_p.Positions.Right > 15) || (player_p.Positions.Left > 15))
                {
                    pos = EnumPlayerGeneralPositions.WB;
                    // Add position differing from Multiple position differing from FM Handbook
                    if (KeyAttributesByPosition.TryGetValue(pos, out tempAttributes))
                        keyAttributes.AddRange(tempAttributes);

                    // Add position specific and  key Full-Back and Wing-Back attributes
                    if (AdditionalAttributesByPosition.TryGetValue(pos, out tempAttributes))
                        additionalKeyAttributes.AddRange(tempAttributes);
                }    
            }

            // Centre back requires Defender plus Centre; the same Centre rating also feeds the
            // attacking midfielder test below.
            if ((player_p.Positions.Defender > 15) && player_p.Positions.Centre >15)
            {
                pos = EnumPlayerGeneralPositions.CB;

                // Add position general and  key attributes
                if (KeyAttributesByPosition.TryGetValue(pos, out tempAttributes))
                    keyAttributes.AddRange(tempAttributes);

                // Add position specific and  key Default and Sweeper attributes
                if (AdditionalAttributesByPosition.TryGetValue(pos, out tempAttributes))
                    additionalKeyAttributes.AddRange(tempAttributes);
            }

            // Defensive midfielder depends on this single rating alone.
            if (player_p.Positions.DefensiveMidfielder >15)
            {
                pos = EnumPlayerGeneralPositions.DM;

                // Add position general and  key attributes
                if (KeyAttributesByPosition.TryGetValue(pos, out tempAttributes))
                    keyAttributes.AddRange(tempAttributes);

                // Add position general and  key attributes
                if (AdditionalAttributesByPosition.TryGetValue(pos, out tempAttributes))
                    additionalKeyAttributes.AddRange(tempAttributes);
            }

            // Central midfield lists depend on the Midfielder rating alone.
            if (player_p.Positions.Midfielder >15)
            {
                pos = EnumPlayerGeneralPositions.M;

                // Add position general and  key attributes
                if (KeyAttributesByPosition.TryGetValue(pos, out tempAttributes))
                    keyAttributes.AddRange(tempAttributes);

                // Add position general and  key attributes
                if (AdditionalAttributesByPosition.TryGetValue(pos, out tempAttributes))
                    additionalKeyAttributes.AddRange(tempAttributes);
            }

            // Central attacking midfielder needs AttackingMidfielder plus Centre, while the winger
            // test below needs AttackingMidfielder plus a side. A player can satisfy both.
            if ((player_p.Positions.AttackingMidfielder >15) && player_p.Positions.Centre >15)
            {
                pos = EnumPlayerGeneralPositions.AM;

                // Position general and  key attributes
                if (KeyAttributesByPosition.TryGetValue(pos, out tempAttributes))
                    keyAttributes.AddRange(tempAttributes);

                // Position specific and  key Attacking Midfielder attributes
                if (AdditionalAttributesByPosition.TryGetValue(pos, out tempAttributes))
                    additionalKeyAttributes.AddRange(tempAttributes);
            }

            if ((player_p.Positions.AttackingMidfielder > 15) && (player_p.Positions.Left >15 || player_p.Positions.Right >15 ))
            {
                pos = EnumPlayerGeneralPositions.WG;
                //Position general and  key attributes
                if (KeyAttributesByPosition.TryGetValue(pos, out tempAttributes))
                    keyAttributes.AddRange(tempAttributes);

                // Position specific and  key winger attributes
                if (AdditionalAttributesByPosition.TryGetValue(pos, out tempAttributes))
                    additionalKeyAttributes.AddRange(tempAttributes);
            }

            // One central attacker rating adds two sets of lists, FS and then TS, so both sets of
            // attributes are favoured together.
            if (player_p.Positions.AttackerCentral >15)
            {
                pos = EnumPlayerGeneralPositions.FS;

                // Position general and  key attributes
                if (KeyAttributesByPosition.TryGetValue(pos, out tempAttributes))
                    keyAttributes.AddRange(tempAttributes);

                // Position specific and  key  attributes
                if (AdditionalAttributesByPosition.TryGetValue(pos, out tempAttributes))
                    additionalKeyAttributes.AddRange(tempAttributes);

                pos = EnumPlayerGeneralPositions.TS;

                // Attack general and  key attributes
                if (KeyAttributesByPosition.TryGetValue(pos, out tempAttributes))
                    keyAttributes.AddRange(tempAttributes);

                // Attack specific and  key target man attributes
                if (AdditionalAttributesByPosition.TryGetValue(pos, out tempAttributes))
                    additionalKeyAttributes.AddRange(tempAttributes);
            }

            // Goalkeeping attributes are rolled at 15 or more, while the GK lists above need more
            // than 15. At exactly 15, this group is rolled using only whatever lists other
            // positions contributed.
            if (player_p.Positions.Goalkeeper >= 15)
            {
                // GetProperties returns the public instance properties of the runtime type. Each
                // lookup key is the type's simple name, a semicolon, then the property name, e.g.
                // "TypeName;Handling".
                Type attributeInstance = player_p.GoalKeeperAttributes.GetType();
                foreach (PropertyInfo oneAttribute in attributeInstance.GetProperties())
                {
                    // Properties without a setter are left unchanged.
                    if (!oneAttribute.CanWrite)
                        continue;

                    // The key list is checked first, so an attribute listed in both key and
                    // additional lists gets KeyProbabilities. SetValue throws if the property
                    // cannot accept an sbyte, which ends generation in the catch below.
                    if (keyAttributes.Contains(attributeInstance.Name + ';' + oneAttribute.Name))
                        oneAttribute.SetValue(player_p.GoalKeeperAttributes, (sbyte)RollAttributeValue(KeyProbabilities));
                    else if (additionalKeyAttributes.Contains(attributeInstance.Name + ';' + oneAttribute.Name))
                        oneAttribute.SetValue(player_p.GoalKeeperAttributes, (sbyte)RollAttributeValue(AdditionalKeyProbabilities));
                    else
                        oneAttribute.SetValue(player_p.GoalKeeperAttributes, (sbyte)RollAttributeValue(NormalProbabilities));
                }
            }

             // Technical attributes are rolled for every player whatever their positions, with the
             // same key, additional and normal precedence.
             Type attributeInstance2 = player_p.TechnicalAttributes.GetType();
            foreach (PropertyInfo oneAttribute in attributeInstance2.GetProperties())
            {
                if (!oneAttribute.CanWrite)
                    continue;

                if (keyAttributes.Contains(attributeInstance2.Name + ';' + oneAttribute.Name))
                    oneAttribute.SetValue(player_p.TechnicalAttributes, (sbyte)RollAttributeValue(KeyProbabilities));
                else if (additionalKeyAttributes.Contains(attributeInstance2.Name + ';' + oneAttribute.Name))
                    oneAttribute.SetValue(player_p.TechnicalAttributes, (sbyte)RollAttributeValue(AdditionalKeyProbabilities));
                else
                    oneAttribute.SetValue(player_p.TechnicalAttributes, (sbyte)RollAttributeValue(NormalProbabilities));
            }

             // Mental attributes follow the same three-way choice of probability set.
             Type attributeInstance3 = player_p.MentalAttributes.GetType();
            foreach (PropertyInfo oneAttribute in attributeInstance3.GetProperties())
            {
                if (!oneAttribute.CanWrite)
                    continue;

                if (keyAttributes.Contains(attributeInstance3.Name + ';' + oneAttribute.Name))
                    oneAttribute.SetValue(player_p.MentalAttributes, (sbyte)RollAttributeValue(KeyProbabilities));
                else if (additionalKeyAttributes.Contains(attributeInstance3.Name + ';' + oneAttribute.Name))
                    oneAttribute.SetValue(player_p.MentalAttributes, (sbyte)RollAttributeValue(AdditionalKeyProbabilities));
                else
                    oneAttribute.SetValue(player_p.MentalAttributes, (sbyte)RollAttributeValue(NormalProbabilities));
            }

             // Physical attributes are rolled the same way.
             Type attributeInstance4= player_p.PhysicalAttributes.GetType();
            foreach (PropertyInfo oneAttribute in attributeInstance4.GetProperties())
            {
                if (!oneAttribute.CanWrite)
                    continue;

                if (keyAttributes.Contains(attributeInstance4.Name + ';' + oneAttribute.Name))
                    oneAttribute.SetValue(player_p.PhysicalAttributes, (sbyte)RollAttributeValue(KeyProbabilities));
                else if (additionalKeyAttributes.Contains(attributeInstance4.Name + ';' + oneAttribute.Name))
                    oneAttribute.SetValue(player_p.PhysicalAttributes, (sbyte)RollAttributeValue(AdditionalKeyProbabilities));
                else
                    oneAttribute.SetValue(player_p.PhysicalAttributes, (sbyte)RollAttributeValue(NormalProbabilities));
            }

             // Hidden attributes draw from the same value bands as the visible ones.
             Type attributeInstance5 = player_p.HiddenAttributes.GetType();
            foreach (PropertyInfo oneAttribute in attributeInstance5.GetProperties())
            {
                if (!oneAttribute.CanWrite)
                    continue;

                if (keyAttributes.Contains(attributeInstance5.Name + ';' + oneAttribute.Name))
                    oneAttribute.SetValue(player_p.HiddenAttributes, (sbyte)RollAttributeValue(KeyProbabilities));
                else if (additionalKeyAttributes.Contains(attributeInstance5.Name + ';' + oneAttribute.Name))
                    oneAttribute.SetValue(player_p.HiddenAttributes, (sbyte)RollAttributeValue(AdditionalKeyProbabilities));
                else
                    oneAttribute.SetValue(player_p.HiddenAttributes, (sbyte)RollAttributeValue(NormalProbabilities));
            }

             // Personality attributes are rolled last; an exception in an earlier group means this
             // one keeps its old values.
             Type attributeInstance6 = player_p.PersonalityAttributes.GetType();
            foreach (PropertyInfo oneAttribute in attributeInstance6.GetProperties())
            {
                if (!oneAttribute.CanWrite)
                    continue;

                if (keyAttributes.Contains(attributeInstance6.Name + ';' + oneAttribute.Name))
                    oneAttribute.SetValue(player_p.PersonalityAttributes, (sbyte)RollAttributeValue(KeyProbabilities));
                else if (additionalKeyAttributes.Contains(attributeInstance6.Name + ';' + oneAttribute.Name))
                    oneAttribute.SetValue(player_p.PersonalityAttributes, (sbyte)RollAttributeValue(AdditionalKeyProbabilities));
                else
                    oneAttribute.SetValue(player_p.PersonalityAttributes, (sbyte)RollAttributeValue(NormalProbabilities));
            }
        }
        catch (Exception ex)
        {
            // The error is logged and the method returns normally, so callers cannot tell that
            // generation stopped partway.
            ErrorLogger.createErrorLog(ex);
        }
    }

    //Saves settings. 
    public static void SaveSettings()
    {
        // Any failure, including file access, is shown to the user as a message box with the
        // exception text instead of being thrown.
        try
        {
            //Create serializer
            XmlSerializer serializer = new XmlSerializer(typeof(WonderKidXMLFormat));

            // Prepare
            WonderKidXMLFormat serializationData = new WonderKidXMLFormat();

            // Set position data.
            List<string> tempListKey;
            // Each list is copied by reference into the matching XML field. CB goes to the DC_
            // fields and M to the MC_ fields. A position absent from the dictionary leaves its
            // field at whatever WonderKidXMLFormat sets by default.
            if (KeyAttributesByPosition.TryGetValue(EnumPlayerGeneralPositions.GK, out tempListKey))
                serializationData.GK_KeyAttributes = tempListKey;
            if (KeyAttributesByPosition.TryGetValue(EnumPlayerGeneralPositions.SW, out tempListKey))
                serializationData.SW_KeyAttributes = tempListKey;
            if (KeyAttributesByPosition.TryGetValue(EnumPlayerGeneralPositions.CB, out tempListKey))
                serializationData.DC_KeyAttributes = tempListKey;
            if (KeyAttributesByPosition.TryGetValue(EnumPlayerGeneralPositions.FB, out tempListKey))
                serializationData.FB_KeyAttributes = tempListKey;
            if (KeyAttributesByPosition.TryGetValue(EnumPlayerGeneralPositions.WB, out tempListKey))
                serializationData.WB_KeyAttributes = tempListKey;
            if (KeyAttributesByPosition.TryGetValue(EnumPlayerGeneralPositions.DM, out tempListKey))
                serializationData.DM_KeyAttributes = tempListKey;
            if (KeyAttributesByPosition.TryGetValue(EnumPlayerGeneralPositions.M, out tempListKey))
                serializationData.MC_KeyAttributes = tempListKey;
            if (KeyAttributesByPosition.TryGetValue(EnumPlayerGeneralPositions.AM, out tempListKey))
                serializationData.AM_KeyAttributes = tempListKey;
            if (KeyAttributesByPosition.TryGetValue(EnumPlayerGeneralPositions.WG, out tempListKey))
                serializationData.WG_KeyAttributes = tempListKey;
            if (KeyAttributesByPosition.TryGetValue(EnumPlayerGeneralPositions.FS, out tempListKey))
                serializationData.FS_KeyAttributes = tempListKey;
            if (KeyAttributesByPosition.TryGetValue(EnumPlayerGeneralPositions.TS, out tempListKey))
                serializationData.TS_KeyAttributes = tempListKey;
            if (KeyAttributesByPosition.TryGetValue(EnumPlayerGeneralPositions.WM, out tempListKey))
                serializationData.WM_KeyAttributes = tempListKey;

            if (AdditionalAttributesByPosition.TryGetValue(EnumPlayerGeneralPositions.GK, out tempListKey))
                serializationData.GK_AdditionalAttributes = tempListKey;
            if (AdditionalAttributesByPosition.TryGetValue(EnumPlayerGeneralPositions.SW, out tempListKey))
                serializationData.SW_AdditionalAttributes = tempListKey;
            if (AdditionalAttributesByPosition.TryGetValue(EnumPlayerGeneralPositions.CB, out tempListKey))
                serializationData.DC_AdditionalAttributes = tempListKey;
            if (AdditionalAttributesByPosition.TryGetValue(EnumPlayerGeneralPositions.FB, out tempListKey))
                serializationData.FB_AdditionalAttributes = tempListKey;
            if (AdditionalAttributesByPosition.TryGetValue(EnumPlayerGeneralPositions.WB, out tempListKey))
                serializationData.WB_AdditionalAttributes = tempListKey;
            if (AdditionalAttributesByPosition.TryGetValue(EnumPlayerGeneralPositions.DM, out tempListKey))
                serializationData.DM_AdditionalAttributes = tempListKey;
            if (AdditionalAttributesByPosition.TryGetValue(EnumPlayerGeneralPositions.M, out tempListKey))
                serializationData.MC_AdditionalAttributes = tempListKey;
            if (AdditionalAttributesByPosition.TryGetValue(EnumPlayerGeneralPositions.AM, out tempListKey))
                serializationData.AM_AdditionalAttributes = tempListKey;
            if (AdditionalAttributesByPosition.TryGetValue(EnumPlayerGeneralPositions.WG, out tempListKey))
                serializationData.WG_AdditionalAttributes = tempListKey;
            if (AdditionalAttributesByPosition.TryGetValue(EnumPlayerGeneralPositions.FS, out tempListKey))
                serializationData.FS_AdditionalAttributes = tempListKey;
            if (AdditionalAttributesByPosition.TryGetValue(EnumPlayerGeneralPositions.TS, out tempListKey))
                serializationData.TS_AdditionalAttributes = tempListKey;
            if (AdditionalAttributesByPosition.TryGetValue(EnumPlayerGeneralPositions.WM, out tempListKey))
                serializationData.WM_AdditionalAttributes = tempListKey;

            // The live probability objects themselves are serialized, not copies.
            serializationData.AdditionalKeyAttributesProbabilities = AdditionalKeyProbabilities;
            serializationData.KeyAttributesProbabilities = KeyProbabilities;
            serializationData.NormalAttributesProbabilities = NormalProbabilities;

            if (serializationData != null)
            {
                // The HandbookRTE folder is created on first save so that the StreamWriter below
                // can open its file.
                if (!Directory.Exists(Path.Combine(AppPaths.EnsureAppSupportFolder(), "HandbookRTE")))
                {
                    Directory.CreateDirectory(Path.Combine(AppPaths.EnsureAppSupportFolder(), "HandbookRTE"));
                }

                // A StreamWriter opened on a path replaces any existing file. The using block
                // disposes it even if Serialize throws.
                using (TextWriter writer = new StreamWriter(Path.Combine(AppPaths.EnsureAppSupportFolder(), "HandbookRTE", "wonderKidSettings.xml")))
                {
                    serializer.Serialize(writer, serializationData);
                    writer.Close();
                }
            }
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message);
        }
    }

    public static void LoadSettings()
    {
        try
        {
            // Load previously generated xml with serialization data
            bool shouldSaveFirst = false;
            // The user's copy in the app support folder takes priority over the bundled file.
            XmlSerializer serializer = new XmlSerializer(typeof(WonderKidXMLFormat));

            string fileName = System.IO.Path.Combine(AppPaths.EnsureAppSupportFolder(), "HandbookRTE", "wonderKidSettings.xml");
            if (!File.Exists(fileName))
            {
                // Falls back to the copy under the resource path. shouldSaveFirst then makes the
                // method write a user copy once loading succeeds, so the next load reads the user
                // file.
                fileName = System.IO.Path.Combine(AppPaths.GetResourcePath(), "HandbookRTE", "wonderKidSettings.xml");
                // No user file, fall back to the bundled settings and store them for the user
                shouldSaveFirst = true;
            }
            WonderKidXMLFormat serializationData = null;
            using (TextReader reader = new StreamReader(fileName))
            {
                // A missing file or malformed XML throws here and goes straight to the catch with
                // the previous state unchanged.
                serializationData = (WonderKidXMLFormat)serializer.Deserialize(reader);
                reader.Close();
            }

            // Setup probabilites.
            AdditionalKeyProbabilities = serializationData.AdditionalKeyAttributesProbabilities;
            // These assignments replace the probability objects outright, as described at the
            // field declarations.
            KeyProbabilities = serializationData.KeyAttributesProbabilities;
            NormalProbabilities = serializationData.NormalAttributesProbabilities;

            // Setup attributes lists obtained from file.
            KeyAttributesByPosition.Clear();
            // Clearing is required because Dictionary.Add throws on an existing key, which a
            // second call would otherwise hit at once.
            AdditionalAttributesByPosition.Clear();

            // Each field is stored exactly as deserialized, with DC_ mapped back to CB and MC_ to
            // M. GeneratePlayerAttributes later passes these lists to AddRange.
            KeyAttributesByPosition.Add(EnumPlayerGeneralPositions.GK, serializationData.GK_KeyAttributes);
            KeyAttributesByPosition.Add(EnumPlayerGeneralPositions.SW, serializationData.SW_KeyAttributes);
            KeyAttributesByPosition.Add(EnumPlayerGeneralPositions.CB, serializationData.DC_KeyAttributes);
            KeyAttributesByPosition.Add(EnumPlayerGeneralPositions.FB, serializationData.FB_KeyAttributes);
            KeyAttributesByPosition.Add(EnumPlayerGeneralPositions.WB, serializationData.WB_KeyAttributes);
            KeyAttributesByPosition.Add(EnumPlayerGeneralPositions.DM, serializationData.DM_KeyAttributes);
            KeyAttributesByPosition.Add(EnumPlayerGeneralPositions.M, serializationData.MC_KeyAttributes);
            KeyAttributesByPosition.Add(EnumPlayerGeneralPositions.WM, serializationData.WM_KeyAttributes);
            KeyAttributesByPosition.Add(EnumPlayerGeneralPositions.WG, serializationData.WG_KeyAttributes);
            KeyAttributesByPosition.Add(EnumPlayerGeneralPositions.AM, serializationData.AM_KeyAttributes);
            KeyAttributesByPosition.Add(EnumPlayerGeneralPositions.FS, serializationData.FS_KeyAttributes);
            KeyAttributesByPosition.Add(EnumPlayerGeneralPositions.TS, serializationData.TS_KeyAttributes);


            AdditionalAttributesByPosition.Add(EnumPlayerGeneralPositions.GK, serializationData.GK_AdditionalAttributes);
            AdditionalAttributesByPosition.Add(EnumPlayerGeneralPositions.SW, serializationData.SW_AdditionalAttributes);
            AdditionalAttributesByPosition.Add(EnumPlayerGeneralPositions.CB, serializationData.DC_AdditionalAttributes);
            AdditionalAttributesByPosition.Add(EnumPlayerGeneralPositions.FB, serializationData.FB_AdditionalAttributes);
            AdditionalAttributesByPosition.Add(EnumPlayerGeneralPositions.WB, serializationData.WB_AdditionalAttributes);
            AdditionalAttributesByPosition.Add(EnumPlayerGeneralPositions.DM, serializationData.DM_AdditionalAttributes);
            AdditionalAttributesByPosition.Add(EnumPlayerGeneralPositions.M, serializationData.MC_AdditionalAttributes);
            AdditionalAttributesByPosition.Add(EnumPlayerGeneralPositions.WM, serializationData.WM_AdditionalAttributes);
            AdditionalAttributesByPosition.Add(EnumPlayerGeneralPositions.AM, serializationData.AM_AdditionalAttributes);
            AdditionalAttributesByPosition.Add(EnumPlayerGeneralPositions.WG, serializationData.WG_AdditionalAttributes);
            AdditionalAttributesByPosition.Add(EnumPlayerGeneralPositions.FS, serializationData.FS_AdditionalAttributes);
            AdditionalAttributesByPosition.Add(EnumPlayerGeneralPositions.TS, serializationData.TS_AdditionalAttributes);

            // Update user's data xml file
            if (shouldSaveFirst)
                SaveSettings();
        }
        catch (Exception ex)
        {
            // Any load failure resets the key and additional probability ranges to built-in values
            // and logs the error. NormalProbabilities keeps whatever it held before.
            SetDefaultProbabilities();
            ErrorLogger.createErrorLog(ex);
        }
    }

    private static void SetDefaultProbabilities()
    {
        try
        {
            // Six band weights per set; how they become the cumulative thresholds that
            // RollAttributeValue reads is left to GeneratorProbability.
            KeyProbabilities.Range1 = 2;
            KeyProbabilities.Range2 = 3;
            KeyProbabilities.Range3 = 10;
            KeyProbabilities.Range4 = 31;
            KeyProbabilities.Range5 = 44;
            KeyProbabilities.Range6 = 11;

            AdditionalKeyProbabilities.Range1 = 2;
            AdditionalKeyProbabilities.Range2 = 3;
            AdditionalKeyProbabilities.Range3 = 20;
            AdditionalKeyProbabilities.Range4 = 40;
            AdditionalKeyProbabilities.Range5 = 30;
            AdditionalKeyProbabilities.Range6 = 5;

            // Persists the current state, including whatever the dictionaries held when loading
            // failed, to the user file. SaveSettings reports its own errors in a message box, so
            // the empty catch here only covers the Range assignments.
            SaveSettings();
        }
        catch (Exception) { } // Just catch and ignore, failure isn't important, will use defaults temporarily
    }
}
