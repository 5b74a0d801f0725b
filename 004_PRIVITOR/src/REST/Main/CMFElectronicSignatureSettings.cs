/*
 * Describes how an electronic signature must be prompted: whether it is required, the prompt mode,
 * one fixed prompt or a list of selectable prompts, and any free-form text prompt.
 */
namespace BriviNor.Structs.MFilesAPIJSON
{
	using System;
	using System.Collections.Generic;
	using Newtonsoft.Json.Bson;



	[Serializable]
	public class CMFElectronicSignatureSettings
	{
		public int required;
		public int promptMode;
		public CMFPromptInfo fixedPromptInfo;
		public List<CMFPromptInfo> selectablePromptInfos;
		public bool promptFreeFormText;
		public int freeFormTextPropertyToPrompt;

		/// <summary>
		/// Leaves both prompt sources null and free-form prompting off until a caller or the
		/// deserializer fills them in.
		/// </summary>
		public CMFElectronicSignatureSettings()
		{
			required = 0;
			promptMode = 0;
			fixedPromptInfo = null;
			selectablePromptInfos = null;
			promptFreeFormText = false;
			freeFormTextPropertyToPrompt = 0;
		}
	}
}
