/*
 * Describes one choice in a template picker: a template object, a blank file, or another type of
 * item. It turns each choice into a colon-separated string and back again. Serialize and Parse use
 * the same layout, for example "Template:15:3" for object 15 of class 3, or "BlankFile:" followed
 * by the file name.
 */
using System;
using System.Collections.Generic;

namespace BriviNor.Structs
{
  public class ObjectTemplateSelectorItem
  {
    public ObjectTemplateSelectorItemType Type;

    public int ObjectID;
    public int ClassID;
    public List<int> DefaultForClasses = new List<int>();

    public string FileExtension;
    public string FileIcon;
    public string FileName;

    public string Title;

    /// <summary>
    /// Any failure, such as an unknown type name or a non-numeric ID, gives null in place of an
    /// exception.
    /// </summary>
    public static ObjectTemplateSelectorItem TryParse(string serialized)
    {
      try
      {
        return ObjectTemplateSelectorItem.Parse(serialized);
      }
      catch
      {
        return null;
      }
    }

    public static ObjectTemplateSelectorItem Parse(string serialized)
    {
      // The first part is always the enum name. Template needs two more numeric parts, BlankFile
      // needs one, and any other type ignores the rest.
      var parts = serialized.Split(':');
      var type = (ObjectTemplateSelectorItemType)Enum.Parse(typeof(ObjectTemplateSelectorItemType), parts[0]);

      if (type == ObjectTemplateSelectorItemType.Template)
      {
        var objectID = int.Parse(parts[1]);
        var classID = int.Parse(parts[2]);
        return new ObjectTemplateSelectorItem() { Type = type, ObjectID = objectID, ClassID = classID };
      }
      else if(type == ObjectTemplateSelectorItemType.BlankFile)
      {
        return new ObjectTemplateSelectorItem() { Type = type, FileName = parts[1] };
      }
      else
      {
        return new ObjectTemplateSelectorItem() { Type = type };
      }
    }

    /// <summary>
    /// Writes the format that Parse reads. ObjectID and ClassID are included only for Template, and
    /// FileName only for BlankFile.
    /// </summary>
    public string Serialize()
    {
      String type = Enum.GetName(typeof(ObjectTemplateSelectorItemType), this.Type);
      if (Type == ObjectTemplateSelectorItemType.Template)
      {
        return type + ":" + ObjectID + ":" + ClassID;
      }
      else if (Type == ObjectTemplateSelectorItemType.BlankFile)
      {
        return type + ":" + FileName;
      }
      else
      {
        return type;
      }
    }

  }
}
