/*
 * Holds an assignment class's assignment type and whether any single assignee completes or
 * approves it; the constructor takes these in the order type, completes, approves.
 */
using System;
using MFilesAPI;

namespace BriviNor.Structs
{
	public class AssignmentClassInfo
	{
		public AssignmentClassInfo(MFAssignmentType type, Boolean anyAssigneeCompletes, Boolean anyAssigneeApproves)
		{
			AssignmentType = type;
			AnyAssigneeApproves = anyAssigneeApproves;
			AnyAssigneeCompletes = anyAssigneeCompletes;
		}

		public MFAssignmentType AssignmentType;

		public bool AnyAssigneeCompletes;

		public bool AnyAssigneeApproves;
	}
}
