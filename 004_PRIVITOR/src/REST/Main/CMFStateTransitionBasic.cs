/*
 * One state transition as read from JSON: its source and target states, its ID, name and
 * selectability flags.
 */
namespace BriviNor.Structs.MFilesAPIJSON
{
	public class CMFStateTransitionBasic
	{
		public int fromState { get; set; }
		public int id { get; set; }
		public string name { get; set; }
		public bool selectable { get; set; }
		public bool selectableFlagAffectedByPseudoUsers { get; set; }
		public int toState { get; set; }
	}
}
