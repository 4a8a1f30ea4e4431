// Stand-in for the maker's registration brick, which cannot be had here. It holds no licence: it
// answers from the rules that CBrickKernel32 loaded.
using System;
using Rule = RegBrickDotNetWrapper.CBrickKernel32.Rule;

namespace RegBrickDotNetWrapper
{
    public class CBrickRMWrapper
    {
        public uint Rules_GetVariantFromRef(string partNumber, ref int variant)
        {
            return Answer(rule => rule.PartNumber == partNumber, rule => rule.Variant, ref variant);
        }

        public uint Rules_GetMaxTrialNumber(int variant, ref int maxTrial)
        {
            return Answer(rule => rule.Variant == variant, rule => rule.MaxTrial, ref maxTrial);
        }

        public uint Rules_IsDemo(string partNumber, ref bool isDemo)
        {
            return Answer(rule => rule.PartNumber == partNumber, rule => rule.Demo, ref isDemo);
        }

        /// <summary>
        /// Sets the answer from the first rule that matches: 0 when one does, uint.MaxValue when none does.
        /// </summary>
        private static uint Answer<T>(Predicate<Rule> matches, Func<Rule, T> field, ref T answer)
        {
            var rule = CBrickKernel32.Rules.Find(matches);
            if (rule == null)
            {
                return uint.MaxValue;
            }

            answer = field(rule);
            return 0;
        }
    }
}
