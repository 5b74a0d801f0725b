namespace BriviNor.Structs.Input
{
	/// <summary>
	/// Input Structure for workflow state API 
	/// </summary>
	public class WorkFlowStateExInfo
	{
		public int WorkflowID { get; set; }
		public TypedValue CurrentState { get; set; }
		public ObjVer ObjVer { get; set; }
	}
}
