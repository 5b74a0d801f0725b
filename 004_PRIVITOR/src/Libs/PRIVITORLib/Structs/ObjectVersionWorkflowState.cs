/*
 * Serializable view of an object version's workflow and state, built from the M-Files
 * ObjectVersionWorkflowState, with lookup IDs, names and hidden flags pulled out of the two
 * property values.
 */
using System;
using MFilesAPI;
using BriviNor.Structs.Input;
using PRIVITOR.Utils;

namespace BriviNor.Structs
{
	[Serializable]
	public class ObjectWorkflowState : ESignResult
	{
		public PropertyValue Workflow;
		public Nullable<int> WorkflowID; // found in mfs.IPropertyValue().Value.GetLookupID()
		public Nullable<bool> WorkflowHidden;
		public PropertyValue State;
		public String StateName; // found in mfs.IPropertyValue().GetValueAsUnlocalizedText()
		public Nullable<int> StateID; // found in mfs.IPropertyValue().Value.GetLookupID()
		public Nullable<bool> StateHidden;
		/// <summary>
		/// Both flags start false and become true only when the constructor finds a non-NULL value.
		/// </summary>
		public Nullable<bool> HasWorkflow = false;
		public Nullable<bool> HasState = false;
		public String WorkflowName;
		public String VersionComment;

		public String ElectronicSignaturePlugin;
		
		public ObjectWorkflowState(MFilesAPI.ObjectVersionWorkflowState state)
		{
			Workflow = new PropertyValue(state.Workflow);
			State = new PropertyValue(state.State);
            // For a NULL state, the ID, name and hidden flag stay null rather than 0 or false. The
            // workflow block below behaves the same way.
            if (!state.State.Value.IsNULL())
            {
                HasState = true;
                StateID = state.State.Value.GetLookupID();
                StateName = state.State.GetValueAsUnlocalizedText();
				StateHidden = state.State.Value.GetValueAsLookup().Hidden;
			}
            if (!state.Workflow.Value.IsNULL())
            {
                HasWorkflow = true;
                WorkflowID = state.Workflow.Value.GetLookupID();
                WorkflowName = state.Workflow.GetValueAsUnlocalizedText();
				WorkflowHidden = state.Workflow.Value.GetValueAsLookup().Hidden;
			}
			// The version comment is read whether or not a workflow or state is set.
			this.VersionComment = state.VersionComment.GetValueAsUnlocalizedText();
		}
		public ObjectWorkflowState() { }
	}
}
