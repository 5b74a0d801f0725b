/*
 * Holds an object type and a view collection as a browsing target, and converts them to and from
 * the M-Files API type.
 */
using System;

namespace BriviNor.Structs
{
  [Serializable]
  public class ObjectTypeTargetForBrowsing
  {
    public int TargetObjectType;
    public int ViewCollection;

    public ObjectTypeTargetForBrowsing(MFilesAPI.ObjectTypeTargetForBrowsing objectTypeTargetForBrowsing)
    {
      this.TargetObjectType=objectTypeTargetForBrowsing.TargetObjectType;
      this.ViewCollection=objectTypeTargetForBrowsing.ViewCollection;
    }

    public ObjectTypeTargetForBrowsing() : base()
    {
    }

    /// <summary>
    /// Builds a new API object from the two stored values.
    /// </summary>
    public MFilesAPI.ObjectTypeTargetForBrowsing toMFType()
    {
      var target=new MFilesAPI.ObjectTypeTargetForBrowsingClass();
      target.TargetObjectType = this.TargetObjectType;
      target.ViewCollection = this.ViewCollection;
      return target;
    }
  }
}
