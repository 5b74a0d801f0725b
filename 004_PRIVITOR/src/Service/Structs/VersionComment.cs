/*
 * Converts M-Files version comments into serializable records. Each record holds who last modified
 * the version, the status-change property, the comment text and the object version, each wrapped
 * in its own struct.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PRIVITOR.Utils;
using MFilesAPI;

namespace BriviNor.Structs
{
    [Serializable]
    public class VersionComment
    {
        public PropertyValue LastModifiedBy;
        public PropertyValue StatusChanged;
        public PropertyValue Comment;
        public ObjVer ObjVer;


        public VersionComment(MFilesAPI.VersionComment comment)
        {
            LastModifiedBy = new PropertyValue(comment.LastModifiedBy);
            StatusChanged = new PropertyValue(comment.StatusChanged);
            Comment = new PropertyValue(comment.VersionComment);
            ObjVer = new ObjVer(comment.ObjVer);
        }

        public VersionComment()
        {
        }

        /// <summary>
        /// Comments keep the order of the API collection.
        /// </summary>
        public static VersionComment[] parseCollection(MFilesAPI.VersionComments mfComments)
        {
            List<VersionComment> comments = new List<VersionComment>();
            foreach (MFilesAPI.VersionComment comment in mfComments)
            {
                comments.Add(new VersionComment(comment));
            }
            return comments.ToArray();
        }
    }
}
