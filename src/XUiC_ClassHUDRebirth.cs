/*
 * Feeds a HUD controller's XUi bindings with text, color strings, fill amounts and visibility
 * flags for the active class and its perks, the current biome and purge figures, the held crafting
 * item, book-fragment progress, quest tier, loot stage and attribute levels. Each GetBindingValue
 * call first rebuilds all of these values from the local player's buff variables and the static
 * RebirthVariables tables. The switch at the end then returns only the value that was asked for.
 * OnOpen captures the local player, and Update then refreshes every binding each frame, so the
 * whole computation repeats for each binding on each frame. When a class is active, each call also
 * writes that class's progress into the shared "$varZalroDexClassPercUnit" constant.
 */
using InControl;
using Platform;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Scripting;
using Object = System.Object;
internal class XUiC_ClassHUDRebirth : XUiController {
    private readonly CachedStringFormatterXuiRgbaColor stealthColorFormatter = new CachedStringFormatterXuiRgbaColor();
    private readonly CachedStringFormatter<float> statfillFormatter = new CachedStringFormatter<float>((float _i) => _i.ToCultureInvariantString());
    private readonly CachedStringFormatter<int, int> statcurrentWMaxFormatterAOfB = new CachedStringFormatter<int, int>((int _i, int _i1) => string.Format("{0}/{1}", _i, _i1));
    private readonly CachedStringFormatter<float, float> statmodifiedmaxFormatter = new CachedStringFormatter<float, float>((float _f1, float _f2) => (_f1 / _f2).ToCultureInvariantString());
    /// <summary>
    /// OnOpen sets this once the game is running, and nothing else in the class assigns it. While
    /// it is null, GetBindingValue leaves the class, perk, biome and crafting values at their
    /// defaults, and Update skips refreshing.
    /// </summary>
    private EntityPlayerLocal LocalPlayer;
    private float currentTime;

