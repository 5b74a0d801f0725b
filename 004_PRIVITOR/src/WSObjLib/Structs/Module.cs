using System;
using System.Web;
using System.Xml.Serialization;

namespace BriviNor.Structs
{
  [XmlType("module")]
  public class Module
  {
    [XmlAttribute("environment")]
    public String Environment;

    [XmlAttribute("name")]
    public String Name;
    
    [XmlAttribute("engine")]
    public String Engine;
    
    /// <summary>
    /// Kept out of the XML, so it is never read from or written to the module element.
    /// </summary>
    [XmlIgnore]
    public Int32 eventPriority;

    [XmlElement("file")]
    public String[] Files;
  }
}
