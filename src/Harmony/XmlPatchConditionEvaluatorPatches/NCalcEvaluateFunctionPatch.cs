/*
 * Adds four condition functions to XML patch evaluation: isediting and isnotediting, which test
 * whether the game mode is world editing, and rebirth_scenario and not_rebirth_scenario, which
 * compare one string argument with the chosen scenario. The prefix matches each name and sets the
 * result on the function arguments.
 */
using HarmonyLib;
using NCalc;
using Object = UnityEngine.Object;
using System;
using System.Xml.Serialization;

namespace Harmony.XmlPatchConditionEvaluatorPatches
{
    [HarmonyPatch(typeof(XmlPatchConditionEvaluator))]
    [HarmonyPatch("NCalcEvaluateFunction")]
    public class NCalcEvaluateFunctionPatch
    {
        /// <summary>
        /// The result is true when the GameMode preference equals the edit-world mode's type name;
        /// invert negates it.
        /// </summary>
        public static void isediting(FunctionArgs _args, bool invert = false)
        {
            bool result = (GameModeEditWorld.TypeName.Equals(GamePrefs.GetString(EnumGamePrefs.GameMode)));
            if (invert)
            {
                result = !result;
            }
            _args.Result = result;
        }

        /// <summary>
        /// Throws unless there is exactly one argument that evaluates to a string. The trimmed
        /// string is compared case-sensitively with RebirthVariables.customScenario, and invert
        /// negates the result.
        /// </summary>
        public static void scenario_selected(FunctionArgs _args, bool invert = false)
        {
            if (_args.Parameters.Length != 1)
            {
                throw new ArgumentException(string.Format("Calling function {0} with invalid number of arguments ({1}, expected {2})", "scenario_selected", _args.Parameters.Length, 1));
            }
            string result = _args.Parameters[0].Evaluate() as string;
            if (result == null)
            {
                throw new ArgumentException("Calling function scenario_selected: Expected string argument");
            }
            bool a = RebirthVariables.customScenario == result.Trim();
            if (invert) { a = !a; }
            _args.Result = a;
        }


        /// <summary>
        /// Names are matched without regard to case. This method always returns true, so the
        /// original evaluator still runs afterwards for every name, including these four.
        /// </summary>
        public static bool Prefix(string _name, FunctionArgs _args, bool _ignoreCase)
        {
            if (_name.EqualsCaseInsensitive("isediting"))
                isediting(_args);
            if (_name.EqualsCaseInsensitive("isnotediting"))
                isediting(_args, true);
            if (_name.EqualsCaseInsensitive("rebirth_scenario"))
                scenario_selected(_args);
            if (_name.EqualsCaseInsensitive("not_rebirth_scenario"))
                scenario_selected(_args, true);
            return true;
        }
    }
}
