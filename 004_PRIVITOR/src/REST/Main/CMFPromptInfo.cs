/*
 * One signature prompt choice, made of a meaning and a reason text.
 */
namespace BriviNor.Structs.MFilesAPIJSON
{
	using System;

	[Serializable]
	public class CMFPromptInfo
	{
		public string meaning;
		public string reason;

    public CMFPromptInfo()
    {
      meaning = null;
      reason = null;
    }
	}
}
