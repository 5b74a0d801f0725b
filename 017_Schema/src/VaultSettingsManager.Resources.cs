/*
 * Shared resource-id suffixes that editor attributes pair with their ResourceIdPrefix values.
 */
namespace CyviRel.VaultSettingsManager
{
    public static class ResourceSuffix
    {
        public const string Label = "$$$__Label";
        public const string ChildLabel = "$$$__ChildLabel";
        public const string HelpText = "$$$__HelpText";
    }
}
