namespace CyviRel.VaultSettingsManager.Schema
{
	/// <summary>
	/// The resource suffixes of the labels and help texts of the members in the definition files, by member path.
	/// Each use is paired with the member's ResourceIdPrefix.
	/// </summary>
	public static class Strings
	{
		public static class Client
		{
			public static class Applications
			{
				public const string HelpText = ResourceSuffix.HelpText;
				public const string Label = ResourceSuffix.Label;
			}
			public static class BuiltInViews
			{
				public const string HelpText = ResourceSuffix.HelpText;
				public const string Label = ResourceSuffix.Label;
			}
			public static class DragDropOperations
			{
				public const string HelpText = ResourceSuffix.HelpText;
				public const string Label = ResourceSuffix.Label;
			}
			public static class Enabled
			{
				public const string HelpText = ResourceSuffix.HelpText;
				public const string Label = ResourceSuffix.Label;
			}
			public static class FileOperations
			{
				public const string HelpText = ResourceSuffix.HelpText;
				public const string Label = ResourceSuffix.Label;
			}
			public static class Listing
			{
				public const string HelpText = ResourceSuffix.HelpText;
				public const string Label = ResourceSuffix.Label;
			}
			public static class MetadataCard
			{
				public const string HelpText = ResourceSuffix.HelpText;
				public const string Label = ResourceSuffix.Label;
			}
			public static class RecentTemplatesDialog
			{
				public const string HelpText = ResourceSuffix.HelpText;
				public const string Label = ResourceSuffix.Label;
			}
			public static class RelatedObjectsSearch
			{
				public const string HelpText = ResourceSuffix.HelpText;
				public const string Label = ResourceSuffix.Label;
			}
			public static class Reports
			{
				public const string HelpText = ResourceSuffix.HelpText;
				public const string Label = ResourceSuffix.Label;
			}
			public static class Search
			{
				public const string HelpText = ResourceSuffix.HelpText;
				public const string Label = ResourceSuffix.Label;
			}
			public static class SearchBar
			{
				public const string HelpText = ResourceSuffix.HelpText;
				public const string Label = ResourceSuffix.Label;
			}
			public static class TaskArea
			{
				public const string HelpText = ResourceSuffix.HelpText;
				public const string Label = ResourceSuffix.Label;
			}
			public static class TraditionalFolders
			{
				public const string HelpText = ResourceSuffix.HelpText;
				public const string Label = ResourceSuffix.Label;
			}
			public static class Workflows
			{
				public const string HelpText = ResourceSuffix.HelpText;
				public const string Label = ResourceSuffix.Label;
				public static class ShowChangeStatePropertiesOptional
				{
					public const string ChildLabel = ResourceSuffix.ChildLabel;
					public const string HelpText = ResourceSuffix.HelpText;
					public const string Label = ResourceSuffix.Label;
				}
				public static class ShowChangeStatePropertiesRequired
				{
					public const string ChildLabel = ResourceSuffix.ChildLabel;
					public const string HelpText = ResourceSuffix.HelpText;
					public const string Label = ResourceSuffix.Label;
				}
				public static class ShowNonSelectableTransitionsInTaskPane
				{
					public const string HelpText = ResourceSuffix.HelpText;
					public const string Label = ResourceSuffix.Label;
				}
			}
		}
		public static class Database
		{
			public static class DatabaseSessionCache
			{
				public static class CachedDbCommandTimeoutInSeconds
				{
					public const string HelpText = ResourceSuffix.HelpText;
					public const string Label = ResourceSuffix.Label;
				}
				public static class CachedDbSessionTimeoutInSeconds
				{
					public const string HelpText = ResourceSuffix.HelpText;
					public const string Label = ResourceSuffix.Label;
				}
				public static class MaxCachedDbSessionsPerConnectionString
				{
					public const string HelpText = ResourceSuffix.HelpText;
					public const string Label = ResourceSuffix.Label;
				}
			}
			public static class DatabaseTables
			{
				public static class PopulateObjectTypeSpecificTargetBeforeCreatingIndexes
				{
					public const string HelpText = ResourceSuffix.HelpText;
					public const string Label = ResourceSuffix.Label;
				}
				public static class RepopulateCommonSourceInsteadOfDelete
				{
					public const string HelpText = ResourceSuffix.HelpText;
					public const string Label = ResourceSuffix.Label;
				}
			}
			public static class NightlyMaintenance
			{
				public static class CanPerformNightlyMaintenance
				{
					public const string HelpText = ResourceSuffix.HelpText;
					public const string Label = ResourceSuffix.Label;
				}
				public static class NightlyMaintenanceHourLocalTime
				{
					public const string HelpText = ResourceSuffix.HelpText;
					public const string Label = ResourceSuffix.Label;
				}
				public static class NightlyMaintenanceMinuteLocalTime
				{
					public const string HelpText = ResourceSuffix.HelpText;
					public const string Label = ResourceSuffix.Label;
				}
				public static class RunAutomaticStateChangesDuringNightlyMaintenance
				{
					public const string HelpText = ResourceSuffix.HelpText;
					public const string Label = ResourceSuffix.Label;
				}
				public static class RunAutomaticStateChangesOnBackground
				{
					public const string HelpText = ResourceSuffix.HelpText;
					public const string Label = ResourceSuffix.Label;
				}
				public static class RunUserGroupSynchronizationOnlyDuringNightlyMaintenance
				{
					public const string HelpText = ResourceSuffix.HelpText;
					public const string Label = ResourceSuffix.Label;
				}
				public static class TablesForFullStatsUpdatesInNightlyMaintenance
				{
					public const string ChildLabel = ResourceSuffix.ChildLabel;
					public const string HelpText = ResourceSuffix.HelpText;
					public const string Label = ResourceSuffix.Label;
				}
			}
			public static class RetryBehavior
			{
				public static class DatabaseRetryLogLevel
				{
					public const string HelpText = ResourceSuffix.HelpText;
					public const string Label = ResourceSuffix.Label;
				}
				public static class LongWaitPeriods
				{
					public static class Eighth
					{
						public const string HelpText = ResourceSuffix.HelpText;
						public const string Label = ResourceSuffix.Label;
					}
					public static class Fifth
					{
						public const string HelpText = ResourceSuffix.HelpText;
						public const string Label = ResourceSuffix.Label;
					}
					public static class First
					{
						public const string HelpText = ResourceSuffix.HelpText;
						public const string Label = ResourceSuffix.Label;
					}
					public static class Fourth
					{
						public const string HelpText = ResourceSuffix.HelpText;
						public const string Label = ResourceSuffix.Label;
					}
					public const string HelpText = ResourceSuffix.HelpText;
					public const string Label = ResourceSuffix.Label;
					public static class Ninth
					{
						public const string HelpText = ResourceSuffix.HelpText;
						public const string Label = ResourceSuffix.Label;
					}
					public static class Second
					{
						public const string HelpText = ResourceSuffix.HelpText;
						public const string Label = ResourceSuffix.Label;
					}
					public static class Seventh
					{
						public const string HelpText = ResourceSuffix.HelpText;
						public const string Label = ResourceSuffix.Label;
					}
					public static class Sixth
					{
						public const string HelpText = ResourceSuffix.HelpText;
						public const string Label = ResourceSuffix.Label;
					}
					public static class Tenth
					{
						public const string HelpText = ResourceSuffix.HelpText;
						public const string Label = ResourceSuffix.Label;
					}
					public static class Third
					{
						public const string HelpText = ResourceSuffix.HelpText;
						public const string Label = ResourceSuffix.Label;
					}
				}
				public static class ShortWaitPeriods
				{
					public const string ChildLabel = ResourceSuffix.ChildLabel;
					public static class Fifth
					{
						public const string HelpText = ResourceSuffix.HelpText;
						public const string Label = ResourceSuffix.Label;
					}
					public static class First
					{
						public const string HelpText = ResourceSuffix.HelpText;
						public const string Label = ResourceSuffix.Label;
					}
					public static class Fourth
					{
						public const string HelpText = ResourceSuffix.HelpText;
						public const string Label = ResourceSuffix.Label;
					}
					public const string HelpText = ResourceSuffix.HelpText;
					public const string Label = ResourceSuffix.Label;
					public static class Second
					{
						public const string HelpText = ResourceSuffix.HelpText;
						public const string Label = ResourceSuffix.Label;
					}
					public static class Third
					{
						public const string HelpText = ResourceSuffix.HelpText;
						public const string Label = ResourceSuffix.Label;
					}
				}
			}
		}
	}
}