    /// <summary>
    /// Builds every display string on each call, then returns the one named by bindingName. It
    /// returns true for any name the switch handles and false for any other. Because Update
    /// refreshes all bindings each frame, this preamble runs once per binding per frame. It is
    /// never cached between calls.
    /// </summary>
    public override bool GetBindingValue(ref string value, string bindingName)
    {


        // These defaults stand when LocalPlayer is null. ClassSet stays "true" and ClassFill stays
        // "0", while names, levels and percentages stay "", so the class panel is flagged on but
        // blank.
        string ClassName = "";
        string ClassLevel = "";

        string ClassSet = "true";
        string ClassColor = "";
        string ClassFill = "0";
        string ClassPerc = "";
        string Perk1Name = "";
        string Perk2Name = "";
        string Perk3Name = "";

        string Perk1Level = "";
        string Perk2Level = "";
        string Perk3Level = "";

        string Perk1Perc = "";
        string Perk2Perc = "";
        string Perk3Perc = "";

        string ZalroDexRampageMax_Cst = "";
        string ZalroDexTheyGrowStrongerKills_Cst = "";

        string BiomeName = "";

        string BiomeBackgroundColor = "";

        // Holds the active class id read from the "$ActiveClass_FR" buff variable. 0 means no
        // class, and 1 to 10 select a branch of the chain below. The book-fragment bindings read
        // it again later, where a value above 0 hides fragments while cycleArea1 is 1.
        float result = 0f;

        if (LocalPlayer != null)
        {

            // These two constants are read only inside this null check. When LocalPlayer is null,
            // rampageNum and the non-purge naturalSelectionNum therefore return "".
            ZalroDexRampageMax_Cst = RebirthVariables.localConstants["$varZalroDexRampageMax_Cst"].ToString();
            ZalroDexTheyGrowStrongerKills_Cst = RebirthVariables.localConstants["$varZalroDexTheyGrowStrongerKills_Cst"].ToString();

            result = LocalPlayer.Buffs.GetCustomVar("$ActiveClass_FR", 0f);

            // Each perk constant packs a level and a progress value into one float: the integer
            // part is the level and the fraction is the fill. The three temporaries are reused
            // across perks, so a ZalroDexPerkNPerc variable does not always hold perk N's value.
            // For example, ZalroDexPerk2Perc first holds perk 1's fraction.
            float ZalroDexPerk1Perc = 0f;
            float ZalroDexPerk2Perc = 0f;
            float ZalroDexPerk3Perc = 0f;
            int rounded = 0;

            ZalroDexPerk1Perc = RebirthVariables.localConstants["$varZalroDexPerk1PercUnit"];
            ZalroDexPerk2Perc = ZalroDexPerk1Perc % 1;
            // Example: a constant of 3.45 gives Perk1Level "3" and Perk1Perc of about "0.45". The
            // remainder is a float, so trailing digits can differ. The cast truncates toward zero.
            rounded = (int)ZalroDexPerk1Perc;

            Perk1Level = rounded.ToString();
            Perk1Perc = ZalroDexPerk2Perc.ToString();

            ZalroDexPerk2Perc = RebirthVariables.localConstants["$varZalroDexPerk2PercUnit"];
            ZalroDexPerk1Perc = ZalroDexPerk2Perc % 1;
            rounded = (int)ZalroDexPerk2Perc;

            Perk2Level = rounded.ToString();
            Perk2Perc = ZalroDexPerk1Perc.ToString();

            ZalroDexPerk3Perc = RebirthVariables.localConstants["$varZalroDexPerk3PercUnit"];
            ZalroDexPerk2Perc = ZalroDexPerk3Perc % 1;
            rounded = (int)ZalroDexPerk3Perc;

            Perk3Level = rounded.ToString();
            Perk3Perc = ZalroDexPerk2Perc.ToString();

            // The biome name serves two purposes. It is the suffix of the localization key, so
            // "desert" looks up "biome_desert", and it selects the background color below.
            string currentBiomeName = RebirthUtilities.GetBiomeName(LocalPlayer);
            
            BiomeName = Localization.Get("biome_" + currentBiomeName);

            // A name outside these five leaves BiomeBackgroundColor as "", and that "" is what
            // purgeBackgroundColor returns.
            if (currentBiomeName == "pine_forest")
            {
                BiomeBackgroundColor = "58, 105, 70";

            } else if (currentBiomeName == "desert")
            {
                BiomeBackgroundColor = "184, 181, 140";

            }
            else if (currentBiomeName == "snow")
            {
                BiomeBackgroundColor = "128, 128, 128";

            }
            else if (currentBiomeName == "wasteland")
            {
                BiomeBackgroundColor = "152, 166, 121";

            }
            else if (currentBiomeName == "burnt_forest")
            {
                BiomeBackgroundColor = "56, 56, 56";

            }


            // Each class branch copies that class's progress variable into the shared
            // "$varZalroDexClassPercUnit" constant. The block after the chain reads it back from
            // there, so a new class must set it too, or it would show the previous class's value.
            if (result == 1)
            {

                RebirthVariables.localConstants["$varZalroDexClassPercUnit"] = RebirthVariables.localVariables["$varZalroDexHunterPercUnit"];


                // Class and perk names are localized and then upper-cased. Perk slots a class
                // lacks are set to "", which drives the clearing and visibility logic further
                // down.
                ClassName = Localization.Get("ttHunter").ToUpper();
                ClassColor = "53,105,101";

                Perk1Name = Localization.Get("ttSpears").ToUpper();
                Perk2Name = Localization.Get("ttBows").ToUpper();
                Perk3Name = Localization.Get("ttLongRangeRifles").ToUpper();

            }

            else if (result == 2)
            {

                RebirthVariables.localConstants["$varZalroDexClassPercUnit"] = RebirthVariables.localVariables["$varZalroDexThugPercUnit"];

                ClassName = Localization.Get("ttThug").ToUpper();
                ClassColor = "104,105,53";

                Perk1Name = Localization.Get("ttClubs").ToUpper();
                Perk2Name = Localization.Get("ttShotguns").ToUpper();
                // An empty Perk3Name makes the checks after the chain blank perk 3's level and
                // zero its fill. It also makes perk3Visible report "false".
                Perk3Name = "";

            }

            else if (result == 3)
            {

                RebirthVariables.localConstants["$varZalroDexClassPercUnit"] = RebirthVariables.localVariables["$varZalroDexButcherPercUnit"];

                ClassName = Localization.Get("ttButcher").ToUpper();
                ClassColor = "105,53,53";

                Perk1Name = Localization.Get("ttSwords").ToUpper();
                Perk2Name = Localization.Get("ttAssaultRifles").ToUpper();
                Perk3Name = "";

            }

            else if (result == 4)
            {

                RebirthVariables.localConstants["$varZalroDexClassPercUnit"] = RebirthVariables.localVariables["$varZalroDexSoldierPercUnit"];

                ClassName = Localization.Get("ttSoldier").ToUpper();
                ClassColor = "56,105,53";

                Perk1Name = Localization.Get("ttAxes").ToUpper();
                Perk2Name = Localization.Get("ttMachineguns").ToUpper();
                Perk3Name = "";


            }

            else if (result == 5)
            {

                RebirthVariables.localConstants["$varZalroDexClassPercUnit"] = RebirthVariables.localVariables["$varZalroDexTechnogeekPercUnit"];

                ClassName = Localization.Get("ttTechnogeek").ToUpper();
                ClassColor = "74,53,105";

                Perk1Name = Localization.Get("ttBatons").ToUpper();
                Perk2Name = Localization.Get("ttRevolvers").ToUpper();
                Perk3Name = Localization.Get("ttDeployableTurrets").ToUpper();

            }

            else if (result == 6)
            {

                RebirthVariables.localConstants["$varZalroDexClassPercUnit"] = RebirthVariables.localVariables["$varZalroDexMadmanPercUnit"];

                ClassName = Localization.Get("ttMadman").ToUpper();
                ClassColor = "105,93,53";

                Perk1Name = Localization.Get("ttKnuckles").ToUpper();
                Perk2Name = Localization.Get("ttSubmachineGuns").ToUpper();
                Perk3Name = "";

            }

            else if (result == 7)
            {

                RebirthVariables.localConstants["$varZalroDexClassPercUnit"] = RebirthVariables.localVariables["$varZalroDexBuilderPercUnit"];

                ClassName = Localization.Get("ttBuilder").ToUpper();
                ClassColor = "105,53,105";

                Perk1Name = Localization.Get("ttHammers").ToUpper();
                Perk2Name = Localization.Get("ttPistols").ToUpper();
                Perk3Name = Localization.Get("ttElectricTraps").ToUpper();

            }

            else if (result == 8)
            {

                RebirthVariables.localConstants["$varZalroDexClassPercUnit"] = RebirthVariables.localVariables["$varZalroDexChefPercUnit"];

                ClassName = Localization.Get("ttChef").ToUpper();
                ClassColor = "100,100,100";

                Perk1Name = Localization.Get("ttKnives").ToUpper();
                Perk2Name = Localization.Get("ttHeavyHandguns").ToUpper();
                Perk3Name = "";

            }

            else if (result == 9)
            {

                RebirthVariables.localConstants["$varZalroDexClassPercUnit"] = RebirthVariables.localVariables["$varZalroDexWitchDoctorPercUnit"];

                ClassName = Localization.Get("ttWitchDoctor").ToUpper();
                ClassColor = "100,100,100";

                Perk1Name = Localization.Get("ttScythes").ToUpper();
                Perk2Name = Localization.Get("ttTacticalRifles").ToUpper();
                Perk3Name = Localization.Get("ttBlackMagic").ToUpper();

            }
            else if (result == 10)
            {

                RebirthVariables.localConstants["$varZalroDexClassPercUnit"] = RebirthVariables.localVariables["$varZalroDexBerserkerPercUnit"];

                ClassName = Localization.Get("ttBerserker").ToUpper();
                ClassColor = "53,105,101";

                Perk1Name = Localization.Get("ttMelee").ToUpper();
                Perk2Name = Localization.Get("ttRage").ToUpper();
                Perk3Name = "";

            }
            else
            {
                // Reached for id 0 and for any id that is not exactly 1 to 10. The comparisons are
                // exact, so a fractional id such as 1.5 also lands here. This is the only place
                // that sets ClassSet to "false", and unlike the class branches the label is not
                // upper-cased.
                ClassName = Localization.Get("ttClassNotActive");
                ClassLevel = "";
                ClassSet = "false";
                ClassColor = "30,30,30";
                ClassFill = "0";
                ClassPerc = "";
                Perk1Name = "";
                Perk2Name = "";
                Perk3Name = "";

            }

            // For an id above 0 that matched no branch, this block still runs after the else
            // branch. It then fills ClassLevel, ClassFill and ClassPerc from whatever the shared
            // constant last held.
            if (result > 0)
            {
                float ZalroDexClassPerc = 0f;
                float ClassPercVar = 0f;
                rounded = 0;
                
                // The class value uses the same packed format as the perks. Example: 4.4567 gives
                // ClassLevel "4" and ClassFill about "0.4567". ClassPerc is Truncate(0.4567 ×
                // 10000) / 100 = 45.67, shown as "45.67%", so it is cut to two decimals rather
                // than rounded.
                ZalroDexClassPerc = RebirthVariables.localConstants["$varZalroDexClassPercUnit"];
                ClassPercVar = ZalroDexClassPerc % 1;
                rounded = (int)ZalroDexClassPerc;

                ClassFill = ClassPercVar.ToString();
                ClassLevel = rounded.ToString();

                ClassPerc = (Math.Truncate(ClassPercVar * 100 * 100) / 100).ToString() + "%";

            }

            // The perk values were taken from constants before the class chain, whatever the
            // class. These checks blank the level and set the fill to "0" for any perk the class
            // lacks, so no number shows beside a hidden perk.
            if (Perk1Name == "")
            {
                Perk1Level = "";
                Perk1Perc = "0";

            }

            if (Perk2Name == "")
            {
                Perk2Level = "";
                Perk2Perc = "0";

            }

            if (Perk3Name == "")
            {
                Perk3Level = "";
                Perk3Perc = "0";

            }



        }
       

        // The book-fragment section that starts here does not depend on the class block above and
        // has its own null check on LocalPlayer.
        string BookFragmentIcon = "";
        bool isQuestClass = false;

        // CRAFTING AREA
        float selectedClass = 0f;

        string berserkerIcon = "";
        string classIcon = "";

        // percentageMelee starts empty. It gains "Berserker" plus one entry for each class whose
        // melee category key is found in localExpertiseCrafting. percentageRanged starts with the
        // nine non-Berserker classes at 0. The *BookFragmentPerc bindings index both dictionaries
        // by BookFragmentIcon.
        Dictionary<string, float> percentageMelee = new Dictionary<string, float>();

        Dictionary<string, float> percentageRanged = new Dictionary<string, float>();
        percentageRanged["Hunter"] = 0;
        percentageRanged["Thug"] = 0;
        percentageRanged["Butcher"] = 0;
        percentageRanged["Soldier"] = 0;
        percentageRanged["Technogeek"] = 0;
        percentageRanged["Madman"] = 0;
        percentageRanged["Builder"] = 0;
        percentageRanged["Chef"] = 0;
        percentageRanged["WitchDoctor"] = 0;

        if (LocalPlayer != null)
        {
            // "$FR_SelectedClass" is separate from "$ActiveClass_FR". It chooses whose book
            // fragments and progress are shown, and the fragment bindings treat 10 as Berserker.
            selectedClass = LocalPlayer.Buffs.GetCustomVar("$FR_SelectedClass", 0f);

            if (selectedClass > 0)
            {
                // The returned class name serves as the dictionary key and as part of each icon
                // and quest id. If it returned "Hunter", the icons would be
                // "FR_ClassInfoBookHunter1_icon" and "FR_ClassInfoBookHunter2_icon", and the quest
                // id would be "quest_BasicSurvival_Hunter".
                BookFragmentIcon = RebirthUtilities.GetClassNameFromID(selectedClass);

                string tquest = "quest_BasicSurvival_" + BookFragmentIcon;

                // IDs are compared case-insensitively, and the loop stops at the first match.
                // isQuestClass therefore records only whether that quest is in the journal, not
                // its state.
                for (int i = 0; i < LocalPlayer.QuestJournal.quests.Count; i++)
                {

                    if (LocalPlayer.QuestJournal.quests[i].ID.ToLower() == tquest.ToLower())
                    {
                        isQuestClass = true;
                        break;
                    }
                }


                // The held item's tag names decide which melee category's percentage is copied
                // into the Berserker slot below.
                List<string> holdingItemTags = LocalPlayer.inventory.holdingItem.ItemTags.GetTagNames();

                percentageMelee["Berserker"] = 0;

                berserkerIcon = "";

                // Each crafting key is classified by substrings of its lowercased name, tested in
                // this order. A key containing "pipe" is handled only by the pipe branch, even if
                // it also contains a word tested later. A pipe key matching none of the four
                // weapon words contributes nothing.
                foreach (string tkey in RebirthVariables.localExpertiseCrafting.Keys)
                {
                    if (tkey.ToLower().Contains("pipe"))
                    {

                        List<categoryCrafting> lcrafting = RebirthVariables.localExpertiseCrafting[tkey];

                        // Pipe and bow progress is scaled against the categoryLevel of the last
                        // level in the first entry's list, which is the top tier of that list.
                        List<craftingLevels> llevels = lcrafting[0].levels;

                        if (tkey.ToLower().Contains("rifle"))
                        {

                            // Example: a variable of 3 with a top categoryLevel of 5 gives 3 / 5 ×
                            // 100 = 60. Anything past the top tier is capped at 100, and the
                            // stored value is truncated to a whole percent.
                            float pbar1 = RebirthVariables.localVariables["$varZalroDexPipeRiflePercUnit"] / llevels[llevels.Count - 1].categoryLevel * 100;
                            if (pbar1 > 100)
                            {
                                pbar1 = 100;
                            }

                            // Hunter draws on both pipe rifles and bows, and each source replaces
                            // the stored value only when larger. The entry therefore ends as the
                            // higher of the two, whichever key is visited first.
                            if (pbar1 > percentageRanged["Hunter"])
                            {
                                percentageRanged["Hunter"] = (float)Math.Truncate(pbar1);
                            }
                            // classIcon depends only on BookFragmentIcon, so every pipe or bow key
                            // sets it to the same name. It stays "" only if no such key exists.
                            classIcon = "FR_ClassInfoBook" + BookFragmentIcon +"1_icon";
                        }
                        else if (tkey.ToLower().Contains("shotgun"))
                        {

                            float pbar1 = RebirthVariables.localVariables["$varZalroDexPipeShotgunPercUnit"] / llevels[llevels.Count - 1].categoryLevel * 100;
                            if (pbar1 > 100)
                            {
                                pbar1 = 100;
                            }

                            percentageRanged["Thug"] = (float)Math.Truncate(pbar1);
                            classIcon = "FR_ClassInfoBook" + BookFragmentIcon + "1_icon";

                        }

                        else if (tkey.ToLower().Contains("pistol"))
                        {

                            float pbar1 = RebirthVariables.localVariables["$varZalroDexPipePistolPercUnit"] / llevels[llevels.Count - 1].categoryLevel * 100;
                            if (pbar1 > 100)
                            {
                                pbar1 = 100;
                            }

                            // One pipe-pistol value is shared by three classes, just as the
                            // machinegun value below is shared by four.
                            percentageRanged["Technogeek"] = (float)Math.Truncate(pbar1);
                            percentageRanged["Builder"] = (float)Math.Truncate(pbar1);
                            percentageRanged["Chef"] = (float)Math.Truncate(pbar1);
                            classIcon = "FR_ClassInfoBook" + BookFragmentIcon + "1_icon";

                        }
                        else if (tkey.ToLower().Contains("machinegun"))
                        {

                            float pbar1 = RebirthVariables.localVariables["$varZalroDexPipeMachinegunPercUnit"] / llevels[llevels.Count - 1].categoryLevel * 100;
                            if (pbar1 > 100)
                            {
                                pbar1 = 100;
                            }

                            percentageRanged["Butcher"] = (float)Math.Truncate(pbar1);
                            percentageRanged["Soldier"] = (float)Math.Truncate(pbar1);
                            percentageRanged["Madman"] = (float)Math.Truncate(pbar1);
                            percentageRanged["WitchDoctor"] = (float)Math.Truncate(pbar1);
                            classIcon = "FR_ClassInfoBook" + BookFragmentIcon + "1_icon";

                        }

                    } else if (tkey.ToLower().Contains("bows"))
                    {
                        List<categoryCrafting> lcrafting = RebirthVariables.localExpertiseCrafting[tkey];

                        List<craftingLevels> llevels = lcrafting[0].levels;

                        float pbar1 = RebirthVariables.localVariables["$varZalroDexBowsPercUnit"] / llevels[llevels.Count - 1].categoryLevel * 100;
                        if (pbar1 > 100)
                        {
                            pbar1 = 100;
                        }

                        if (pbar1 > percentageRanged["Hunter"])
                        {
                            percentageRanged["Hunter"] = (float)Math.Truncate(pbar1);
                        }
                        classIcon = "FR_ClassInfoBook" + BookFragmentIcon + "1_icon";
                    } else if (tkey.ToLower().Contains("spears"))
                    {
                        List<categoryCrafting> lcrafting = RebirthVariables.localExpertiseCrafting[tkey];

                        // Melee categories use a different divisor from ranged ones. They divide
                        // by the first level of the second entry, while ranged categories divide
                        // by the last level of the first entry. Example: a spears variable of 2
                        // with that categoryLevel at 4 gives 50.
                        List<craftingLevels> llevels = lcrafting[1].levels;

                        float pbar1 = RebirthVariables.localVariables["$varZalroDexSpearsPercUnit"] / llevels[0].categoryLevel * 100;
                        if (pbar1 > 100)
                        {
                            pbar1 = 100;
                        }
                        
                        percentageMelee["Hunter"] = (float)Math.Truncate(pbar1);

                        // If any tag on the held item contains "spear", the spears percentage and
                        // the Hunter melee icon are copied to the Berserker slot. Every melee
                        // category repeats this with its own word. If several categories match the
                        // held item, the one visited last wins.
                        for (int j = 0; j < holdingItemTags.Count; j++)
                        {
                            if (holdingItemTags[j].ToLower().Contains("spear"))
                            {
                                percentageMelee["Berserker"] = (float)Math.Truncate(pbar1);
                                berserkerIcon = "FR_ClassInfoBookHunter2_icon";
                                break;
                            }
                        }

                    } else if (tkey.ToLower().Contains("clubs"))
                    {
                        List<categoryCrafting> lcrafting = RebirthVariables.localExpertiseCrafting[tkey];

                        List<craftingLevels> llevels = lcrafting[1].levels;

                        float pbar1 = RebirthVariables.localVariables["$varZalroDexClubsPercUnit"] / llevels[0].categoryLevel * 100;
                        if (pbar1 > 100)
                        {
                            pbar1 = 100;
                        }

                        percentageMelee["Thug"] = (float)Math.Truncate(pbar1);

                        for (int j = 0; j < holdingItemTags.Count; j++)
                        {
                            if (holdingItemTags[j].ToLower().Contains("club"))
                            {
                                percentageMelee["Berserker"] = (float)Math.Truncate(pbar1);
                                berserkerIcon = "FR_ClassInfoBookThug2_icon";
                                break;
                            }
                        }
                    } else if (tkey.ToLower().Contains("swords"))
                    {
                        List<categoryCrafting> lcrafting = RebirthVariables.localExpertiseCrafting[tkey];

                        List<craftingLevels> llevels = lcrafting[1].levels;

                        float pbar1 = RebirthVariables.localVariables["$varZalroDexSwordsPercUnit"] / llevels[0].categoryLevel * 100;
                        if (pbar1 > 100)
                        {
                            pbar1 = 100;
                        }

                        percentageMelee["Butcher"] = (float)Math.Truncate(pbar1);

                        for (int j = 0; j < holdingItemTags.Count; j++)
                        {
                            if (holdingItemTags[j].ToLower().Contains("sword"))
                            {
                                percentageMelee["Berserker"] = (float)Math.Truncate(pbar1);
                                berserkerIcon = "FR_ClassInfoBookButcher2_icon";
                                break;
                            }
                        }
                    } else if (tkey.ToLower().Contains("axes"))
                    {
                        List<categoryCrafting> lcrafting = RebirthVariables.localExpertiseCrafting[tkey];

                        List<craftingLevels> llevels = lcrafting[1].levels;

                        float pbar1 = RebirthVariables.localVariables["$varZalroDexAxesPercUnit"] / llevels[0].categoryLevel * 100;
                        if (pbar1 > 100)
                        {
                            pbar1 = 100;
                        }

                        percentageMelee["Soldier"] = (float)Math.Truncate(pbar1);

                        for (int j = 0; j < holdingItemTags.Count; j++)
                        {
                            // This is substring matching, so any tag containing the letters "axe"
                            // anywhere counts. Tag names therefore decide which category claims
                            // the Berserker slot.
                            if (holdingItemTags[j].ToLower().Contains("axe"))
                            {
                                percentageMelee["Berserker"] = (float)Math.Truncate(pbar1);
                                berserkerIcon = "FR_ClassInfoBookSoldier2_icon";
                                break;
                            }
                        }
                    } else if (tkey.ToLower().Contains("batons"))
                    {
                        List<categoryCrafting> lcrafting = RebirthVariables.localExpertiseCrafting[tkey];

                        List<craftingLevels> llevels = lcrafting[1].levels;

                        float pbar1 = RebirthVariables.localVariables["$varZalroDexBatonsPercUnit"] / llevels[0].categoryLevel * 100;
                        if (pbar1 > 100)
                        {
                            pbar1 = 100;
                        }

                        percentageMelee["Technogeek"] = (float)Math.Truncate(pbar1);

                        for (int j = 0; j < holdingItemTags.Count; j++)
                        {
                            if (holdingItemTags[j].ToLower().Contains("baton"))
                            {
                                percentageMelee["Berserker"] = (float)Math.Truncate(pbar1);
                                berserkerIcon = "FR_ClassInfoBookTechnogeek2_icon";
                                break;
                            }
                        }
                    } else if (tkey.ToLower().Contains("knuckles"))
                    {
                        List<categoryCrafting> lcrafting = RebirthVariables.localExpertiseCrafting[tkey];

                        List<craftingLevels> llevels = lcrafting[1].levels;

                        float pbar1 = RebirthVariables.localVariables["$varZalroDexKnucklesPercUnit"] / llevels[0].categoryLevel * 100;
                        if (pbar1 > 100)
                        {
                            pbar1 = 100;
                        }

                        percentageMelee["Madman"] = (float)Math.Truncate(pbar1);

                        for (int j = 0; j < holdingItemTags.Count; j++)
                        {
                            if (holdingItemTags[j].ToLower().Contains("knuckle"))
                            {
                                percentageMelee["Berserker"] = (float)Math.Truncate(pbar1);
                                berserkerIcon = "FR_ClassInfoBookMadman2_icon";
                                break;
                            }
                        }
                    } else if (tkey.ToLower().Contains("hammers"))
                    {
                        List<categoryCrafting> lcrafting = RebirthVariables.localExpertiseCrafting[tkey];

                        List<craftingLevels> llevels = lcrafting[1].levels;

                        float pbar1 = RebirthVariables.localVariables["$varZalroDexHammersPercUnit"] / llevels[0].categoryLevel * 100;
                        if (pbar1 > 100)
                        {
                            pbar1 = 100;
                        }

                        percentageMelee["Builder"] = (float)Math.Truncate(pbar1);

                        for (int j = 0; j < holdingItemTags.Count; j++)
                        {
                            if (holdingItemTags[j].ToLower().Contains("hammer"))
                            {
                                percentageMelee["Berserker"] = (float)Math.Truncate(pbar1);
                                berserkerIcon = "FR_ClassInfoBookBuilder2_icon";
                                break;
                            }
                        }
                    } else if (tkey.ToLower().Contains("knives"))
                    {
                        List<categoryCrafting> lcrafting = RebirthVariables.localExpertiseCrafting[tkey];

                        List<craftingLevels> llevels = lcrafting[1].levels;

                        float pbar1 = RebirthVariables.localVariables["$varZalroDexKnivesPercUnit"] / llevels[0].categoryLevel * 100;
                        if (pbar1 > 100)
                        {
                            pbar1 = 100;
                        }

                        percentageMelee["Chef"] = (float)Math.Truncate(pbar1);

                        for (int j = 0; j < holdingItemTags.Count; j++)
                        {
                            if (holdingItemTags[j].ToLower().Contains("knife"))
                            {
                                percentageMelee["Berserker"] = (float)Math.Truncate(pbar1);
                                berserkerIcon = "FR_ClassInfoBookChef2_icon";
                                break;
                            }
                        }
                    } else if (tkey.ToLower().Contains("scythes"))
                    {
                        List<categoryCrafting> lcrafting = RebirthVariables.localExpertiseCrafting[tkey];

                        List<craftingLevels> llevels = lcrafting[1].levels;

                        float pbar1 = RebirthVariables.localVariables["$varZalroDexScythesPercUnit"] / llevels[0].categoryLevel * 100;
                        if (pbar1 > 100)
                        {
                            pbar1 = 100;
                        }

                        percentageMelee["WitchDoctor"] = (float)Math.Truncate(pbar1);

                        for (int j = 0; j < holdingItemTags.Count; j++)
                        {
                            if (holdingItemTags[j].ToLower().Contains("scythe"))
                            {
                                percentageMelee["Berserker"] = (float)Math.Truncate(pbar1);
                                berserkerIcon = "FR_ClassInfoBookWitchDoctor2_icon";
                                break;
                            }
                        }
                    }

                }

            }
                      
        }

        // Every case sets value and returns true. Names not listed fall through to return false.
        switch (bindingName)
        {


            case "isPurge":
                // The scenario is compared case-sensitively with "purge", and bool.ToString yields
                // "True" or "False".
                value = (RebirthVariables.customScenario == "purge").ToString();
                return true;

            case "purgeBackgroundColor":
                value = BiomeBackgroundColor;
                return true;

            case "purgeBackgroundFill":
                // Example: 45 gives "0.45", and 130 is capped to give "1". Values below 0 are not
                // clamped.
                float tPerc = RebirthVariables.purgeDisplayPercentage;
                if (tPerc > 100)
                {
                    tPerc = 100;
                }
                value = (tPerc / 100).ToString();
                return true;

            case "biomeName":
                value = BiomeName.ToUpper();
                return true;
            
            case "purgePerc":
                // The value is rounded to one decimal before the cap: 45.67 gives "45.7%", and
                // 100.04 rounds to 100 and shows "100%".
                double purgePercentage = Math.Round(RebirthVariables.purgeDisplayPercentage, 1);
                if (purgePercentage > 100)
                {
                    purgePercentage = 100;
                }
                value = purgePercentage.ToString() + "%";
                return true;

            case "purgeLabel":
                value = RebirthVariables.purgeLabel;
                return true;

            // The crafting-item bindings share one rule. Outside a quest class, the held item
            // shows whenever RebirthVariables.holdingItem is set. For a quest class, it shows only
            // while cycleArea1 is 1, leaving the slot to the book fragments while cycleArea1 is 0.
            // Hidden states give "", "0", or the color "0,0,0,0".
            case "craftingItem":

                if(!isQuestClass)
                {
                    if (RebirthVariables.holdingItem != "")
                    {
                        value = "ui_game_symbol_" + RebirthVariables.holdingItemIcon;
                    }
                    else
                    {
                        value = "";
                    }

                } else
                {
                    // In this binding the quest-class path tests holdingItemIcon, while the path
                    // above and the other crafting bindings test holdingItem.
                    if (RebirthVariables.cycleArea1 == 1)
                    {
                        if (RebirthVariables.holdingItemIcon != "")
                        {
                            value = "ui_game_symbol_" + RebirthVariables.holdingItemIcon;
                        }
                        else
                        {
                            value = "";
                        }

                    } else
                    {
                        value = "";
                    }
                   
                }


                return true;

            case "craftingItemQuality":

                if (!isQuestClass)
                {
                    if (RebirthVariables.holdingItem != "")
                    {
                        
                        value = RebirthVariables.holdingItemQuality.ToString();
                        

                    }
                    else
                    {
                        value = "";
                    }
                } else
                {
                    if (RebirthVariables.cycleArea1 == 1)
                    {
                        if (RebirthVariables.holdingItem != "")
                        {

                            value = RebirthVariables.holdingItemQuality.ToString();


                        }
                        else
                        {
                            value = "";
                        }
                    } else
                    {
                        value = "";
                    }
                }

                return true;


            case "craftingItemColor":

                if (!isQuestClass)
                {
                    if (RebirthVariables.holdingItem != "")
                    {
                        
                        value = RebirthVariables.holdingItemColor;
                        


                    }
                    else
                    {
                        value = "0,0,0,0";
                    }

                } else
                {
                    if (RebirthVariables.cycleArea1 == 1)
                    {
                        if (RebirthVariables.holdingItem != "")
                        {

                            value = RebirthVariables.holdingItemColor;



                        }
                        else
                        {
                            value = "0,0,0,0";
                        }
                    } else
                    {
                        value = "0,0,0,0";
                    }
                }


                return true;

            case "craftingItemColorPerc":

                if (!isQuestClass)
                {
                    if (RebirthVariables.holdingItem != "")
                    {

                        value = RebirthVariables.holdingItemPerc.ToString();


                    }
                    else
                    {
                        value = "0";
                    }
                }
                else
                {
                    if (RebirthVariables.cycleArea1 == 1)
                    {
                        if (RebirthVariables.holdingItem != "")
                        {

                            value = RebirthVariables.holdingItemPerc.ToString();


                        }
                        else
                        {
                            value = "0";
                        }
                    }
                    else
                    {
                        value = "0";
                    }
                }


                return true;

            case "shouldCraft":

                if (!isQuestClass)
                {
                    if (RebirthVariables.holdingItem != "")
                    {

                        // shouldCraft passes holdingItemCraftIcon straight through when the item
                        // is shown, and "0" otherwise.
                        value = RebirthVariables.holdingItemCraftIcon;


                    }
                    else
                    {
                        value = "0";
                    }
                }
                else
                {
                    if (RebirthVariables.cycleArea1 == 1)
                    {
                        if (RebirthVariables.holdingItem != "")
                        {

                            value = RebirthVariables.holdingItemCraftIcon;


                        }
                        else
                        {
                            value = "0";
                        }
                    }
                    else
                    {
                        value = "0";
                    }
                }


                return true;

            case "craftingItemColorBackground":

                if (!isQuestClass)
                {
                    if (RebirthVariables.holdingItem != "")
                    {
                        // A fixed background color string is used whenever the item is shown, and
                        // "0,0,0,0" whenever it is hidden.
                        value = "50,50,50,255";
                    }
                    else
                    {
                        value = "0,0,0,0";
                    }

                }
                else
                {
                    if (RebirthVariables.cycleArea1 == 1)
                    {
                        if (RebirthVariables.holdingItem != "")
                        {
                            value = "50,50,50,255";
                        }
                        else
                        {
                            value = "0,0,0,0";
                        }
                    }
                    else
                    {
                        value = "0,0,0,0";
                    }
                }


                return true;


            // A fragment shows only when a class is selected and its basic survival quest is in
            // the journal. With cycleArea1 at 0 it always shows. With cycleArea1 at 1 it shows
            // only when no class is active and the held item is not craftable, so the crafting
            // item and the fragments alternate.
            case "meleeBookFragment":

                if (selectedClass > 0)
                {
                    if (isQuestClass)
                    {
                        if (RebirthVariables.cycleArea1 == 0)
                        {
                            // Berserker (10) has no fixed melee icon. It uses berserkerIcon, which
                            // follows the held weapon and is "" when no melee tag matched.
                            if(selectedClass == 10)
                            {
                                value = berserkerIcon;
                            } else
                            {
                                value = "FR_ClassInfoBook" + BookFragmentIcon + "2_icon";
                            }
                        } else
                        {
                            if(result > 0)
                            {
                                value = "";
                            } else
                            {
                                // isCraftableItem and cycleArea1 come from RebirthVariables. This
                                // controller only reads them to decide which of the two displays
                                // owns the slot.
                                if (RebirthVariables.isCraftableItem)
                                {
                                    value = "";

                                }
                                else
                                {
                                    if(selectedClass == 10)
                                    {
                                        value = berserkerIcon;
                                    } else
                                    {
                                        value = "FR_ClassInfoBook" + BookFragmentIcon + "2_icon";
                                    }

                                }
                            }
                            

                        }
                    }
                    else
                    {
                        value = "";
                    }


                }
                else
                {
                    value = "";
                }


                return true;

            case "rangedBookFragment":

                if (selectedClass > 0)
                {
                    if (isQuestClass)
                    {
                        if (RebirthVariables.cycleArea1 == 0)
                        {
                            // classIcon is "" when no pipe or bow key was found, so the ranged
                            // fragment is blank even in this branch.
                            value = classIcon;
                        } else
                        {
                            if (RebirthVariables.isCraftableItem)
                            {
                                value = "";

                            }
                            else
                            {
                                // Here craftability is checked before the active class, the
                                // reverse of the melee case. Both orders still yield "" whenever
                                // either condition holds.
                                if(result > 0)
                                {
                                    value = "";
                                } else
                                {
                                    value = classIcon;
                                }

                            }
                        }


                        

                    }
                    else
                    {
                        value = "";
                    }


                }
                else
                {
                    value = "";
                }


                return true;

            case "meleeBookFragmentPerc":

                if (selectedClass > 0)
                {
                    if (isQuestClass)
                    {
                        if (RebirthVariables.cycleArea1 == 0)
                        {
                            value = percentageMelee[BookFragmentIcon].ToString() + "%";
                            // Stored percentages are truncated floats, so only an exact 100 prints
                            // as "100" and gets wrapped in the color markup. A 99.9 was stored as
                            // 99 and stays plain.
                            if(percentageMelee[BookFragmentIcon].ToString() == "100")
                            {
                                value = "[9f5ec4]" + value + "[-]";
                            }

                            // Berserker's percentage is hidden when no held-item tag matched a
                            // melee category, even though its entry holds 0.
                            if(selectedClass == 10 && berserkerIcon == "")
                            {
                                value = "";
                            }
                        }
                        else
                        {
                            if(RebirthVariables.isCraftableItem)
                            {
                                value = "";

                            } else
                            {
                                if(result > 0)
                                {
                                    value = "";
                                } else
                                {
                                    value = percentageMelee[BookFragmentIcon].ToString() + "%";
                                    if (percentageMelee[BookFragmentIcon].ToString() == "100")
                                    {
                                        value = "[9f5ec4]" + value + "[-]";
                                    }

                                    if (selectedClass == 10 && berserkerIcon == "")
                                    {
                                        value = "";
                                    }

                                }
                            }


                            
                        }



                    }
                    else
                    {
                        value = "";
                    }


                }
                else
                {
                    value = "";
                }


                return true;

            case "rangedBookFragmentPerc":

                // Berserker (10) is excluded here because percentageRanged has no Berserker entry.
                if (selectedClass > 0 && selectedClass != 10)
                {
                    if (isQuestClass)
                    {


                        if (RebirthVariables.cycleArea1 == 0)
                        {
                            value = percentageRanged[BookFragmentIcon].ToString() + "%";
                            if (percentageRanged[BookFragmentIcon].ToString() == "100")
                            {
                                value = "[9f5ec4]" + value + "[-]";
                            }

                        }
                        else
                        {
                            if (RebirthVariables.isCraftableItem)
                            {
                                value = "";

                            }
                            else
                            {
                                if(result > 0)
                                {
                                    value = "";
                                } else
                                {
                                    value = percentageRanged[BookFragmentIcon].ToString() + "%";
                                    if (percentageRanged[BookFragmentIcon].ToString() == "100")
                                    {
                                        value = "[9f5ec4]" + value + "[-]";
                                    }
                                }
                                                                
                            }

                            
                        }

                    }
                    else
                    {
                        value = "";
                    }


                }
                else
                {
                    value = "";
                }


                return true;

            case "lootStage":
                value = "";
                if (LocalPlayer != null && XUi.IsGameRunning())
                {
                    // The localized format string receives the highest party loot stage as its
                    // only argument. The IsGameRunning check keeps this empty outside a running
                    // game.
                    value = string.Format(Localization.Get("xuiLootstageDescription_FR", false), LocalPlayer.GetHighestPartyLootStage(0f, 0f));
                }

                return true;

            case "playerLevel":
                value = "";
                if (LocalPlayer != null && XUi.IsGameRunning())
                {
                    // The format receives two arguments: the player level as a string, then
                    // RebirthVariables.displayGamestageLabel.
                    value = string.Format(Localization.Get("xuiPlayerLevelDescription_FR", false), LocalPlayer.Progression.Level.ToString(), RebirthVariables.displayGamestageLabel);
                }
                return true;

            case "scenarioIcon":
                value = "ui_game_symbol_fetch_loot";
                if(RebirthVariables.customScenario == "purge")
                {
                    value = "ui_game_symbol_purgesupplies";
                }

                return true;

            case "questProgression":

                value = "";
                if (LocalPlayer != null && XUi.IsGameRunning())
                {
                    if (RebirthVariables.customScenario == "purge")
                    {
                        // Multiplication binds first. Example: 50 base kills,
                        // "$purgeKillsIncrement" at 2 with an increment of 10, and "$ModPurge" at
                        // 1 give 50 + 20 − 10 = 60 kills for this stage.
                        float maxForThisStage = RebirthVariables.purgeAirDropNumKills + LocalPlayer.Buffs.GetCustomVar("$purgeKillsIncrement", 0f) * RebirthVariables.purgeAirDropNumKillsIncrement - LocalPlayer.Buffs.GetCustomVar("$ModPurge", 0f) * 10f;




                        float maxConsecutives = LocalPlayer.Buffs.GetCustomVar("$purgeKills", 0f);
                        // With "$purgeKills" at 25, this leaves 35, displayed as ": 35/60" plus
                        // the localized kills word inside color markup. A negative remainder is
                        // shown as 0.
                        float remainingForSuperFetchQuest = maxForThisStage - maxConsecutives;

                        if (remainingForSuperFetchQuest < 0)
                        {
                            remainingForSuperFetchQuest = 0;
                        }

                        value = string.Format(": [8568ab]{0}[-]/[a4e37d]{1}[-] {2}", remainingForSuperFetchQuest, maxForThisStage, Localization.Get("ttkills"));

                    }
                    else
                    {


                        int neededToNextTier = RebirthVariables.customJobsToNextTier;
                        int currentQuestPoints = LocalPlayer.QuestJournal.GetQuestFactionPoints(1);
                        int currentTierLevel = LocalPlayer.QuestJournal.GetCurrentFactionTier(1);

                        int counter = 0;


                        // Cumulative points needed to finish the current tier: the sum of i ×
                        // neededToNextTier for i = 1 to the tier. Example: 10 per step at tier 2
                        // gives 10 + 20 = 30.
                        for (int i = 1; i <= currentTierLevel; i++)
                        {
                            counter += i * neededToNextTier;
                        }

                        // Continuing the example with 25 points: neededExtra is 5, modder is 5 / 2
                        // = 2 by integer division, and leftNumbers becomes 10 − 2 = 8.
                        int neededExtra = counter - currentQuestPoints;

                        int modder = neededExtra / currentTierLevel;
                        int extraPoints = counter - neededExtra;

                        // A shortfall smaller than the tier would divide down to 0, so modder is
                        // forced to 1 instead. Example: tier 2 with neededExtra 1 gives modder 1
                        // and leftNumbers 9.
                        if (neededExtra > 0 && neededExtra < currentTierLevel)
                        {
                            modder = 1;
                        }

                        int leftNumbers = neededToNextTier - modder;

                        // Points past the cumulative threshold make neededExtra and modder
                        // negative, which pushes leftNumbers above neededToNextTier. This cap
                        // holds it at neededToNextTier.
                        if (leftNumbers > neededToNextTier)
                        {
                            leftNumbers = neededToNextTier;
                        }
                        // The tier is read again and shown as a Roman numeral, followed by
                        // leftNumbers and neededToNextTier.
                        value = string.Format(Localization.Get("xuiQuestTierDescription_FR"), ValueDisplayFormatters.RomanNumber(LocalPlayer.QuestJournal.GetCurrentFactionTier(1)), leftNumbers, neededToNextTier);

                    }

                }



                return true;

            // The class and perk cases only return the strings prepared before the switch, so
            // their values reflect the rules applied there.
            case "className":
                value = ClassName;
                return true;

            case "classLevel":
                value = ClassLevel;
                return true;

            case "classSet":
                value = ClassSet;
                return true;

            case "classPerc":
                value = ClassPerc;
                return true;

            case "classBackgroundColor":
                value = ClassColor;
                return true;

            case "classBackgroundFill":
                value = ClassFill;
                return true;

            case "perk1Name":
                value = Perk1Name;
                return true;

            case "perk2Name":
                value = Perk2Name;
                return true;

            case "perk3Name":
                value = Perk3Name;
                return true;

            case "perk1Level":
                value = Perk1Level;
                return true;

            case "perk2Level":
                value = Perk2Level;
                return true;

            case "perk3Level":
                value = Perk3Level;
                return true;

            case "perk1Perc":
                value = Perk1Perc;
                return true;

            case "perk2Perc":
                value = Perk2Perc;
                return true;

            case "perk3Perc":
                value = Perk3Perc;
                return true;

            case "perk1Visible":
                value = "false";
                // Trim means a whitespace-only name also hides the perk. The same test is repeated
                // for perks 2 and 3.
                if (Perk1Name.Trim().Length > 0)
                {
                    value = "true";
                }
                return true;

            case "perk2Visible":
                value = "false";
                if (Perk2Name.Trim().Length > 0)
                {
                    value = "true";
                }
                return true;

            case "perk3Visible":
                value = "false";
                if (Perk3Name.Trim().Length > 0)
                {
                    value = "true";
                }
                return true;

            case "strengthLvl":
                // Attribute values use the same packed format as perks. The int cast gives the
                // level, so 7.8 shows "7", and the matching Perc case gives about 0.8.
                value = ((int)RebirthVariables.localVariables["$varZalroDexStrengthPercUnit"]).ToString();
                return true;

            case "dexterityLvl":
                value = ((int)RebirthVariables.localVariables["$varZalroDexDexterityPercUnit"]).ToString();
                return true;

            case "constitutionLvl":
                value = ((int)RebirthVariables.localVariables["$varZalroDexConstitutionPercUnit"]).ToString();
                return true;

            case "intelligenceLvl":
                value = ((int)RebirthVariables.localVariables["$varZalroDexIntelligencePercUnit"]).ToString();
                return true;

            case "charismaLvl":
                value = ((int)RebirthVariables.localVariables["$varZalroDexCharismaPercUnit"]).ToString();
                return true;

            case "strengthPerc":
                value = (RebirthVariables.localVariables["$varZalroDexStrengthPercUnit"] % 1).ToString();
                return true;

            case "dexterityPerc":
                value = (RebirthVariables.localVariables["$varZalroDexDexterityPercUnit"] % 1).ToString();
                return true;

            case "constitutionPerc":
                value = (RebirthVariables.localVariables["$varZalroDexConstitutionPercUnit"] % 1).ToString();
                return true;

            case "intelligencePerc":
                value = (RebirthVariables.localVariables["$varZalroDexIntelligencePercUnit"] % 1).ToString();
                return true;

            case "charismaPerc":
                value = (RebirthVariables.localVariables["$varZalroDexCharismaPercUnit"] % 1).ToString();
                return true;

            case "rampageNum":
                value = ZalroDexRampageMax_Cst;
                return true;

            // naturalSelectionPos, naturalSelectionLabel and naturalSelectionNum each switch on
            // the purge scenario. This one returns one of two fixed strings.
            case "naturalSelectionPos":
                if (RebirthVariables.customScenario == "purge")
                {
                    value = "95";
                    return true;
                }
                value = "108";
                return true;

            case "naturalSelectionLabel":
                if (RebirthVariables.customScenario == "purge")
                {
                    value = Localization.Get("PurgedLabel");
                    return true;
                }
                value = Localization.Get("NaturalSelectionLabel");
                return true;

            case "naturalSelectionNum":
                // In purge with a player, this shows the "$totalPurgeKills" buff variable.
                // Otherwise it falls back to the constant read at the top, which is "" when
                // LocalPlayer was null.
                if (LocalPlayer != null)
                {
                    if (RebirthVariables.customScenario == "purge")
                    {
                        value = LocalPlayer.Buffs.GetCustomVar("$totalPurgeKills", 0f).ToString();
                        return true;
                    }                  
                }
                value = ZalroDexTheyGrowStrongerKills_Cst;
                return true;




        }

        // Reports a binding name that none of the cases handles.
        return false;
    }

    /// <summary>
    /// Captures the local player only while the game is running and only if none is set yet. The
    /// casts make the null test use Unity's object equality, which also treats a destroyed object
    /// as null. IsDirty plus RefreshBindings(true) push fresh values as soon as the window opens.
    /// </summary>
    public override void OnOpen()
    {
        base.OnOpen();
        if ((UnityEngine.Object)LocalPlayer == (UnityEngine.Object)null && XUi.IsGameRunning())
            LocalPlayer = this.xui.playerUI.entityPlayer;
        this.IsDirty = true;
        this.RefreshBindings(true);
    }

    /// <summary>
    /// Refreshes every binding each frame while a player is set, so GetBindingValue's full preamble
    /// runs once per binding per frame. LocalPlayer is assigned only in OnOpen, so a window opened
    /// before the game runs stays unrefreshed until it is opened again.
    /// </summary>
    public override void Update(float _dt)
    {
        this.currentTime -= _dt;
        base.Update(_dt);

        if ((UnityEngine.Object)this.LocalPlayer == (UnityEngine.Object)null)
            return;
        this.RefreshBindings(true);
    }
}
