/*
 * Lists ten wait times for the long retry sequence, one per retry step. Each is a plain int
 * serialized under an ordinal key from "first" to "tenth" and editable with its own default. Order
 * 1 to 10 keeps the keys in step order in the output. The editor defaults never fall from one step
 * to the next: 100, 900, 2000, then 5000 three times, 10000 three times and finally 12000.
 */
using MFiles.VAF.Configuration;
using MFiles.VAF.Configuration.Domain.Dashboards;
using CyviRel.VaultSettingsManager.Schema.VaultSettings;
using System.Runtime.Serialization;

namespace CyviRel.VaultSettingsManager.Schema.VaultSettings.Database.RetryBehavior.LongWaitPeriods
{
    /// <summary>
    /// At the editor defaults the waits add up to 100 + 900 + 2000 + 3 × 5000 + 3 × 10000 + 12000 =
    /// 60000, which is one minute in the milliseconds the summaries use. The DefaultValue numbers
    /// live only in the editor attributes, so a newly constructed node holds 0 in every property.
    /// Because EmitDefaultValue is off for these ints, a 0 is never written and an absent key reads
    /// back as 0, so zero and unset cannot be told apart in the serialized form.
    /// </summary>
    [DataContract]
    public class LongWaitPeriodsNode
    {
        /// <summary>
        /// Wait 100ms before first retry
        /// </summary>
        [DataMember(Name = "first", EmitDefaultValue = false, Order = 1)]
        [JsonConfEditor(Label = Strings.Database.RetryBehavior.LongWaitPeriods.First.Label,
                        HelpText = Strings.Database.RetryBehavior.LongWaitPeriods.First.HelpText,
                        ResourceIdPrefix = "Database_RetryBehavior_LongWaitPeriods_First",
                        DefaultValue = 100)]
        public int First { get; set; }

        /// <summary>
        /// Wait 900ms between first and second retry
        /// </summary>
        [DataMember(Name = "second", EmitDefaultValue = false, Order = 2)]
        [JsonConfEditor(Label = Strings.Database.RetryBehavior.LongWaitPeriods.Second.Label,
                        HelpText = Strings.Database.RetryBehavior.LongWaitPeriods.Second.HelpText,
                        ResourceIdPrefix = "Database_RetryBehavior_LongWaitPeriods_Second",
                        DefaultValue = 900)]
        public int Second { get; set; }

        /// <summary>
        /// Wait 2000ms between second and third retry
        /// </summary>
        [DataMember(Name = "third", EmitDefaultValue = false, Order = 3)]
        [JsonConfEditor(Label = Strings.Database.RetryBehavior.LongWaitPeriods.Third.Label,
                        HelpText = Strings.Database.RetryBehavior.LongWaitPeriods.Third.HelpText,
                        ResourceIdPrefix = "Database_RetryBehavior_LongWaitPeriods_Third",
                        DefaultValue = 2000)]
        public int Third { get; set; }

        /// <summary>
        /// Wait 5000ms between third and fourth retry
        /// </summary>
        [DataMember(Name = "fourth", EmitDefaultValue = false, Order = 4)]
        [JsonConfEditor(Label = Strings.Database.RetryBehavior.LongWaitPeriods.Fourth.Label,
                        HelpText = Strings.Database.RetryBehavior.LongWaitPeriods.Fourth.HelpText,
                        ResourceIdPrefix = "Database_RetryBehavior_LongWaitPeriods_Fourth",
                        DefaultValue = 5000)]
        public int Fourth { get; set; }

        /// <summary>
        /// Wait 5000ms between fourth and fifth retry
        /// </summary>
        [DataMember(Name = "fifth", EmitDefaultValue = false, Order = 5)]
        [JsonConfEditor(Label = Strings.Database.RetryBehavior.LongWaitPeriods.Fifth.Label,
                        HelpText = Strings.Database.RetryBehavior.LongWaitPeriods.Fifth.HelpText,
                        ResourceIdPrefix = "Database_RetryBehavior_LongWaitPeriods_Fifth",
                        DefaultValue = 5000)]
        public int Fifth { get; set; }

        /// <summary>
        /// Wait 5000ms between fifth and sixth retry
        /// </summary>
        [DataMember(Name = "sixth", EmitDefaultValue = false, Order = 6)]
        [JsonConfEditor(Label = Strings.Database.RetryBehavior.LongWaitPeriods.Sixth.Label,
                        HelpText = Strings.Database.RetryBehavior.LongWaitPeriods.Sixth.HelpText,
                        ResourceIdPrefix = "Database_RetryBehavior_LongWaitPeriods_Sixth",
                        DefaultValue = 5000)]
        public int Sixth { get; set; }

        /// <summary>
        /// Wait 10000ms between sixth and seventh retry
        /// </summary>
        [DataMember(Name = "seventh", EmitDefaultValue = false, Order = 7)]
        [JsonConfEditor(Label = Strings.Database.RetryBehavior.LongWaitPeriods.Seventh.Label,
                        HelpText = Strings.Database.RetryBehavior.LongWaitPeriods.Seventh.HelpText,
                        ResourceIdPrefix = "Database_RetryBehavior_LongWaitPeriods_Seventh",
                        DefaultValue = 10000)]
        public int Seventh { get; set; }

        /// <summary>
        /// Wait 10000ms between seventh and eighth retry
        /// </summary>
        [DataMember(Name = "eighth", EmitDefaultValue = false, Order = 8)]
        [JsonConfEditor(Label = Strings.Database.RetryBehavior.LongWaitPeriods.Eighth.Label,
                        HelpText = Strings.Database.RetryBehavior.LongWaitPeriods.Eighth.HelpText,
                        ResourceIdPrefix = "Database_RetryBehavior_LongWaitPeriods_Eighth",
                        DefaultValue = 10000)]
        public int Eighth { get; set; }

        /// <summary>
        /// Wait 10000ms between eighth and ninth retry
        /// </summary>
        [DataMember(Name = "ninth", EmitDefaultValue = false, Order = 9)]
        [JsonConfEditor(Label = Strings.Database.RetryBehavior.LongWaitPeriods.Ninth.Label,
                        HelpText = Strings.Database.RetryBehavior.LongWaitPeriods.Ninth.HelpText,
                        ResourceIdPrefix = "Database_RetryBehavior_LongWaitPeriods_Ninth",
                        DefaultValue = 10000)]
        public int Ninth { get; set; }

        /// <summary>
        /// Wait 12000ms between ninth and tenth retry
        /// </summary>
        [DataMember(Name = "tenth", EmitDefaultValue = false, Order = 10)]
        [JsonConfEditor(Label = Strings.Database.RetryBehavior.LongWaitPeriods.Tenth.Label,
                        HelpText = Strings.Database.RetryBehavior.LongWaitPeriods.Tenth.HelpText,
                        ResourceIdPrefix = "Database_RetryBehavior_LongWaitPeriods_Tenth",
                        DefaultValue = 12000)]
        public int Tenth { get; set; }
    }
}
