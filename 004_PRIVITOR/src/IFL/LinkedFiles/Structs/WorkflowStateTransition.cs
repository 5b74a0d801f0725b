/*
 * Pairs a transition integer with a version comment string.
 */
namespace BriviNor.Structs
{
  public class WorkflowStateTransition
  {
    public int Transition
    {
      get;
      set;
    }
    public string VersionComment
    {
      get;
      set;
    }
  }
}
