/*
 * Extends the workflow state with an electronic signature text and an optional transition id. The
 * JSON constructor stores the authentication and the signature responses. It then appends a single
 * ESignResponse to ESignResponses, creating the list when it is null, so every response can be
 * read from the list.
 */
using System.Collections.Generic;
using BriviNor.Structs.Input;
using BriviNor.Structs.MFilesAPIJSON;
using Newtonsoft.Json;

namespace BriviNor.Structs
{
	public class ExtendedObjectWorkflowState : ObjectWorkflowState
	{
		public ExtendedObjectWorkflowState() : base()
		{
		}

		[JsonConstructor]
		public ExtendedObjectWorkflowState(Authentication Authentication, CMFElectronicSignatureResponse ESignResponse, List<CMFElectronicSignatureResponse> ESignResponses) : base()
		{
			this.Authentication = Authentication;
			this.ESignResponse = ESignResponse;
			this.ESignResponses = ESignResponses;
			if (ESignResponse != null) {
				if (this.ESignResponses == null) { this.ESignResponses = new List<CMFElectronicSignatureResponse>(); }
				this.ESignResponses.Add(ESignResponse);
			}
		}
		
		private string electronicSignature;
		public string ElectronicSignature { get { return electronicSignature; } set { electronicSignature = value; } }

		public int? Transition { get; set; }
	}
}
