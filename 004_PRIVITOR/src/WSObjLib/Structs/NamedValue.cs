/*
 * A serializable name and value pair of strings.
 */
using System;

namespace BriviNor.Structs
{
  [Serializable]
  public class NamedValue
  {

    public string Name { get; set; }
    public string Value { get; set; }

    public NamedValue() {}
   
  }

}
