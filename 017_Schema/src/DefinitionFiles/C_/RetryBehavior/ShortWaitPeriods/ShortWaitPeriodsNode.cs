/*
 * Lists five wait times for the short retry sequence, keyed "first" to "fifth" in that order. It
 * uses the same layout as the long sequence, with half as many steps and smaller defaults.
 */
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.Domain.Dashboards;
using CyviRel.VaultSettingsManager.Schema.VaultSettings;
using System.Runtime.Serialization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Database.RetryBehavior.ShortWaitPeriods
{
    /// <summary>
    /// At the editor defaults the waits are 100, 350, 750, 1500 and 2300, totalling 5000: five
    /// seconds in the summaries' milliseconds, against 60000 for the ten long steps. Both sequences
    /// start at 100. As with the long periods, a new node holds 0 everywhere until set. A 0 is left
    /// out of the output, and an absent key reads back as 0.
    /// </summary>
    [DataContract]
    public class ShortWaitPeriodsNode
    {
        /// <summary>
        /// Wait 100ms before first retry
        /// </summary>
        [DataMember(Name = "first", EmitDefaultValue = false, Order = 1)]
        [JsonConfEditor(Label = Strings.Database.RetryBehavior.ShortWaitPeriods.First.Label,
                        HelpText = Strings.Database.RetryBehavior.ShortWaitPeriods.First.HelpText,
                        ResourceIdPrefix = "Database_RetryBehavior_ShortWaitPeriods_First",
                        DefaultValue = 100)]
        public int First { get; set; }

        /// <summary>
        /// Wait 350ms between first and second retry
        /// </summary>
        [DataMember(Name = "second", EmitDefaultValue = false, Order = 2)]
        [JsonConfEditor(Label = Strings.Database.RetryBehavior.ShortWaitPeriods.Second.Label,
                        HelpText = Strings.Database.RetryBehavior.ShortWaitPeriods.Second.HelpText,
                        ResourceIdPrefix = "Database_RetryBehavior_ShortWaitPeriods_Second",
                        DefaultValue = 350)]
        public int Second { get; set; }

        /// <summary>
        /// Wait 750ms between second and third retry
        /// </summary>
        [DataMember(Name = "third", EmitDefaultValue = false, Order = 3)]
        [JsonConfEditor(Label = Strings.Database.RetryBehavior.ShortWaitPeriods.Third.Label,
                        HelpText = Strings.Database.RetryBehavior.ShortWaitPeriods.Third.HelpText,
                        ResourceIdPrefix = "Database_RetryBehavior_ShortWaitPeriods_Third",
                        DefaultValue = 750)]
        public int Third { get; set; }

        /// <summary>
        /// Wait 1500ms between third and fourth retry
        /// </summary>
        [DataMember(Name = "fourth", EmitDefaultValue = false, Order = 4)]
        [JsonConfEditor(Label = Strings.Database.RetryBehavior.ShortWaitPeriods.Fourth.Label,
                        HelpText = Strings.Database.RetryBehavior.ShortWaitPeriods.Fourth.HelpText,
                        ResourceIdPrefix = "Database_RetryBehavior_ShortWaitPeriods_Fourth",
                        DefaultValue = 1500)]
        public int Fourth { get; set; }

        /// <summary>
        /// Wait 2300ms between fourth and fifth retry
        /// </summary>
        [DataMember(Name = "fifth", EmitDefaultValue = false, Order = 5)]
        [JsonConfEditor(Label = Strings.Database.RetryBehavior.ShortWaitPeriods.Fifth.Label,
                        HelpText = Strings.Database.RetryBehavior.ShortWaitPeriods.Fifth.HelpText,
                        ResourceIdPrefix = "Database_RetryBehavior_ShortWaitPeriods_Fifth",
                        DefaultValue = 2300)]
        public int Fifth { get; set; }
    }
}
