/*
 * Records an assignee's boolean decision and comment along with the electronic-signature data
 * inherited from ESignResult. The JSON constructor sets every member, then adds a single
 * ESignResponse to ESignResponses, creating the list when it is null. The same merge is done in
 * the workflow state.
 */
using BriviNor.Structs.Input;
using BriviNor.Structs.MFilesAPIJSON;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace BriviNor.Structs
{
	[Serializable]
	public class AssignmentState : ESignResult
	{
		public AssignmentState()
		{
		}
		[JsonConstructor]
		public AssignmentState(string Comment, bool Value, Authentication Authentication, CMFElectronicSignatureResponse ESignResponse, List<CMFElectronicSignatureResponse> ESignResponses) : base()
		{
			this.Comment = Comment;
			this.Value = Value;
			this.Authentication = Authentication;
			this.ESignResponse = ESignResponse;
			this.ESignResponses = ESignResponses;
			if (ESignResponse != null)
			{
				if (this.ESignResponses == null) { this.ESignResponses = new List<CMFElectronicSignatureResponse>(); }
				this.ESignResponses.Add(ESignResponse);
			}
		}
		public bool Value;
		public string Comment;
	}
}
