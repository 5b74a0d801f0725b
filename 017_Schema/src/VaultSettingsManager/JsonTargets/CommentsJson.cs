/*
 * Keeps administrator comments under $.comments in step between the settings JSON and the stored
 * target. Comments are copied in both directions through JsonAdminCommentPreserver rather than
 * through a JSON map.
 */
using MFiles.VAF.Configuration.JsonMapping;
using CyviRel.VaultSettingsManager.Schema.VaultSettings;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace CyviRel.VaultSettingsManager.JsonTargets
{
  public class CommentsJson :
    JsonTarget<VaultSettingsSchema>
  {
    public override string Name => "CommentsJson";
    public override string Key => "comments";
    public string CommentPath { get; protected set; } = @"$.comments";

    public CommentsJson(MFilesAPI.Vault vault, NamedValueStorage namedValueStorage)
      : base(vault, namedValueStorage)
    { }

    public override string LoadJson()
    {
      return base.LoadJsonWithBackwardCompatibility();
    }

    public override JObject PopulateSourceValues(JObject source, JObject target = null)
    {
      if (source == null)
        throw new ArgumentNullException(nameof(source));

      // With no target given, the stored one is loaded so its comments can be restored into a
      // clone of source, which leaves the caller's source unchanged.
      if (target == null)
        target = LoadTarget();
      
      var c = new JsonAdminCommentPreserver();
      var newSource = (JObject)source.DeepClone();
      c.RestoreComments(target, newSource, CommentPath);

      return newSource;
    }

    public override JObject PopulateTargetValues(JObject source, JObject target = null)
    {
      if (source == null)
        throw new ArgumentNullException(nameof(source));

      // A null target starts from an empty object; otherwise a clone is written, so the caller's
      // target is not altered.
      var newTarget = target == null ? new JObject() : (JObject)target.DeepClone();
            
      var c = new JsonAdminCommentPreserver();
      c.PreserveComments(source, newTarget, CommentPath);

      return newTarget;
    }

    /// <summary>
    /// The map members throw NotSupportedException, and the populate overrides above do not call
    /// them.
    /// </summary>
    protected override JsonMapGenerator GetMapGenerator() => throw new NotSupportedException();

    protected override JsonMap GetSourceToTargetMap() => throw new NotSupportedException();

    protected override JsonMap GetTargetToSourceMap() => throw new NotSupportedException();
  }
}
