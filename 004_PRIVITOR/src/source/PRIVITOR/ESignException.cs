using System;
using System.Collections.Generic;
using BriviNor.Structs.MFilesAPIJSON;
using MivaLia;

namespace PRIVITOR
{
    /// <summary>
    /// The server asks for an electronic signature before the operation can be done: the client answers the request
    /// (Request, a CMFElectronicSignatureRequest as JSON) and repeats the operation with the responses.
    /// </summary>
    public class ESignException : Exception
    {
        /// <summary>
        /// The message the server data push sink throws when a signature request arrives.
        /// </summary>
        public const string ErrorMessage = "Electronic signature required.";

        public ESignException(string request, LogicContext logicContext)
            : this(request, logicContext, null)
        {
        }

        public ESignException(string request, LogicContext logicContext, List<CMFElectronicSignatureResponse> responses)
            : base(ErrorMessage)
        {
            Request = request;
            Responses = responses ?? new List<CMFElectronicSignatureResponse>();
        }

        public ESignException(string request, LogicContext logicContext, int? workflowID, int? stateID, int? transition, string versionComment,
            MFilesAPI.ObjVer objVer, List<CMFElectronicSignatureResponse> responses)
            : this(request, logicContext, responses)
        {
            WorkflowID = workflowID;
            StateID = stateID;
            Transition = transition;
            VersionComment = versionComment;
            ObjVer = objVer;
        }

        public string Request { get; private set; }

        public List<CMFElectronicSignatureResponse> Responses { get; private set; }

        public int? WorkflowID { get; private set; }

        public int? StateID { get; private set; }

        public int? Transition { get; private set; }

        public string VersionComment { get; private set; }

        public MFilesAPI.ObjVer ObjVer { get; private set; }
    }
}
