// Stand-in for the maker's registration brick, which cannot be had here. It holds no licence: it
// answers from the rules that CBrickKernel32 loaded.
namespace RegBrickDotNetWrapper
{
    public class CBrickRMWrapper
    {
        private const uint Found = 0;
        private const uint NotFound = uint.MaxValue;

        public uint Rules_GetVariantFromRef(string partNumber, ref int variant)
        {
            int index = CBrickKernel32.Rules.FindIndex(rule => rule.PartNumber == partNumber);
            if (index < 0)
            {
                return NotFound;
            }

            variant = CBrickKernel32.Rules[index].Variant;
            return Found;
        }

        public uint Rules_GetMaxTrialNumber(int variant, ref int maxTrial)
        {
            int index = CBrickKernel32.Rules.FindIndex(rule => rule.Variant == variant);
            if (index < 0)
            {
                return NotFound;
            }

            maxTrial = CBrickKernel32.Rules[index].MaxTrial;
            return Found;
        }

        public uint Rules_IsDemo(string partNumber, ref bool isDemo)
        {
            int index = CBrickKernel32.Rules.FindIndex(rule => rule.PartNumber == partNumber);
            if (index < 0)
            {
                return NotFound;
            }

            isDemo = CBrickKernel32.Rules[index].Demo;
            return Found;
        }
    }
}
